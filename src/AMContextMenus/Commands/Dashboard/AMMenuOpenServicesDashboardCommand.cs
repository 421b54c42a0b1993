/*
 * Opens the Services console on each selected computer by starting mmc.exe with services.msc and a
 * /computer= target, one process per known id.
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
    public class AMMenuOpenServicesDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;

        public AMMenuOpenServicesDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in ids)
            {
                // SingleOrDefault throws when two computers share the id, ending the loop before
                // the remaining ids.
                var computer = UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id);

                // Skips the id when it has no matching computer.
                if (computer == null)
                {
                    continue;
                }
                // Each launch is fire-and-forget, since nothing awaits the process, so Execute
                // completes once all consoles are started.
                Process.Start(System.Environment.ExpandEnvironmentVariables(@"%windir%\system32\mmc.exe"), $@"services.msc /computer={computer.Name}");
            }
        }

        public override void UnExecute()
        {
            throw new System.NotImplementedException();
        }
    }
}
