/*
 * Removes a package category after a Yes/No Telerik message box that names it. On Yes the category
 * is deleted by id through the data manager, the whole menu is rebuilt rather than a single item
 * being removed, and listeners are notified.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuRemovePackageCategoryCommand: AMMenuAbstractCommandWithBroadcasting
	{
		private readonly PackageCategory packageCategory;

        public AMMenuRemovePackageCategoryCommand(PackageCategory packageCategory)
		{
			this.packageCategory = packageCategory;
		}

		public async override Task Execute()
		{
            var dialogResult = RadMessageBox.Show(string.Format("Are you sure you want to remove package category {0}?", packageCategory.Name), "Remove Package Category", MessageBoxButtons.YesNo, RadMessageIcon.Question);
            if (dialogResult == DialogResult.Yes)
			{
                UIDataController.Controller.Manager.DeletePackageCategory(packageCategory.Id);
                await AMMenuController.Controller.RefreshMenu(new Guid());
				Broadcast();
			}
        }

		public override void UnExecute()
		{
			throw new System.NotImplementedException();
		}
	}
}
