using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Data;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuUpdateCacheDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;

        public AMMenuUpdateCacheDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in ids)
            {
                // Throws on an unknown id, because Name is read from the null SingleOrDefault
                // result. Later ids are then not processed.
                new AMRunRemotePowershellCommand(
                    UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id).Name,
                    "import-module amclient;Update-AMCache");
            }

        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
