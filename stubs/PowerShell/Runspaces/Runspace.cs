// Stand-in for PowerShell (System.Management.Automation.Runspaces): a session on a remote
// computer. Opening it looks the computer up in DNS: a name that does not resolve fails with
// PSRemotingTransportException, as WSMan does; nothing is sent to the computer.
using System.Management.Automation.Host;
using System.Management.Automation.Remoting;
using System.Net;
using System.Net.Sockets;

namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// A remote session: opened, used by <see cref="PowerShell"/> instances and closed.
    /// </summary>
    public sealed class Runspace : IDisposable
    {
        internal Runspace(PSHost host, WSManConnectionInfo connectionInfo)
        {
            Host = host;
            ConnectionInfo = connectionInfo;
            RunspaceStateInfo = new RunspaceStateInfo(RunspaceState.BeforeOpen);
        }

        public WSManConnectionInfo ConnectionInfo { get; }

        public RunspaceStateInfo RunspaceStateInfo { get; private set; }

        internal PSHost Host { get; }

        /// <summary>
        /// Connects to the computer of <see cref="ConnectionInfo"/>.
        /// </summary>
        /// <exception cref="PSRemotingTransportException">The computer name does not resolve.</exception>
        public void Open()
        {
            var computerName = ConnectionInfo.ComputerName;
            try
            {
                Dns.GetHostEntry(computerName);
            }
            catch (SocketException exception)
            {
                var transportMessage = $"The WinRM client cannot process the request because the server name {computerName} cannot be resolved.";
                var failure = new PSRemotingTransportException($"Connecting to remote server {computerName} failed with the following error message : {transportMessage}", exception)
                {
                    TransportMessage = transportMessage
                };
                RunspaceStateInfo = new RunspaceStateInfo(RunspaceState.Broken);
                throw failure;
            }
            RunspaceStateInfo = new RunspaceStateInfo(RunspaceState.Opened);
        }

        public void Close()
        {
            RunspaceStateInfo = new RunspaceStateInfo(RunspaceState.Closed);
        }

        /// <summary>
        /// Closes the session.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        public Pipeline CreatePipeline()
        {
            return new Pipeline();
        }
    }
}
