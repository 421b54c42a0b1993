/*
 * Forces a Group Policy refresh on each selected computer by creating a remote PowerShell command
 * that runs gpupdate /force against that computer's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuUpdatePoliciesDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;

        public AMMenuUpdatePoliciesDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in ids)
            {
                // An unknown id has no matching computer and is skipped; later ids are still processed.
                var computer = UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id);
                if (computer == null) continue;
                // The instance is dropped right after construction, and nothing afterwards awaits
                // or inspects it.
                new AMRunRemotePowershellCommand(computer.Name,"gpupdate /force");
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
