/*
 * Starts one standard Remote Desktop client process per selected computer id that resolves in the
 * current environment, passing the computer name as the target host. Ids with no matching computer
 * are skipped.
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
    public class AMMenuConnectRemoteDesktopDashboardCommand : AMMenuAbstractCommand
    {
		private readonly List<Guid> ids;
		public AMMenuConnectRemoteDesktopDashboardCommand(List<Guid> ids)
		{
			this.ids = ids;
		}

		public override async Task Execute()
		{
			foreach (var id in ids)
			{
				// SingleOrDefault throws if two computers share the id, whereas the clear-errors
				// and script dashboard commands take the first match.
				var computer = UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id);
				if (computer == null) continue;
				var startInfo = new System.Diagnostics.ProcessStartInfo(System.Environment.ExpandEnvironmentVariables(@"%windir%\system32\mstsc.exe"));
				startInfo.ArgumentList.Add("/v");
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
