/*
 * Deletes a package after a Yes/No prompt. The menu item is removed and the change broadcast only
 * when DeletePackage returns true; a false result leaves the menu unchanged and shows no message.
 */
using System;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.PackageCommands
{
    public class AMMenuRemovePackageCommand : AMMenuAbstractCommandWithBroadcasting
    {    
        private readonly Package package;

        public AMMenuRemovePackageCommand(Package package)
        {
            this.package = package;
        }

        public override async Task Execute()
        {
            if (RadMessageBox.Show(string.Format("Are you sure you want to remove package {0}?", package.Name), "Package delete", System.Windows.Forms.MessageBoxButtons.YesNo, RadMessageIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                if (AMMenuController.DataController.DeletePackage(package.Id))
                {
                    // Only this one item is removed, instead of a full menu refresh.
                    await AMMenuController.Controller.RemoveMenuItem(package.Id);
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
