// Stand-in for PowerShell (System.Management.Automation.Runspaces): a pipeline created in a
// runspace.
namespace System.Management.Automation.Runspaces
{
    public sealed class Pipeline
    {
        internal Pipeline()
        {
        }
    }
}
