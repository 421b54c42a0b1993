/*
 * Opens Explorer on the logging folder of each selected computer, resolving each folder path
 * asynchronously in list order. When a folder does not exist, an information box names that
 * computer. The result field decides whether that box is shown, and it persists across the loop
 * and across Execute calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Data;
using System.Diagnostics;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuOpenLogFolderDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> _ids;
        /// <summary>
        /// The box is suppressed only while this holds Ignore. An OK-only box does not return
        /// Ignore, so in practice the box appears for every missing folder.
        /// </summary>
        private System.Windows.Forms.DialogResult result=System.Windows.Forms.DialogResult.None;

        public AMMenuOpenLogFolderDashboardCommand(List<Guid> ids)
        {
            _ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in _ids)
            {
                // Reset for each computer, so an earlier missing folder cannot trigger the box for
                // a later computer.
                var nologs = false;
                var computer = UIDataController.Controller.Environment.Computers.FirstOrDefault(c => c.Id == id);
                // An unknown id is skipped, so later computers are still opened.
                if (computer == null)
                {
                    continue;
                }
                // Awaited inside the loop, so the folders are resolved and opened one after
                // another.
                var folderPath =  await DataFilePath.GetLoggingFolder(computer.Name);
                if (Directory.Exists(folderPath))
                {
                    Process.Start(System.Environment.ExpandEnvironmentVariables(@"%windir%\explorer.exe"), $@"{folderPath}");
                }
                else
                {
                    nologs = true;
                }
                if (nologs && result != System.Windows.Forms.DialogResult.Ignore)
                {
                    // Ignore is set before the box opens and is then replaced by the box's own
                    // result. That result is OK, so the next missing folder shows the box again.
                    result = System.Windows.Forms.DialogResult.Ignore;
                    result = RadMessageBox.Show("Unable to find log folder for computer: " + computer.Name, "No logfiles found",
                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Info);
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
