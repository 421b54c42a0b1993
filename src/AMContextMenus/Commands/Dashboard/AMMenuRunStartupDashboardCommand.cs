/*
 * Triggers the client startup event on each selected computer. It hands
 * AMRunRemotePowershellCommand a command line that imports the amclient module and invokes the
 * startup event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AM.Data.Entities;
using BraviDor.Data;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuRunStartupDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;

        public AMMenuRunStartupDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in ids)
            {
                var computer = UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id);
                if (computer != null)
                {
                    // Only the constructor is invoked here. The instance is neither kept nor
                    // called afterwards, and nothing awaits or checks the remote outcome.
                    new AMRunRemotePowershellCommand(computer.Name, "import-module amclient;invoke-amevent -name startup");
                    
                }
                
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
