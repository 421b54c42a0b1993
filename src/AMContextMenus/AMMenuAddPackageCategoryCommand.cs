/*
 * Creates a package category through a modal dialog and can move a given set of packages into it.
 * The dialog is preselected with this command's category, or an empty id when there is none. On OK
 * the new category is added through the data manager, each held package is pointed at it and
 * saved, and the menu is rebuilt before listeners are notified.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuAddPackageCategoryCommand : AMMenuAbstractCommandWithBroadcasting
    {
        private readonly PackageCategory packageCategory;
        /// <summary>
        /// Filled from the constructor argument, so a null sequence just leaves the list empty and
        /// the move step is skipped.
        /// </summary>
        private readonly List<Package> _packages = new List<Package>();

        public AMMenuAddPackageCategoryCommand(PackageCategory packageCategory, IEnumerable<Package> packages = null)
        {
            this.packageCategory = packageCategory;
            if (packages != null)
            {
                _packages.AddRange(packages);
            }
        }

        public async override Task Execute()
        {
            var dialog = new AMPackageDialog("Package Category", true)
            {
                InitialPackageCategoryId = packageCategory?.Id ?? Guid.Empty
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var parentPackageCategory = dialog.PackageCategory;
                UIDataController.Controller.Manager.AddPackageCategory(parentPackageCategory);

                if (_packages.Count > 0)
                {
                    foreach (var package in _packages)
                    {
                        package.PackageCategory = parentPackageCategory;
                        AMMenuController.DataController.EditPackage(package);
                    }
                }

                // Runs after the package edits so that the rebuilt menu shows the new category and
                // the moved packages.
                await AMMenuController.Controller.RefreshMenu(new Guid());
                Broadcast();
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
