// Stand-in for PowerShell (System.Management.Automation): one item of a pipeline's output.
namespace System.Management.Automation
{
    /// <summary>
    /// Wraps an object that a command wrote to its output.
    /// </summary>
    public class PSObject
    {
        public PSObject(object obj)
        {
            BaseObject = obj;
        }

        public object BaseObject { get; }

        public override string ToString()
        {
            return BaseObject?.ToString() ?? string.Empty;
        }
    }
}
