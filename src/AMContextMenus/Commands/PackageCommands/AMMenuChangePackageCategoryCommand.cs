/*
 * Moves one or more packages into a category chosen in a package dialog, saving each package in
 * turn, then refreshes the whole menu and broadcasts. A single package is named in the dialog and
 * pre-selects its current category; several packages start with no category selected. If a save
 * reports a name clash, the old category is restored on the package being saved at that moment and
 * a message is shown. Packages saved earlier in the loop keep the new category.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.Data.Exceptions;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.PackageCommands
{
	public class AMMenuChangePackageCategoryCommand : AMMenuAbstractCommandWithBroadcasting
    {        
        private readonly List<Package> _packages = new List<Package>();

        public AMMenuChangePackageCategoryCommand(Package package)
        {
            _packages.Add(package);
        }

        public AMMenuChangePackageCategoryCommand(IEnumerable<Package> packages)
        {
            _packages.AddRange(packages);
        }

        public override async Task Execute()
        {
            var packageMessage = _packages.Count == 1 ? _packages[0].Name : "selected packages";

            // Guid.Empty means no initial selection. It is used both for several packages and for
            // a single package with no category.
            var initialPackageCategoryId = _packages.Count == 1
                ? (_packages[0].PackageCategory != null ? _packages[0].PackageCategory.Id : Guid.Empty)
                : Guid.Empty;

            var newPackageDialog = new AMPackageDialog(packageMessage) { InitialPackageCategoryId = initialPackageCategoryId };
            if (newPackageDialog.ShowDialog() == DialogResult.OK)
            {
                // These placeholders are overwritten on each pass, so after an exception they hold
                // the category and the package of the iteration that threw.
                PackageCategory packageCategoryBackup = new PackageCategory();
                Package backupPackage = new Package();

                try
                {
                    foreach (var package in _packages)
                    {
                        packageCategoryBackup = package.PackageCategory;
                        package.PackageCategory = newPackageDialog.PackageCategory;
                        backupPackage = package;
                        AMMenuController.DataController.EditPackage(package);
                    }
                }
                catch (ObjectAlreadyExistsException)
                {
                    // Only the failing package is reverted in memory. The exception ends the loop,
                    // so later packages are untouched.
                    backupPackage.PackageCategory = packageCategoryBackup;
                    RadMessageBox.Show("Package with this name already exists in other category", "Existing package name", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                catch (Exception exception)
                {
                    // Other errors are shown without reverting the category change on the failing
                    // package.
                    RadMessageBox.Show(exception.Message, "Unknown error occured", MessageBoxButtons.OK, RadMessageIcon.Error);
                }    

                // Menu is full refreshed since we don't know anything about category
                await AMMenuController.Controller.RefreshMenu(Guid.Empty);
                // The refresh and the broadcast run even after an error, so the menu reflects
                // whatever was saved.
                Broadcast();
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
