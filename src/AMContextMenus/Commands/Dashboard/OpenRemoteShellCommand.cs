using System;
using System.Diagnostics;
using System.Management.Automation.Remoting;
using System.Text;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    /// <summary>
    /// Opens a remote PowerShell session
    /// </summary>
    class OpenRemoteShellCommand : GenericCommand
    {
        private const string PasswordVariable = "AM_SHELL_PASSWORD";

        public  OpenRemoteShellCommand(string computerName, string commandNameToDisplay) :
            base(computerName, "", commandNameToDisplay) { }

        /// <summary>
        /// Factory method that creates & run command
        /// </summary>
        public static void RunCommand(string computerName, string nameToDisplay)
        {
            // The command is only constructed here; nothing else is called on the instance.
            OpenRemoteShellCommand command = new OpenRemoteShellCommand(computerName, nameToDisplay);
        }

        /// <summary>
        /// Worker Do work
        /// </summary>
        protected override void WorkerDoWork()
        {
            // The title combines the computer name and the command name so that parallel runs for
            // several computers can be told apart in the notifications list.
            NotificationAction.Title = string.Format("{0} - {1}", ComputerName, CommandNameToDisplay);
            NotificationsMenuController.Controller.UpdateItem(NotificationAction);

            //Check the availability, if the computer is on-line etc
            if (!PingTestAndRemoteCommand()) { return; }

            // The ping check above has already returned early for unreachable computers, so this
            // block only runs for computers that answered.
            try
            {
                NotificationAction.AddStatus("Opening remote shell window");

                // Get the collection Id so we take then the credentials
                Guid collectionId = UIDataController.Controller.Environment.GetComputerCollectionId(ComputerName);
                // The credentials come from the service account of the collection the computer
                // belongs to, not from the signed-in user.
                var sa = UIDataController.Controller.Environment.GetServiceAccount(collectionId);

                //Encode the password for passing it to the shell in its environment, which other
                //users cannot read, and not on the command line, which they can
                var passwordUnObfuscated = Convert.ToBase64String(Encoding.Unicode.GetBytes(sa.Password));

                //Create the process start info and start the shell
                ProcessStartInfo ps = new()
                {
                    WorkingDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments),
                    FileName = @"powershell.exe",
                    Arguments =
                        $@"-NoExit -Command $securePassword = ConvertTo-SecureString ([System.Text.Encoding]::Unicode.GetString([System.Convert]::FromBase64String($env:{PasswordVariable}))) -AsPlainText -Force;Remove-Item Env:{PasswordVariable};" +
                        $@"$username = '{sa.UserName?.Replace("'", "''")}';" +
                        "$myCredentials = New-Object System.Management.Automation.PSCredential($username, $securePassword);" +
                        $@"Enter-PSSession -ComputerName ""{ComputerName}"" -Credential $myCredentials -Port 5985 -Authentication Credssp -ErrorAction Stop",
                    UseShellExecute = false
                };
                ps.EnvironmentVariables[PasswordVariable] = passwordUnObfuscated;
                // The shell runs in its own process and is not awaited. A successful status
                // therefore only means powershell.exe started; it does not mean the remote session
                // connected.
                Process.Start(ps);

                NotificationAction.CloseStatus(true);  // Close the status OK
                NotificationAction.SetFinish();
            }
            catch (PSRemotingTransportException exc)
            {
                // Transport failures get their own warning text built from a message template. Any
                // ">" characters are stripped from the transport message before it is inserted.
                NotificationAction.CloseStatus(false); // Close the status with error

                //Get Exception message and replace template with it in the Messages
                //Also if the string contains ">" remove it
                string message = string.Format(Messages.PSTransportingExceptionMessage,
                                               ComputerName,
                                               exc.TransportMessage.Replace(">", ""));

                NotificationAction.AddWarningMessage(message, "Error connecting to " + ComputerName);
                NotificationAction.SetFinish();
            }
            catch (Exception exc)
            {
                // Every other failure is reported with its raw exception message, and the
                // notification is still finished.
                NotificationAction.CloseStatus(false); // Close the status with error
                NotificationAction.AddErrorMessage(exc.Message, "Unknown error occured");
                NotificationAction.SetFinish();
            }
        }
    }
}
