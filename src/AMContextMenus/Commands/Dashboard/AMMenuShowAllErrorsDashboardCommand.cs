/*
 * Shows the error dialog for each selected computer, using the status read from the manager. The
 * dialog opens only when the computer is known, its status folder exists, and the status lists at
 * least one error. A known computer that fails either check gets an information box instead.
 * Unknown ids get neither the dialog nor the box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Data;
using BraviDor.UI.Controls.AMDialogs;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuShowAllErrorsDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;
        public AMMenuShowAllErrorsDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in ids)
            {
                var noerrors = false;
                // The status is read before the computer lookup, so it is read for every id,
                // including ids with no computer.
                var status = UIDataController.Controller.Manager.ReadComputerStatus(id);
                var computer = UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id);
                if (computer != null)
                {
                    // The folder is the central path joined with the environment id, "monitoring",
                    // "systems", the computer id and "status". For example, environment E and
                    // computer C give central\E\monitoring\systems\C\status.
                    if (Directory.Exists(Path.Combine(UIDataController.Controller.Manager.GetCentralPath(),
                        UIDataController.Controller.Environment.Id.ToString(), "monitoring", "systems", computer.Id.ToString(), "status")))
                    {
                        if (status.Errors.Any())
                        {
                            AMDisplayErrorsDialog.Show(status,false);
                        }
                        else
                        {
                            noerrors = true;
                                
                        }
                    }
                    else
                    {
                        noerrors = true;
                    }
                }
                // This stays false for unknown ids. Only a known computer can reach the box, so
                // computer is never null there.
                if (noerrors)
                {
                    Telerik.WinControls.RadMessageBox.Show("Unable to find any error files for computer: " + computer.Name, "No error files found", System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
