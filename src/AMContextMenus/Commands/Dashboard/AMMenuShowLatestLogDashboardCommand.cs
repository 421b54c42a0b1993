/*
 * Opens the log reader on the logging folder of each selected computer, awaiting the folder lookup
 * one computer at a time. A computer with no folder gets a warning box. An exception for one
 * computer is shown in an error box, and the loop then moves on to the next computer.
 */
using System;
using System.Collections.Generic;
using AM.Data.Entities;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Data;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuShowLatestLogDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> _computerIds;
        /// <summary>
        /// Shared across the loop and across Execute calls. The warning is skipped only while this
        /// holds Ignore, and each shown warning overwrites it with the box's return value.
        /// </summary>
        private System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;
        public AMMenuShowLatestLogDashboardCommand(List<Guid> computerIds)
        {
            _computerIds = computerIds;
        }

        public override async Task Execute()
        {
            foreach (var computerId in _computerIds)
            {
                try
                {
                    var computer = UIDataController.Controller.Environment.Computers.FirstOrDefault(c =>
                        c.Id == computerId);

                    if (computer == null)
                    {
                        continue;
                    }

                    var path = await DataFilePath.GetLoggingFolder(computer.Name);

                    // A null or empty path is treated like a missing folder and falls through to
                    // the warning.
                    if (!string.IsNullOrEmpty(path) && System.IO.Directory.Exists(path))
                    {
                        LogReaderForm.Show(computer, path);
                        continue;
                    }

                    if (result != System.Windows.Forms.DialogResult.Ignore)
                    {
                        // Ignore is set first and then replaced by the box result. Whether later
                        // computers still get a warning therefore depends on what
                        // ShowWarningMessage returns.
                        result = System.Windows.Forms.DialogResult.Ignore;
                        result = AMMessageBox.ShowWarningMessage(string.Format("Unable to find log folder for computer: {0}", computer.Name));
                        
                    }
                }
                catch (Exception e)
                {
                    AMMessageBox.ShowErrorMessage(e);
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
