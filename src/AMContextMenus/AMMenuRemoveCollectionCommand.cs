/*
 * Asks with a Telerik message box whether to remove a collection, then deletes it by id through
 * the data controller. The menu item for that id is removed and listeners notified only when the
 * answer is Yes and the delete reports success. The short-circuit && keeps the delete from running
 * when the answer is No.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuRemoveCollectionCommand: AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Collection collection;

        public AMMenuRemoveCollectionCommand(Collection collection)
        {
            this.collection = collection;
        }

        public async override Task Execute()
        {
            var dialogResult = RadMessageBox.Show(string.Format("Are you sure you want to remove collection {0}?", collection.Name), "Remove Collection", MessageBoxButtons.YesNo, RadMessageIcon.Question);
            if(dialogResult == DialogResult.Yes && AMMenuController.DataController.DeleteCollection(collection.Id))
            {
                await AMMenuController.Controller.RemoveMenuItem(collection.Id);
                Broadcast();
            }
        }

        public override void UnExecute()
        {
            throw new System.NotImplementedException();
        }
    }
}
