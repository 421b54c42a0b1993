/*
 * Runs the shared connection test, labelled "Test Connection", for each selected computer that
 * exists, one call per computer in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuTestConnectionDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;

        public AMMenuTestConnectionDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            // The query drops ids with no computer. SingleOrDefault throws when an id matches two
            // computers, and that stops the loop.
            foreach (var computer in from id in ids
                                     select UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id)
                into computer
                                     where computer != null
                                     select computer)
            {
                // Each call passes only the computer name and the label, and nothing here is
                // awaited.
                TestConnectionCommand.RunCommand(computer.Name, "Test Connection");
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
