// Stand-in for PowerShell (System.Management.Automation.Runspaces): raised when a runspace changes
// state.
namespace System.Management.Automation.Runspaces
{
    public sealed class RunspaceStateEventArgs : EventArgs
    {
        public RunspaceStateEventArgs(RunspaceStateInfo runspaceStateInfo)
        {
            RunspaceStateInfo = runspaceStateInfo;
        }

        public RunspaceStateInfo RunspaceStateInfo { get; }
    }
}
