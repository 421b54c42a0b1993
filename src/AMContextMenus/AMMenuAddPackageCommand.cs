/*
 * Creates a package through a modal package dialog, preselecting the constructor's category or an
 * empty id when built without one. On OK the dialog's package is added through the data manager,
 * the menu is rebuilt and listeners are notified. A duplicate shows up as
 * ObjectAlreadyExistsException and is displayed as an error.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Exceptions;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuAddPackageCommand: AMMenuAbstractCommandWithBroadcasting
    {
		private readonly PackageCategory packageCategory;

        public AMMenuAddPackageCommand(PackageCategory packageCategory)
        {
            this.packageCategory = packageCategory;
        }

        public AMMenuAddPackageCommand()
        {
        }

        public async override Task Execute()
        {
            var dialog = new AMPackageDialog("Package", false)
            {
                InitialPackageCategoryId = packageCategory == null ? Guid.Empty : packageCategory.Id
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
				// The refresh and the broadcast sit inside the try, so they run only after the add
				// succeeded.
				try
				{
                    UIDataController.Controller.Manager.AddPackage(dialog.Package);
                    await AMMenuController.Controller.RefreshMenu(new Guid());
                    Broadcast();
				}
				catch (ObjectAlreadyExistsException exception)
				{
                    AMMessageBox.ShowErrorMessage(exception);
				}

            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
