/*
 * Opens the Windows Event Viewer on each selected computer, starting one process per id and
 * passing the computer name as a \\name target.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.Data;
using System.Diagnostics;
using System.Linq;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuOpenEventViewerDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;

        public AMMenuOpenEventViewerDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in ids)
            {
                // SingleOrDefault throws when two computers share the id, and that ends the loop
                // before the remaining ids are handled.
                var computer = UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id);

                // Skips the id when it has no matching computer.
                if (computer == null)
                {
                    continue;
                }
                // Each viewer is launched without waiting, and Execute awaits nothing, so it
                // completes once every viewer has been started.
                Process.Start(System.Environment.ExpandEnvironmentVariables(@"%windir%\system32\eventvwr.exe"), $@"\\{computer.Name}");
            }
        }

        public override void UnExecute()
        {
            throw new System.NotImplementedException();
        }
    }
}
