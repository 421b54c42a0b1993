/*
 * Starts a command window running a continuous IPv4 ping against each selected computer that
 * matches an id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuPingNoTimeOutDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;

        public AMMenuPingNoTimeOutDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in ids)
            {
                // Unknown ids are skipped. SingleOrDefault throws when the id matches more than
                // one computer.
                var computer = UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id);
                if (computer != null)
                {
                    // The -t switch keeps ping running until the user stops it or closes the
                    // window, so /c does not close the window by itself.
                    Process.Start(System.Environment.ExpandEnvironmentVariables(@"%windir%\system32\cmd.exe"),
                        $@"/c ping -4 -t {computer.Name}");
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
