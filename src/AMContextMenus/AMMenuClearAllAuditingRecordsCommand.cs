/*
 * After a Yes/No confirmation, deletes every auditing record through the data manager and then
 * awaits the optional refresh delegate so the view can reload. Answering No does nothing. The
 * class derives from the non-broadcasting base, so no broadcast follows.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    internal class AMMenuClearAllAuditingRecordsCommand: AMMenuAbstractCommand
    {
        private readonly AMDelegates.Refresh _refresh;

        public AMMenuClearAllAuditingRecordsCommand(AMDelegates.Refresh refreshAuditingView)
		{
            this._refresh = refreshAuditingView;
        }

        public async override Task Execute()
        {
            var dialogResult = AMMessageBox.ShowConfirmationMessage("Are you sure you want to delete all auditing records?", MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                UIDataController.Controller.Manager.DeleteAllAuditingRecords();
                if (_refresh != null)
                {
                    await _refresh();
                }
            }
        }

        public override void UnExecute()
        {
            throw new System.NotImplementedException();
        }
    }
}
