// Stand-in for PowerShell (System.Management.Automation.Runspaces): creates remote runspaces.
using System.Management.Automation.Host;

namespace System.Management.Automation.Runspaces
{
    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(WSManConnectionInfo connectionInfo)
        {
            return new Runspace(null, connectionInfo);
        }

        /// <summary>
        /// The host receives what sessions in the runspace write to it.
        /// </summary>
        public static Runspace CreateRunspace(PSHost host, WSManConnectionInfo connectionInfo)
        {
            return new Runspace(host, connectionInfo);
        }
    }
}
