/*
 * Opens one reset-tracking dialog for each selected computer that exists. Each dialog is centred
 * on the screen and shown without blocking, so several can be open at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.UI.Controls.AMDialogs.ResetTrackingDialog;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    class AMMenuResetTrackingDataDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> _ids;

        public AMMenuResetTrackingDataDashboardCommand(List<Guid> ids)
        {
            _ids = ids;
        }

        public override async Task Execute()
        {
            // The query is lazy, so each dialog is created just before it is positioned and shown.
            // Unknown ids produce no dialog.
            foreach (var shownComputer in from id in _ids
                select UIDataController.Controller.Environment.Computers.FirstOrDefault(c => c.Id == id)
                into computer
                where computer != null
                select new ResetTrackingDialog(
                    computer))
            {
                shownComputer.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                // Show returns at once, so the loop does not wait for the user to close the
                // dialog.
                shownComputer.Show();
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
