/*
 * Runs a PowerShell script on each selected computer through InitializeCommand, optionally after a
 * Yes/No confirmation. It adds an audit record per computer unless the instance was built with an
 * auditing-free constructor. The script can be prefixed so that the amclient module is imported
 * first. Ids are resolved against the environment's computer list up front; ids that do not
 * resolve still count toward the number shown in the confirmation, but they are skipped when the
 * script runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data.Types;
using BraviDor.Data;
using BraviDor.Data.Auditing;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuDashboardCommand : AMMenuAbstractCommand, IAMMenuDashboardCommand
    {
        private readonly List<Guid> _ids;
        private readonly string _command;
        private readonly string _displayName;
        private readonly ChangeType _actionType;
        /// <summary>
        /// Set only by the three-argument constructor and the four-argument one that chains to it.
        /// Those constructors leave _actionType at its default and _requiresConfirmation false.
        /// </summary>
        private readonly bool _doesntNeedAuditing;
        private readonly bool _requiresConfirmation;

        public List<Guid> IdList { get { return _ids; } }

        public bool CheckAdCredentials { get; set; }

       

        /// <summary>
        /// The initialiser runs before every constructor body, so only the constructors that assign
        /// this field can turn the module prefix off.
        /// </summary>
        private readonly bool _inferCommandContents = true;

        public AMMenuDashboardCommand(List<Guid> ids, string command, string displayName, ChangeType actionType, bool requiresConfirmation)
        {
            _ids = ids;
            _command = command;
            _displayName = displayName;
            _actionType = actionType;
            _requiresConfirmation = requiresConfirmation;
        }
        public AMMenuDashboardCommand(List<Guid> ids, string command, string displayName, ChangeType actionType, bool inferCommandContents, bool requiresConfirmation)
        {
            _ids = ids;
            _command = command;
            _displayName = displayName;
            _actionType = actionType;
            _inferCommandContents = inferCommandContents;
            _requiresConfirmation = requiresConfirmation;
        }

        public AMMenuDashboardCommand(List<Guid> ids, string command, string displayName)
        {
            _ids = ids;
            _command = command;
            _displayName = displayName;
            _doesntNeedAuditing = true;
        }

        public AMMenuDashboardCommand(List<Guid> ids, string command, string displayName, bool inferCommandContents)
            : this(ids, command, displayName)
        {
            _inferCommandContents = inferCommandContents;
        }

        public override async Task Execute()
        {
            // With inference on, a command such as Get-Foo becomes import-module amclient;Get-Foo.
            var commandToUse = _inferCommandContents ? string.Format("import-module amclient;{0}", _command) : _command;

            // Unknown ids give null entries that are kept, so the list count matches the size of
            // the selection.
            var computers = _ids.Select(
                id => UIDataController.Controller.Environment.Computers.FirstOrDefault(c => c.Id == id)).ToList();

            if (_requiresConfirmation)
            {
                // The format receives the display name, the computer count and a singular or
                // plural noun; for example, three ids give 3 and computers. Only an explicit No
                // stops the command.
                if (AMMessageBox.ShowConfirmationMessage(
                            string.Format(Controls.Properties.Messages.DashboardActionRunConfirmationMessage, _displayName,
                                        computers.Count, computers.Count > 1 ? "computers" : "computer"),
                                          MessageBoxButtons.YesNo)
                                          == DialogResult.No)
                {
                    return;
                }
            }

            foreach (var computer in computers)
            {
                if (computer == null)
                    continue;

                // Each computer gets its own InitializeCommand, identified to it by name.
                InitializeCommand.RunCommand(computer.Name, commandToUse, _displayName);

                // The audit record uses the change type given to the constructor. With auditing
                // disabled, no record is written.
                if (!_doesntNeedAuditing)
                    UIDataController.Controller.Manager.AddAuditingRecord(computer.Id, computer.Name, "Computer", _actionType);
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
