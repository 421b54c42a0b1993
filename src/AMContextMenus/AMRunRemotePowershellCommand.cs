/*
 * Runs one PowerShell script on a remote computer over WinRM and reports each step in an
 * AMProgressDialog. A BackgroundWorker, started through the current synchronization context, runs
 * WorkerDoWork. That method builds the connection info (plain, or CredSSP with the computer's
 * service account), creates and opens a runspace hosted by AMPSHost, invokes the script, lists any
 * error records and closes the runspace. Between steps, CheckForCancellation turns a Cancel result
 * on the dialog into a worker cancellation, and on completion the worker's handlers are detached
 * and it is disposed.
 */
using System;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;
using System.ComponentModel;
using System.Management.Automation;
using System.Management.Automation.Remoting;
using BraviDor.PowerShellHost;
using BraviDor.UI.Controls.PSHostUI;
using System.Management.Automation.Runspaces;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using BraviDor.Data.Types;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMControllers.Synchronization;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMContextMenus{
  internal class AMRunRemotePowershellCommand{
    private AMProgressDialog _dialog;
    private BackgroundWorker worker;
    private string _commandNameToDisplay;

    /// <summary>
    /// Falls back to Command when no display name is set or it is empty, so the title then shows
    /// the script itself.
    /// </summary>
    public string CommandNameToDisplay{
      get
      {
        if(!string.IsNullOrEmpty(_commandNameToDisplay))
        {
          return _commandNameToDisplay;
        }
        return Command;
      }
      set
      {
        _commandNameToDisplay = value;
      }
    }
    public string Command { get; set; }

    public string ComputerName { get; set; }

    /// <summary>
    /// When true, the connection authenticates with CredSSP using the service account stored for
    /// the computer's collection, instead of default credentials.
    /// </summary>
    public bool UseCredSSP { get; set; }
    
    /// <summary>
    /// Passed to the dialog's Finish on the success path and in both catch blocks; the cancellation
    /// returns do not call Finish.
    /// </summary>
    public bool OnlyClientOfProgressDialog { get; set; }
    
    /// <summary>
    /// Set true only after the script ran and the runspace closed. Exceptions set it false, and a
    /// cancelled run leaves it unchanged.
    /// </summary>
    public bool WorkComplete { get; set; }
    
    /// <summary>
    /// Creates and shows its own progress dialog, then starts the worker once the caller's message
    /// loop runs again, so properties set right after construction are in place.
    /// </summary>
    public AMRunRemotePowershellCommand( string computerName, string command ){
      Command = command;
      ComputerName = computerName;

      InstantiateProgressDialog();
      InstantiateBackgroundWorker();
    }

    /// <summary>
    /// Reuses a dialog owned by the caller. _dialog is assigned before the worker starts, and the
    /// command and computer can be set after construction, as above.
    /// </summary>
    public AMRunRemotePowershellCommand( AMProgressDialog dialog ){

      _dialog = dialog;

      InstantiateBackgroundWorker();
    }

    private void InstantiateProgressDialog(){
      _dialog = new AMProgressDialog();
      _dialog.Show();
    }

    private void InstantiateBackgroundWorker(){
      worker = new BackgroundWorker{ WorkerSupportsCancellation = true, WorkerReportsProgress = true };
      worker.DoWork += WorkerDoWork;
      worker.RunWorkerCompleted += WorkerRunWorkerCompleted;

      ( SynchronizationContext.Current ?? new SynchronizationContext() ).Post( state => worker.RunWorkerAsync(), null );
    }

    private void WorkerDoWork( object sender, DoWorkEventArgs e ){
      Runspace runspace = null;
      PowerShell ps = null;
      try{
        _dialog.SetDialogTitle( string.Format( "{0} - {1}", ComputerName, CommandNameToDisplay ) );
        _dialog.AddStatus( string.Format("Creating WSMAN connection{0}", UseCredSSP ? " with CredSSP" : "" ) );
        _dialog.UpdateDisplay();
        
        WSManConnectionInfo connectionInf;
 
        // Port 5985 is the WinRM HTTP listener. Only the non-CredSSP branch uses this URI.
        Uri connectionUri = new Uri( string.Format( "{0}://{1}:5985/wsman", Uri.UriSchemeHttp, ComputerName ) );

        if( UseCredSSP ){
          Guid computerCollectionId = UIDataController.Controller.Environment.GetComputerCollectionId( ComputerName );
          BraviDor.Data.Types.Credentials credentials = UIDataController.Controller.Environment.GetServiceAccount( computerCollectionId );

          unsafe
          {
            // The password is copied into a pinned char array so that SecureString can be built
            // from a pointer and a length.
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
        _dialog.CloseStatus( true );

        // CheckForCancellation only sets CancellationPending. This check then ends the work with
        // e.Cancel, and the finally block still disposes whatever was created.
        CheckForCancellation();
        if( worker.CancellationPending ){
          e.Cancel = true;
          return;
        }

        _dialog.AddStatus( string.Format("Creating remote powershell{0} runspace", UseCredSSP ? " with CredSSP" : "" ) );
        // The runspace gets an AMPSHost whose UI object wraps this same dialog, rather than a
        // default host.
        runspace = RunspaceFactory.CreateRunspace( new AMPSHost( new AMPSHostUI( _dialog ), "CustomPSHost" ), connectionInf );
        _dialog.CloseStatus( true );

        CheckForCancellation();
        if( worker.CancellationPending ){
          e.Cancel = true;
          return;
        }
        
        _dialog.AddStatus( string.Format("Opening remote powershell{0} runspace", UseCredSSP ? " with CredSSP" : "" ) );
        runspace.Open();

        runspace.CreatePipeline();
        ps = PowerShell.Create();
        Thread.Sleep( 3000 );
        
        ps.Runspace = runspace;
        _dialog.CloseStatus( true );
        
        _dialog.AddStatus( "Invoking command: " + Command );
        ps.AddScript( Command );
        // Invoke blocks this worker thread until the script finishes. Its output is discarded, and
        // only the error stream is inspected.
        ps.Invoke();
        
        CheckForCancellation();
        if( worker.CancellationPending ){
          e.Cancel = true;
          return;
        }
        
        // When errors exist, the invoke step is marked failed and each error record is added as
        // its own failed status line.
        if( ps.Streams.Error.Count > 0 ){
          _dialog.CloseStatus( false );

          foreach( ErrorRecord recordError in ps.Streams.Error ){
            _dialog.AddStatus( recordError.ToString() );
            _dialog.CloseStatus( false );
          }
        }
        

        _dialog.AddStatus( string.Format( "Closing{0} runspace", UseCredSSP ? " CredSSP" : "" ) );
        runspace.Close();
        _dialog.CloseStatus( true );
        
        _dialog.Finish( OnlyClientOfProgressDialog );

        WorkComplete = true;
      }
      catch( PSRemotingTransportException networkExcpetion ){
        _dialog.CloseStatus( false );
        _dialog.Finish( OnlyClientOfProgressDialog );
        // The transport message is shown with its '>' characters removed, after the dialog has
        // been finished.
        RadMessageBox.Show( string.Format( Messages.PSTransportingExceptionMessage, ComputerName, networkExcpetion.TransportMessage.Replace( ">", "" ) ), "Error connecting to " + ComputerName, MessageBoxButtons.OK, RadMessageIcon.Error );
        WorkComplete = false;
      }
      catch( Exception ex ){
        _dialog.CloseStatus( false );

        RadMessageBox.Show( ex.Message, "Unknown error occured", MessageBoxButtons.OK, RadMessageIcon.Exclamation );
        _dialog.Finish( OnlyClientOfProgressDialog );
        
        WorkComplete = false;
      }
      finally{
        if( ps != null ){
          ps.Dispose();
        }
        if( runspace != null ){
          runspace.Dispose();
        }
      }
    }

    /// <summary>
    /// Turns a Cancel result on the dialog into a cancel request for the worker. Callers must check
    /// worker.CancellationPending afterwards.
    /// </summary>
    private void CheckForCancellation(){
      if( _dialog.DialogResult == System.Windows.Forms.DialogResult.Cancel ){
        worker.CancelAsync();
      }
    }

    /// <summary>
    /// Detaches both handlers and disposes the worker, so each instance runs its work once.
    /// </summary>
    private void WorkerRunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e ){
      worker.DoWork -= WorkerDoWork;
      worker.RunWorkerCompleted -= WorkerRunWorkerCompleted;
      
      worker.Dispose();
      worker = null;
    }
  }
}
