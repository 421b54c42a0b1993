/*
 * Opens one Remote Desktop client process per selected computer id that matches a computer in the
 * current environment, connecting each to the computer's administrative session. Ids that do not
 * match are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuConnectRemoteConsoleDashboardCommand : AMMenuAbstractCommand
    {
		private readonly List<Guid> ids;
		public AMMenuConnectRemoteConsoleDashboardCommand(List<Guid> ids)
		{
			this.ids = ids;
		}

		public override async Task Execute()
		{
			foreach (var id in ids)
			{
				var computer = UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id);
				if (computer == null) continue;
				var startInfo = new System.Diagnostics.ProcessStartInfo(System.Environment.ExpandEnvironmentVariables(@"%windir%\system32\mstsc.exe"));
				// /admin asks the client for the administrative session and /v names the target
				// host, which here is the computer's name.
				startInfo.ArgumentList.Add("/admin");
				startInfo.ArgumentList.Add("/v");
				// A null name becomes an empty argument rather than skipping the computer, so the
				// client process still starts.
				startInfo.ArgumentList.Add(computer.Name ?? string.Empty);
				System.Diagnostics.Process.Start(startInfo);
			}
		}

		public override void UnExecute()
		{
			throw new NotImplementedException();
		}
	}
}
