// Stand-in for PowerShell (System.Management.Automation): an error a command wrote to the error
// stream.
namespace System.Management.Automation
{
    /// <summary>
    /// An error with its exception and its fully qualified id.
    /// </summary>
    public class ErrorRecord
    {
        public ErrorRecord(Exception exception, string errorId)
        {
            Exception = exception;
            FullyQualifiedErrorId = errorId;
        }

        public Exception Exception { get; }

        public string FullyQualifiedErrorId { get; }

        public override string ToString()
        {
            return Exception?.Message ?? FullyQualifiedErrorId;
        }
    }
}
