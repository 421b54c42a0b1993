// Stand-in for PowerShell (System.Management.Automation): the host a remote session has when the
// caller gives none. It has no user interface.
using System.Globalization;
using System.Management.Automation.Host;

namespace System.Management.Automation
{
    internal sealed class DefaultHost : PSHost
    {
        private readonly Guid _instanceId = Guid.NewGuid();

        public override string Name => "Default Host";

        public override Version Version => new Version(1, 0);

        public override Guid InstanceId => _instanceId;

        public override PSHostUserInterface UI => null;

        public override CultureInfo CurrentCulture => CultureInfo.CurrentCulture;

        public override CultureInfo CurrentUICulture => CultureInfo.CurrentUICulture;

        public override string ToString()
        {
            return Name;
        }
    }
}
