// Stand-in for PowerShell (System.Management.Automation): the streams a pipeline writes besides
// its output.
namespace System.Management.Automation
{
    /// <summary>
    /// The streams of a <see cref="PowerShell"/> instance.
    /// </summary>
    public sealed class PSDataStreams
    {
        public PSDataCollection<ErrorRecord> Error { get; } = new PSDataCollection<ErrorRecord>();
    }
}
