/*
 * Copies a package under a new name and category chosen in a package dialog, then refreshes the
 * menu focused on the copy and broadcasts. The dialog is prefilled with copy of plus the package
 * name, so Office gives copy of Office. It also starts with the source package's category, or
 * Guid.Empty if the package has none.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data.Types;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;


namespace BraviDor.UI.Controls.AMContextMenus.Commands.PackageCommands
{
	internal class AMMenuCopyPackageCommand : AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Package _package;

        public AMMenuCopyPackageCommand(Package package)
        {
            _package = package;
        }

        public override async Task Execute()
        {
            var newPackageDialog = new AMPackageDialog("copy of " + _package.Name, false) { InitialPackageCategoryId = _package.PackageCategory != null ? _package.PackageCategory.Id : Guid.Empty };
            if (newPackageDialog.ShowDialog() == DialogResult.OK)
            {
                // Generated here so that CopyAmObject and RefreshMenu use the same id for the new
                // item.
                var newId = Guid.NewGuid();
                UIDataController.Controller.Manager.CopyAmObject(_package, newPackageDialog.TextBoxName, newId, newPackageDialog.SelectedPackageCategory);
                await AMMenuController.Controller.RefreshMenu(newId);
                Broadcast();
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
