// Stand-in for PowerShell (System.Management.Automation.Runspaces): the state of a runspace and,
// when it broke, why.
namespace System.Management.Automation.Runspaces
{
    public sealed class RunspaceStateInfo
    {
        public RunspaceStateInfo(RunspaceState state, Exception reason = null)
        {
            State = state;
            Reason = reason;
        }

        public RunspaceState State { get; }

        public Exception Reason { get; }
    }
}
