/*
 * Base for background PowerShell-remoting checks that report through a NotificationPoshAction.
 * Construction stores the target computer and command, registers the notification with
 * NotificationsMenuController, and at once runs the virtual WorkerDoWork on the thread pool.
 * Subclasses therefore must not depend on anything their own constructor bodies set. Cancellation
 * is cooperative: CheckForCancellation cancels the shared token source when the notification
 * reports a pending cancel, and callers then test Token. PingTestAndRemoteCommand chains a ping
 * with TestRemotePSCommand, which opens a WinRM runspace and runs Get-Host.
 */
using System;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Remoting;
using System.Management.Automation.Runspaces;
using System.Net.NetworkInformation;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.Utilities.Windows;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands{
  internal class GenericCommand{
    private CancellationTokenSource _tokenSource;
    /// <summary>
    /// Token of _tokenSource, set by StartWorker before WorkerDoWork runs. Work code reads it after
    /// each CheckForCancellation.
    /// </summary>
    protected CancellationToken Token;

    public string CommandNameToDisplay{
      get{
        return string.IsNullOrEmpty( _commandNameToDisplay ) ? Command : _commandNameToDisplay;
      }
      set{
        _commandNameToDisplay = value;
      }
    }

    public string Command { get; set; }

    public string ComputerName { get; set; }

    protected NotificationPoshAction NotificationAction { get; set; }

    protected string _commandNameToDisplay;

    protected GenericCommand( string computerName, string command, string commandNameToDisplay ){
      Command = command;
      ComputerName = computerName;

      CommandNameToDisplay = commandNameToDisplay;
      // The notification is titled with the display name at first; subclasses may replace the
      // title once work begins.
      NotificationPoshAction action = new NotificationPoshAction
      {
        Title = commandNameToDisplay
      };
      NotificationAction = action;

      NotificationsMenuController.Controller.AddCommand( NotificationAction );

      StartWorker();

    }

    /// <summary>
    /// async void, so the constructor does not wait for the work. A fresh token source is made on
    /// each call, so the token passed to Task.Run is not yet cancelled.
    /// </summary>
    protected async void StartWorker(){
      _tokenSource = new CancellationTokenSource();
      Token = _tokenSource.Token;

      await Task.Run( () => WorkerDoWork(), Token );
    }

    protected void CheckForCancellation(){
      // Cancels when cancellation was already requested or when the user asked the notification to
      // cancel. Callers must test Token afterwards, because nothing here stops the work.
      if( Token.IsCancellationRequested || ( NotificationAction != null && NotificationAction.CancelationPending ) ){
        _tokenSource.Cancel();
      }
    }

    /// <summary>
    /// Empty by default; subclasses override it with the steps to run off the UI thread.
    /// </summary>
    protected virtual void WorkerDoWork(){
    }

    /// <summary>
    /// Returns true only when the ping succeeds and the CredSSP remoting test gets output from
    /// Get-Host. Failure paths mark the status failed and finish the notification, while success
    /// and cancellation leave it unfinished.
    /// </summary>
    protected bool PingTestAndRemoteCommand(){
      try{
        using( Ping ping = new Ping() ){
          try{
            NotificationAction.AddStatus( string.Format( "Testing Ping to {0}...", ComputerName ) );
            // Ping waits up to 5000 ms. A reply other than Success falls through to the end of the
            // method, which closes another failed status and finishes the notification.
            PingReply reply = ping.Send( ComputerName, 5000 );

            CheckForCancellation();
            if( Token.IsCancellationRequested ){
              return false;
            }

            bool pingSuccessfull = reply.Status == IPStatus.Success;
            NotificationAction.CloseStatus( pingSuccessfull );
            if( pingSuccessfull ){
              CheckForCancellation();
              if( Token.IsCancellationRequested ){
                return false;
              }

              if( TestRemotePSCommand( true ) ){
                NotificationAction.CloseStatus( true );
                return true;
              }

              NotificationAction.CloseStatus( false );
              return false;
            }
          }
          catch( PingException pingException ){
            NotificationAction.CloseStatus( false );
            NotificationAction.SetFinish();
            string message = string.Format( "Error pinging {0}.", ComputerName );
            if( NotificationAction != null ){
              NotificationAction.AddErrorMessage( message, "" );
            }

            return false;
          }
        }
      }
      catch( PSRemotingTransportException networkException ){
        NotificationAction.CloseStatus( false );
        NotificationAction.SetFinish();
        string message = string.Format( Messages.PSTransportingExceptionMessage, ComputerName, networkException.TransportMessage.Replace( ">", "" ) );
        string title = "Error connecting to " + ComputerName;
        if( NotificationAction != null ){
          NotificationAction.AddErrorMessage( title, "" );
        }

        return false;
      }
      catch( Exception ex ){
        NotificationAction.CloseStatus( false );

        NotificationAction.SetFinish();
        NotificationAction.AddErrorMessage( ex.Message, "Unknown error occured" );

        return false;
      }

      // Reached only when the ping completed with a status other than Success.
      NotificationAction.CloseStatus( false );
      NotificationAction.SetFinish();
      return false;
    }

    /// <summary>
    /// Adds its own status line, builds the connection info, opens a runspace, runs Get-Host, and
    /// closes the status with whether any output item has non-empty text. Cancellation returns
    /// false before the status is closed.
    /// </summary>
    private bool TestRemotePSCommand( bool useCredSsp ){
      NotificationAction.AddStatus( string.Format( "Testing Powershell remoting{0}...", ( useCredSsp ? " CredSSP" : "" ) ) );
      WSManConnectionInfo connectionInf;

      Uri connectionUri = new Uri( string.Format( "{0}://{1}:5985/wsman", Uri.UriSchemeHttp, ComputerName ) );

      if( useCredSsp ){
        // The service account is the one for the collection that holds ComputerName, so each
        // computer is tested with its own collection's account.
        Guid computerCollectionId = UIDataController.Controller.Environment.GetComputerCollectionId( ComputerName );
        BraviDor.Data.Types.Credentials credentials = UIDataController.Controller.Environment.GetServiceAccount( computerCollectionId );

        unsafe
        {
          fixed ( char* passwordCharacters = credentials.Password.ToCharArray() )
          {
            SecureString securePassword = new SecureString( passwordCharacters, credentials.Password.Length );
            PSCredential psCredential = new PSCredential( credentials.UserName, securePassword );
            connectionInf = new WSManConnectionInfo( false, ComputerName, 5985, "/wsman", "http://schemas.microsoft.com/powershell/Microsoft.PowerShell", psCredential );
            connectionInf.AuthenticationMechanism = AuthenticationMechanism.Credssp;
            connectionInf.ProxyAuthentication = AuthenticationMechanism.Negotiate;
          }
        }
      }
      else{
        connectionInf = new WSManConnectionInfo( connectionUri );
      }

      CheckForCancellation();
      if( Token.IsCancellationRequested ){
        return false;
      }

      // Creating the runspace does not connect; the Open call below is where transport errors are
      // raised.
      Runspace runspace = RunspaceFactory.CreateRunspace( connectionInf );

      CheckForCancellation();
      if( Token.IsCancellationRequested ){
        return false;
      }

      runspace.Open();

      runspace.CreatePipeline();
      PowerShell ps = PowerShell.Create();
      // Don't know why but you need to sleep after creating runspace and powershell else they will interfer with eachother 
      Thread.Sleep( 3000 );

      ps.Runspace = runspace;

      ps.AddScript( "Get-Host" );
      // Invoke the command
      var result = ps.Invoke();

      CheckForCancellation();
      if( Token.IsCancellationRequested ){
        return false;
      }

      runspace.Close();

      // Any output item with non-empty text counts as a responding remote host.
      bool hasResult = result.Any( s => !String.IsNullOrEmpty( s.ToString() ) );
      NotificationAction.CloseStatus( hasResult );

      return hasResult;
    }
  }
}
