/*
 * Runs a fixed scheduled task on remote computers through schtasks.exe, using each computer's
 * collection service account. The user first confirms with a message that shows the computer
 * count. Computers are then processed one after another. Each process runs off the UI thread and
 * is polled until it exits, and a non-zero exit code is reported in an error box before the loop
 * continues. When exactly one computer was selected, its latest log is shown after success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMRunStartupCommand : AMMenuAbstractCommand, IAMMenuDashboardCommand
    {
        /// <summary>
        /// Task path passed to schtasks after /tn.
        /// </summary>
        private const string  AMStartupTaskName = @"BraviDor\BraviDor Startup";
        private readonly List<Guid> _ids;
        private const string CommandDisplayName = "Startup";
        public List<Guid> IdList => _ids;
        public bool CheckAdCredentials { get; set; }

        public AMRunStartupCommand(List<Guid> computerIds) 
        {
            _ids = computerIds;
        }

        /// <summary>
        /// SingleOrDefault maps an unknown id to null, and that entry still counts toward the
        /// confirmation total. Two computers with the same id throw before any prompt.
        /// </summary>
        public override async Task Execute()
        {
            // Get all the computers from Ids
            var computers = _ids.Select(id => UIDataController.Controller.Environment.Computers.SingleOrDefault(c => c.Id.Equals(id))).ToList();

            // Prompt Confirmation
            var result = AMMessageBox.ShowConfirmationMessage(
                string.Format(Messages.DashboardActionRunConfirmationMessage,
                    CommandDisplayName, computers.Count,
                    computers.Count > 1 ? "computers" : "computer"),
                System.Windows.Forms.MessageBoxButtons.YesNo);

            // No => Return
            if (result == System.Windows.Forms.DialogResult.No) { return; }

            // Example: ids [A] give true, so A's log opens after its run. Ids [A, B] give false,
            // so no log is shown.
            bool showDialog = (computers.Count == 1);

            foreach (var computer in computers)
            {
                if (computer != null)
                {
                    try
                    {
                        // The lookup is inside the try, so a failure here is reported and the next
                        // computer is still tried.
                        var credentials = UIDataController.Controller.Environment.GetServiceAccount(computer.CollectionId);
                        await Task.Run(() =>
                        {
                            var startInfo = new System.Diagnostics.ProcessStartInfo("schtasks.exe")
                                { WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden };
                            // Each value is added as a separate argument, so the task path is
                            // quoted on its own. A null user name or password becomes an empty
                            // string.
                            foreach (var argument in new[] { "/S", computer.Name, "/run", "/tn", AMStartupTaskName, "/U", credentials.UserName, "/P", credentials.Password })
                            {
                                startInfo.ArgumentList.Add(argument ?? string.Empty);
                            }
                            var process = System.Diagnostics.Process.Start(startInfo);
                            // The wait polls once per second on a pool thread.
                            while (!process.HasExited)
                            {
                                Thread.Sleep(1000);
                            }                            
                            // The exception thrown here passes through the await into the catch
                            // below.
                            if (process.ExitCode != 0)
                            {
                                throw new Exception($"Execution of the startup task failed.");
                            }
                        });
                        if (showDialog)
                        {
                            // Reached only when the task exited with code 0.
                            await new AMMenuShowLatestLogDashboardCommand(new List<Guid> { computer.Id }).Execute();
                        }
                    }
                    catch (Exception exc)
                    {
                        // Each computer's failure gets its own message box.
                        AMMessageBox.ShowErrorMessage(exc);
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
