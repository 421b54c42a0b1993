// Stand-in for PowerShell (System.Management.Automation.Host): the program that hosts a PowerShell
// session and shows what it writes.
using System.Globalization;

namespace System.Management.Automation.Host
{
    /// <summary>
    /// A host of PowerShell sessions: its identity and its user interface.
    /// </summary>
    public abstract class PSHost
    {
        public abstract string Name { get; }

        public abstract Version Version { get; }

        public abstract Guid InstanceId { get; }

        /// <summary>
        /// Where the session's host output goes; null for a host without a user interface.
        /// </summary>
        public abstract PSHostUserInterface UI { get; }

        public abstract CultureInfo CurrentCulture { get; }

        public abstract CultureInfo CurrentUICulture { get; }
    }
}
