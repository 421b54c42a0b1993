/*
 * Runs one PowerShell script on a remote computer over WSMan with CredSSP and reports each stage
 * to a notification item. WorkerDoWork looks up the service account for the computer and builds
 * the connection info. It then creates a runspace whose host is tied to the notification, opens
 * it, invokes the script and closes it, checking for cancellation between stages. Script errors
 * are posted as notification errors without stopping the sequence. Transport failures and other
 * exceptions end the run with a failed status. Each stage opens a status with AddStatus and closes
 * it with CloseStatus, so these calls must stay paired in order.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Host;
using System.Management.Automation.Remoting;
using System.Management.Automation.Runspaces;
using System.Threading;
using BraviDor.Data.Types;
using BraviDor.Data;
using BraviDor.Data.Auditing;
using BraviDor.PowerShellHost;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.PSHostUI;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    sealed class InitializeCommand : GenericCommand
    {
      
        /// <summary>
        /// Error records with this id are left out of the errors reported from the script's error
        /// stream.
        /// </summary>
        const string CannotReadErrorStreamExceptionId = "ProcessStreamReader_CliXmlError";

        public InitializeCommand(string computerName, string command, string commandNameToDisplay)
            : base(computerName, command, commandNameToDisplay)
        {
        }

        /// <summary>
        /// Creates an instance and keeps no reference to it; the caller gets no handle or result
        /// back.
        /// </summary>
        public static void RunCommand(string computerName, string command, string commandNameToDisplay)
        {
            new InitializeCommand(computerName, command, commandNameToDisplay);
        }

        protected override void WorkerDoWork()
        {
            try
            {
                // Without a notification item there is nowhere to report progress, so no
                // connection is attempted.
                if(NotificationAction == null)
                    return;
                
                var notificationTitle = $"{ComputerName} - {CommandNameToDisplay}"; 
                NotificationAction.Title = notificationTitle;
                NotificationsMenuController.Controller.UpdateItem(NotificationAction);
                
                NotificationAction.AddStatus($"Creating WSMAN connection with CredSSP");

                // The computer name passed to the constructor is turned into a collection id, and
                // the service account is looked up by that id.
                var computerId = UIDataController.Controller.Environment.GetComputerCollectionId(ComputerName);
                BraviDor.Data.Types.Credentials serviceAccount = UIDataController.Controller.Environment.GetServiceAccount(computerId);

                var password = serviceAccount.Password;

                System.Security.SecureString securePassword;

                // Copies the password characters into a SecureString through a pinned char array;
                // fixed keeps the array in place while the SecureString constructor reads it.
                unsafe
                {
                    fixed (char* passwordChars = password.ToCharArray())
                    {
                        securePassword = new System.Security.SecureString(passwordChars, password.Length);
                    }
                }

                // The connection that follows uses the service account credential on port 5985
                // without SSL, the standard WinRM HTTP listener, with CredSSP for authentication.
                var securityCredentials = new PSCredential(serviceAccount.UserName, securePassword);

                // Try to create WSMan connection with CredSSP authentication
                var connectionInfo = new WSManConnectionInfo(false, ComputerName, 5985, "/wsman", "http://schemas.microsoft.com/powershell/Microsoft.PowerShell", securityCredentials)
                            {
                                AuthenticationMechanism = AuthenticationMechanism.Credssp,
                                ProxyAuthentication = AuthenticationMechanism.Negotiate
                            };

                // Nothing has connected yet at this point. Transport errors first appear when the
                // runspace is opened and are handled by the PSRemotingTransportException catch.
                NotificationAction.CloseStatus(true);

                CheckForCancellation();

                // ThrowIfCancellationRequested raises OperationCanceledException here. The general
                // catch below turns it into an error entry and a finished notification.
                if (Token.IsCancellationRequested)
                {
                    Token.ThrowIfCancellationRequested();
                    return;
                }

                NotificationAction.AddStatus($"Creating remote powershell with CredSSP runspace");

                // The custom host wraps the notification item in its UI object, which ties host
                // interaction during the script to this notification.
                var runspace = RunspaceFactory.CreateRunspace(new AMPSHost(new PsHostNotificationUi(NotificationAction),"CustomPSHost"), connectionInfo);

                NotificationAction.CloseStatus(true);

                CheckForCancellation();

                if (Token.IsCancellationRequested)
                {
                    Token.ThrowIfCancellationRequested();
                    return;
                }

                NotificationAction.AddStatus($"Opening remote powershell with CredSSP runspace");

             

                // The remote connection and CredSSP authentication happen here, so connection
                // failures surface at this call.
                runspace.Open();

                runspace.CreatePipeline();

                var psExecute = PowerShell.Create();

                Thread.Sleep(3000);
                psExecute.Runspace = runspace;

                NotificationAction.CloseStatus(true);

                NotificationAction.AddStatusInfo("Invoking command: " + Command);
                // The whole command text is added as one script, including any import-module
                // prefix added by the dashboard command.
                psExecute.AddScript(Command);

                try
                {
                    // The output objects are discarded and only the error stream is examined. An
                    // exception from the invocation is reported and does not skip the remaining
                    // stages.
                    psExecute.Invoke();

                    if (psExecute.Streams.Error.Count > 0)
                    {
                        var error = psExecute.Streams.Error.ReadAll();
                        if (error != null)
                        {
                            foreach (var rec in error)
                            {
                                // Each remaining error record becomes one notification error
                                // carrying its exception message.
                                if (rec.FullyQualifiedErrorId != CannotReadErrorStreamExceptionId)
                                {
                                    var errorMessage = "Error in cmdlet: " + rec.Exception.Message;
                                    NotificationAction.AddErrorMessage(errorMessage, "");
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    var errorMessage = "Invoke error: " + ex.Message + " / " + ex.StackTrace;
                    NotificationAction.AddErrorMessage(errorMessage, "");
                }

                CheckForCancellation();

                if (Token.IsCancellationRequested)
                {
                    Token.ThrowIfCancellationRequested();
                    return;
                }

                NotificationAction.AddStatus($"Closing CredSSP runspace");

                runspace.Close();

                NotificationAction.CloseStatus(true);

                // Marks the notification done on the normal path; both catch blocks also call it,
                // after CloseStatus(false).
                NotificationAction.SetFinish();
            }

            catch (PSRemotingTransportException ex)
            {
                // The transport message has its > characters removed before it is inserted into
                // the resource format together with the computer name.
                var errorText = string.Format(Messages.PSTransportingExceptionMessage, ComputerName, ex.TransportMessage.Replace(">", ""));
                var messageTitle = "Error connecting to " + ComputerName;


                if (NotificationAction == null)
                    return;
                
                NotificationAction.AddErrorMessage(errorText,messageTitle);
                NotificationAction.CloseStatus(false);
                NotificationAction.SetFinish();
            }
            catch (Exception exception)
            {
                if (NotificationAction == null)
                    return;
                
                // Covers cancellation, credential lookup failures and any other exception not
                // raised as a transport error.
                NotificationAction.AddErrorMessage(exception.Message, "Unknown error occured");
                NotificationAction.CloseStatus(false);
                NotificationAction.SetFinish();
            }
        }
    }
}
