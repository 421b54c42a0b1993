/*
 * Opens a remote shell for every listed computer id. Each id is matched against the environment's
 * computers, and the computer's name is passed to OpenRemoteShellCommand.RunCommand.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMOpenRemoteShellDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> _ids;

        public AMOpenRemoteShellDashboardCommand(List<Guid> ids)
        {
            _ids = ids;
        }
        public override async Task Execute()
        {
            foreach (var id in _ids)
            {
                // FirstOrDefault picks the first match. Ids with no matching computer yield null
                // and are skipped.
                var computerItem = UIDataController.Controller.Environment.Computers.FirstOrDefault(c => c.Id == id);

                if (computerItem != null)
                {
                    OpenRemoteShellCommand.RunCommand(computerItem.Name, "Open Remote Shell");
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
