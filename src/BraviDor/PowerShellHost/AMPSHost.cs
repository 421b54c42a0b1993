using System;
using System.Globalization;
using System.Management.Automation.Host;
using System.Threading;

namespace BraviDor.PowerShellHost
{
    /// <summary>
    /// The console's PowerShell host. A remote runspace created with it sends what its sessions
    /// write to the host to <see cref="UI"/>. The cultures are those of the thread that created
    /// the host.
    /// </summary>
    public class AMPSHost : PSHost
    {
        private readonly AMPSHostUI _ui;
        private readonly string _name;
        private readonly Guid _instanceId = Guid.NewGuid();
        private readonly CultureInfo _currentCulture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo _currentUICulture = Thread.CurrentThread.CurrentUICulture;

        public AMPSHost(AMPSHostUI ui, string name)
        {
            _ui = ui;
            _name = name;
        }

        public override string Name => _name;

        public override Version Version => typeof(AMPSHost).Assembly.GetName().Version;

        public override Guid InstanceId => _instanceId;

        public override PSHostUserInterface UI => _ui;

        public override CultureInfo CurrentCulture => _currentCulture;

        public override CultureInfo CurrentUICulture => _currentUICulture;
    }
}
