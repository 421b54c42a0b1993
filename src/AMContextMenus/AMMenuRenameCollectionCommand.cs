/*
 * Renames a collection through a text input dialog seeded with its current name and given the
 * names of all collections in the environment. On OK the new name is stored and saved. Only when
 * the edit succeeds is the matching menu item's text updated in place and a broadcast sent,
 * without a full menu rebuild.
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
    public class AMMenuRenameCollectionCommand: AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Collection collection;

        public AMMenuRenameCollectionCommand(Collection collection)
        {
            this.collection = collection;
        }

        public async override Task Execute()
        {
            var dialog = new AMTextInputDialog("Collection", collection.Name, UIDataController.Controller.Environment.Collections.Select(i => i.Name).ToList());
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                // The name is assigned before saving, so a failed edit still leaves the in-memory
                // collection renamed.
                collection.Name = dialog.ReturnString;
                if(AMMenuController.DataController.EditCollection(collection))
                {
                    AMMenuController.Controller.ChangeMenuItemText(collection.Id, collection.Name);
                    Broadcast();
                }
            }
        }

        public override void UnExecute()
        {
            throw new System.NotImplementedException();
        }
    }
}
