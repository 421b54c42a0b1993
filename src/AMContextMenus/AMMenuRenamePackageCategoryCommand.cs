/*
 * Renames a package category with a text input dialog given its current name and all package
 * category names. On OK the new name is set on the object, the category is saved by id through the
 * data manager, its menu item text is updated and a broadcast follows.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuRenamePackageCategoryCommand: AMMenuAbstractCommandWithBroadcasting
	{
		private readonly PackageCategory packageCategory;

        public AMMenuRenamePackageCategoryCommand(PackageCategory packageCategory)
		{
			this.packageCategory = packageCategory;
		}

		public async override Task Execute()
		{
            var dialog = new AMTextInputDialog("Package category", packageCategory.Name, UIDataController.Controller.Environment.PackageCategories.Select(i => i.Name).ToList());

            if (dialog.ShowDialog() == DialogResult.OK )
            {
                // The name is set before the save call, which is passed only the id, and there is
                // no success check before the menu text changes.
                packageCategory.Name = dialog.ReturnString;
                UIDataController.Controller.Manager.SavePackageCategory(packageCategory.Id);
                AMMenuController.Controller.ChangeMenuItemText(packageCategory.Id, packageCategory.Name);
                Broadcast();
            }
        }

		public override void UnExecute()
		{
			throw new System.NotImplementedException();
		}
	}
}
