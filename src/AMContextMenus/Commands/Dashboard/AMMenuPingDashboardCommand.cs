/*
 * Starts a command window running an IPv4 ping against each selected computer, opening one window
 * for each id that matches a computer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Data;
using System.Diagnostics;
using System.Linq;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuPingDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;

        public AMMenuPingDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in ids)
            {
                // Ids with no matching computer are passed over silently. SingleOrDefault throws
                // when two computers share the id.
                var computer = UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id);
                if (computer != null)
                {
                    // With /c the window closes once ping finishes its default count of echoes.
                    Process.Start(System.Environment.ExpandEnvironmentVariables(@"%windir%\system32\cmd.exe"),
                        $@"/c ping -4 {computer.Name}");
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
