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
                // Throws on an id with no matching computer, because Name is read from the null
                // result.
                new AMRunRemotePowershellCommand(UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id).Name,"gpupdate /force");
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
