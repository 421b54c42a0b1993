// Stand-in for PowerShell (System.Management.Automation.Runspaces): the state of a runspace.
namespace System.Management.Automation.Runspaces
{
    public sealed class RunspaceStateInfo
    {
        public RunspaceStateInfo(RunspaceState state)
        {
            State = state;
        }

        public RunspaceState State { get; }
    }
}
