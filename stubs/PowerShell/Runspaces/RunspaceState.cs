// Stand-in for PowerShell (System.Management.Automation.Runspaces): the states a runspace goes
// through.
namespace System.Management.Automation.Runspaces
{
    public enum RunspaceState
    {
        BeforeOpen,
        Opened,
        Closed,
        Broken
    }
}
