/*
 * Checks whether a computer can be managed and records each step in a notification. It validates
 * the service account of the computer's collection, pings the computer, and when the ping succeeds
 * tests CredSSP PowerShell remoting by running Get-Host. Work starts as soon as an instance is
 * constructed, through GenericCommand's worker, so RunCommand only needs to create one. Account
 * and ping problems are warnings that let later steps run, while remoting failures and
 * cancellation end with an error entry.
 */
using System;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;
using System.Threading;
using BraviDor.Utilities.Windows;
using System.Management.Automation.Remoting;
using System.Net.NetworkInformation;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands{
  internal class TestConnectionCommand : GenericCommand{
    public TestConnectionCommand( string computerName, string commandNameToDisplay )
      : base( computerName, "", commandNameToDisplay ){
    }

    public static void RunCommand( string computerName, string commandNameToDisplay ){
      // The instance is not kept, because the constructor has already registered the notification
      // and queued the work.
      new TestConnectionCommand( computerName, commandNameToDisplay );
    }

    protected override void WorkerDoWork(){
      // Without a notification there is nowhere to report, so nothing runs.
      if( NotificationAction == null ){
        return;
      }

      // The title combines the computer and the display name, for example "srv01 - Test
      // connection"; UpdateItem refreshes the menu entry with it.
      string title = string.Format( "{0} - {1}", ComputerName, CommandNameToDisplay );
      NotificationAction.Title = title;
      NotificationsMenuController.Controller.UpdateItem( NotificationAction );
      
      bool pingSuccesFull = false;

      try{
        try{
          NotificationAction.AddStatus( "Validating service account" );

          Guid computerCollectionId = UIDataController.Controller.Environment.GetComputerCollectionId( ComputerName );
          BraviDor.Data.Types.Credentials credentials = UIDataController.Controller.Environment.GetServiceAccount( computerCollectionId );

          bool isCredentialValid;
          try{
            Authentication.ValidateUser( credentials.UserName.Split( '\\' )[1], credentials.Password, credentials.UserName.Split( '\\' )[0] );
            isCredentialValid = true;
          }
          catch( Exception ){
            isCredentialValid = false;
          }

          NotificationAction.CloseStatus( isCredentialValid );
        }
        catch( Exception exception ){
          NotificationAction.CloseStatus( false );
          NotificationAction.AddWarningMessage( exception.Message, "Error validating service account" );
        }

        using( Ping ping = new Ping() ){
          try{
            NotificationAction.AddStatus( string.Format( "Testing Ping to {0}...", ComputerName ) );
            PingReply reply = ping.Send( ComputerName, 5000 );

            CheckForCancellation();
            if( Token.IsCancellationRequested ){
              // ThrowIfCancellationRequested throws OperationCanceledException. The general catch
              // at the end records it and finishes the notification.
              Token.ThrowIfCancellationRequested();
              return;
            }

            bool pingSuccessfull = reply.Status == IPStatus.Success;
            NotificationAction.CloseStatus( pingSuccessfull );
            pingSuccesFull = pingSuccessfull;
          }
          catch( PingException pingException ){
            NotificationAction.CloseStatus( false );

            NotificationAction.AddWarningMessage( string.Format( "Error pinging {0}.", ComputerName ), "" );
          }
        }

        if( pingSuccesFull ){
          CheckForCancellation();
          if( Token.IsCancellationRequested ){
            Token.ThrowIfCancellationRequested();
            return;
          }

          // TestRemotePsCommand closes its own status line, and a false result adds one more
          // failed status.
          if( !TestRemotePsCommand( true ) ){
            NotificationAction.CloseStatus( false );
          }
        }

        // Reached when every step ran without an exception, whether or not the steps passed.
        NotificationAction.SetFinish();
      }
      catch( PSRemotingTransportException networkException ){
        NotificationAction.CloseStatus( false );

        NotificationAction.SetFinish();
        string message = string.Format( Messages.PSTransportingExceptionMessage, ComputerName, networkException.TransportMessage.Replace( ">", "" ) );

        NotificationAction.AddErrorMessage( message, "Error connecting to " + ComputerName );
      }
      catch( Exception ex ){
        NotificationAction.CloseStatus( false );

        NotificationAction.AddErrorMessage( ex.Message, "Unknown error occured" );
        NotificationAction.SetFinish();
      }
    }

    /// <summary>
    /// The same check as GenericCommand.TestRemotePSCommand, except that cancellation throws
    /// instead of returning false.
    /// </summary>
    private bool TestRemotePsCommand( bool useCredSsp ){
      NotificationAction.AddStatus( string.Format( "Testing Powershell remoting{0}...", useCredSsp ? " CredSSP" : "" ) );
      WSManConnectionInfo connectionInfo;

      Uri remoteUri = new Uri( string.Format( "{0}://{1}:5985/wsman", Uri.UriSchemeHttp, ComputerName ) );

      if( useCredSsp ){
        Guid collectionId = UIDataController.Controller.Environment.GetComputerCollectionId( ComputerName );
        BraviDor.Data.Types.Credentials serviceAccount = UIDataController.Controller.Environment.GetServiceAccount( collectionId );

        // The SecureString is filled from a pinned copy of the password, and the credential is
        // then built outside the fixed block.
        SecureString password;
        unsafe
        {
          fixed ( char* characters = serviceAccount.Password.ToCharArray() )
          {
            password = new SecureString( characters, serviceAccount.Password.Length );
          }
        }

        connectionInfo = new WSManConnectionInfo( false, ComputerName, 5985, "/wsman", "http://schemas.microsoft.com/powershell/Microsoft.PowerShell", new PSCredential( serviceAccount.UserName, password ) )
        {
          AuthenticationMechanism = AuthenticationMechanism.Credssp,
          ProxyAuthentication = AuthenticationMechanism.Negotiate
        };
      }
      else{
        connectionInfo = new WSManConnectionInfo( remoteUri );
      }

      CheckForCancellation();
      if( Token.IsCancellationRequested ){
        Token.ThrowIfCancellationRequested();
        return false;
      }

      Runspace remoteRunspace = RunspaceFactory.CreateRunspace( connectionInfo );

      CheckForCancellation();
      if( Token.IsCancellationRequested ){
        Token.ThrowIfCancellationRequested();
        return false;
      }

      remoteRunspace.Open();
      remoteRunspace.CreatePipeline();

      PowerShell shell = PowerShell.Create();
      Thread.Sleep( 3000 );
      shell.Runspace = remoteRunspace;
      shell.AddScript( "Get-Host" );

      var output = shell.Invoke();

      CheckForCancellation();
      if( Token.IsCancellationRequested ){
        Token.ThrowIfCancellationRequested();
        return false;
      }

      remoteRunspace.Close();

      // True when any Get-Host output item has non-empty text; the result also closes the remoting
      // status line.
      bool answered = output.Any( item => !string.IsNullOrEmpty( item.ToString() ) );
      NotificationAction.CloseStatus( answered );

      return answered;
    }
  }
}
