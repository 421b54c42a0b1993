// Stand-in for PowerShell (System.Management.Automation.Remoting): the error raised when a remote
// session cannot reach its computer.
namespace System.Management.Automation.Remoting
{
    /// <summary>
    /// A remote connection failed. <see cref="TransportMessage"/> holds the transport's own text.
    /// </summary>
    public class PSRemotingTransportException : Exception
    {
        public PSRemotingTransportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public string TransportMessage { get; set; }
    }
}
