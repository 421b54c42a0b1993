/*
 * Runs the Initialize-AM.ps1 script from the environment's central path on each selected computer
 * after a single confirmation. The constructor fixes the script invocation, with or without
 * -noreboot. Execute asks the user once for all computers, then starts the initialize command for
 * each known computer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AmMenuInitializeAmDashboardCommand : AMMenuAbstractCommand, IAMMenuDashboardCommand
    {
        private readonly List<Guid> _ids;
        private readonly string _initializeScriptInvocationString;
        private const string CommandDisplayName = "Initialize AM";
        public List<Guid> IdList => _ids;

        public bool CheckAdCredentials { get; set; }

        public AmMenuInitializeAmDashboardCommand(List<Guid> ids, bool noReboot)
        {
            _ids = ids;
            // For noReboot true this yields \Initialize-AM.ps1 -noreboot, which Execute appends to
            // the central path.
            _initializeScriptInvocationString = $@"\Initialize-AM.ps1{(noReboot ? " -noreboot" : string.Empty)}";
        }

        public override async Task Execute()
        {
           var centralPath = UIDataController.Controller.Environment.Path;
            // Unknown ids stay in the list as null entries. The count in the prompt includes them,
            // even though no script runs for them.
            var computers = _ids.Select(id => UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id == id)).ToList();

            // Any result other than No counts as consent, so the script runs unless the user
            // explicitly answers No.
            if (AMMessageBox.ShowConfirmationMessage(string.Format(
                    Messages.DashboardActionRunConfirmationMessage, CommandDisplayName, computers.Count, computers.Count>1?"computers":"computer")) !=
                System.Windows.Forms.DialogResult.No)
            {
                foreach (var computer in computers)
                {
                    if (computer != null)
                    {
                        InitializeCommand.RunCommand(computer.Name, centralPath + _initializeScriptInvocationString,
                            CommandDisplayName);
                    }
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
