/*
 * Shows the error dialog for each selected id, working from the status read from the manager
 * instead of the environment's computer list. The status folder is found through the status's own
 * id. When that folder is missing, or the status has no errors, an information box names the
 * computer using status.Name.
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
    public class AMMenuShowLastErrorDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> ids;
        public AMMenuShowLastErrorDashboardCommand(List<Guid> ids)
        {
            this.ids = ids;
        }

        public override async Task Execute()
        {
            foreach (var id in ids)
            {
                var noerrors = false;
                // No computer lookup takes place, so every id goes through the folder check no
                // matter what the environment holds.
                var status = UIDataController.Controller.Manager.ReadComputerStatus(id);
               
                if (Directory.Exists(Path.Combine(UIDataController.Controller.Manager.GetCentralPath(),
                    UIDataController.Controller.Environment.Id.ToString(), "monitoring", "systems", status.Id.ToString(), "status")))
                {
                    if (status.Errors.Any())
                    {
                        // Passes true as the second argument, which is the only difference in the
                        // dialog call from the all-errors command.
                        AMDisplayErrorsDialog.Show(status, true);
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
                
                if (noerrors)
                {
                    Telerik.WinControls.RadMessageBox.Show("Unable to find any error files for computer: " + status.Name, "No error files found", System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
