// Stand-in for PowerShell (System.Management.Automation.Runspaces): where and how a remote session
// over WSMan connects.
namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// The computer and credentials of a WSMan connection.
    /// </summary>
    public sealed class WSManConnectionInfo
    {
        public WSManConnectionInfo(Uri uri)
        {
            ComputerName = uri.Host;
        }

        public WSManConnectionInfo(bool useSsl, string computerName, int port, string appName, string shellUri, PSCredential credential)
        {
            ComputerName = computerName;
            Credential = credential;
        }

        public string ComputerName { get; }

        public PSCredential Credential { get; }

        public AuthenticationMechanism AuthenticationMechanism { get; set; }

        public AuthenticationMechanism ProxyAuthentication { get; set; }
    }
}
