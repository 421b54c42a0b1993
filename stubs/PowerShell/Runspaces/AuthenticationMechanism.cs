// Stand-in for PowerShell (System.Management.Automation.Runspaces): how a remote session signs in.
namespace System.Management.Automation.Runspaces
{
    public enum AuthenticationMechanism
    {
        Default = 0,
        Negotiate = 2,
        Credssp = 4
    }
}
