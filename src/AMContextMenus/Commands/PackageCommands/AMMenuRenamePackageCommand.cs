/*
 * Renames a package through a text input dialog that is prefilled with the current name and given
 * every package name in the environment.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.PackageCommands
{
    public class AMMenuRenamePackageCommand : AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Package package;

        public AMMenuRenamePackageCommand(Package package)
        {
            this.package = package;
        }

        public override async Task Execute()
        {
            var inputDialog = new AMTextInputDialog("Package", package.Name, UIDataController.Controller.Environment.Packages.Select(i => i.Name).ToList());
            if (inputDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                package.Name = inputDialog.ReturnString;
                // The new name is assigned before saving, so it stays changed in memory even when
                // EditPackage returns false. The menu text update and the broadcast follow only a
                // true result.
                if (AMMenuController.DataController.EditPackage(package))
                {
                    // A rename changes only the item's text, so the menu is not rebuilt.
                    AMMenuController.Controller.ChangeMenuItemText(package.Id, package.Name);
                    Broadcast();
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
