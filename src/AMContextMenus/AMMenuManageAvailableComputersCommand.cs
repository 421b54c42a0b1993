/*
 * Shows the manage-computers dialog for one object. The optional askSave delegate is called before
 * the dialog is created. The broadcast is sent whatever the dialog result, before the dialog is
 * disposed, and the optional refresh is awaited last.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMDialogs;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuManageAvailableComputersCommand: AMMenuAbstractCommandWithBroadcasting
	{
        private readonly IAMObject collection;
        private readonly AMDelegates.AskSave askSave;
        private readonly AMDelegates.Refresh refresh;

        public AMMenuManageAvailableComputersCommand(IAMObject collection, AMDelegates.AskSave askSave, AMDelegates.Refresh refresh)
        {
            this.collection = collection;
            this.askSave = askSave;
            this.refresh = refresh;
        }

		public async override Task Execute()
		{
            if(askSave != null)
                askSave();
            using (AMManageComputersDialog dialog = new AMManageComputersDialog(collection))
            {
                dialog.ShowDialog();
                // The broadcast is not tied to the DialogResult, so closing or cancelling the
                // dialog still notifies listeners.
                Broadcast();
            }
            if (refresh != null)
                await refresh();
        }

        public override void UnExecute()
        {
            throw new System.NotImplementedException();
        }
	}
}
