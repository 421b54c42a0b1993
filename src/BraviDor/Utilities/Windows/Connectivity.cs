using System;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Remoting;
using System.Management.Automation.Runspaces;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security;
using BraviDor.Data.Types;
using BraviDor.PowerShellHost;
using Microsoft.Win32;

namespace BraviDor.Utilities.Windows
{
    /// <summary>
    /// Checks whether managed computers can be reached and opens PowerShell sessions on them over
    /// WSMan (HTTP on port 5985) with CredSSP, signed in with a service account.
    /// </summary>
    public static class Connectivity
    {
        private const int PingTimeoutMilliseconds = 5000;
        private const int WsManPort = 5985;
        private const string WsManApplicationName = "/wsman";
        private const string PowerShellShellUri = "http://schemas.microsoft.com/powershell/Microsoft.PowerShell";
        private const string WsManClientKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WSMAN\Client";
        private const string CredSspClientValue = "auth_credssp";

        /// <summary>
        /// True when the computer answers an ICMP echo within five seconds; a name that does not
        /// resolve gives false.
        /// </summary>
        public static bool Ping(string computerName)
        {
            using (var ping = new Ping())
            {
                try
                {
                    return ping.Send(computerName, PingTimeoutMilliseconds).Status == IPStatus.Success;
                }
                catch (PingException)
                {
                    return false;
                }
                catch (SocketException)
                {
                    // Mono reports a name that does not resolve this way rather than as a
                    // PingException.
                    return false;
                }
            }
        }

        /// <summary>
        /// True when the WSMan client of this computer has CredSSP authentication turned on (the
        /// client setting that Enable-WSManCredSSP -Role Client writes).
        /// </summary>
        public static bool TestCredSsp()
        {
            using (var client = Registry.LocalMachine.OpenSubKey(WsManClientKey))
            {
                return client?.GetValue(CredSspClientValue) is int enabled && enabled == 1;
            }
        }

        /// <summary>
        /// True when a CredSSP session signed in with the credentials opens on the computer and
        /// answers Get-Host; false when the computer cannot be reached over WSMan.
        /// </summary>
        public static bool TestCredSsp(string computerName, Credentials credentials)
        {
            try
            {
                var runspace = CreateRunspace(null, computerName, credentials);
                try
                {
                    var powerShell = PowerShell.Create();
                    powerShell.Runspace = runspace;
                    powerShell.AddScript("Get-Host");
                    return powerShell.Invoke().Any(item => !string.IsNullOrEmpty(item.ToString()));
                }
                finally
                {
                    runspace.Close();
                }
            }
            catch (PSRemotingTransportException)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the domain accepts the credentials (user name as DOMAIN\user).
        /// </summary>
        public static bool TestCredentials(Credentials credentials)
        {
            var nameParts = credentials?.UserName?.Split('\\');
            if (nameParts == null || nameParts.Length != 2)
            {
                return false;
            }
            try
            {
                Authentication.ValidateUser(nameParts[1], credentials.Password, nameParts[0]);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a CredSSP session on the computer, signed in with the credentials; what the
        /// session writes to its host goes to the host given (none when it is null).
        /// </summary>
        /// <exception cref="PSRemotingTransportException">The computer cannot be reached over WSMan.</exception>
        public static Runspace CreateRunspace(AMPSHost host, string computerName, Credentials credentials)
        {
            var connectionInfo = new WSManConnectionInfo(false, computerName, WsManPort, WsManApplicationName, PowerShellShellUri, ToPSCredential(credentials))
            {
                AuthenticationMechanism = AuthenticationMechanism.Credssp,
                ProxyAuthentication = AuthenticationMechanism.Negotiate
            };
            var runspace = host != null
                ? RunspaceFactory.CreateRunspace(host, connectionInfo)
                : RunspaceFactory.CreateRunspace(connectionInfo);
            runspace.Open();
            return runspace;
        }

        private static PSCredential ToPSCredential(Credentials credentials)
        {
            if (credentials == null)
            {
                return null;
            }
            var password = new SecureString();
            foreach (var character in credentials.Password ?? string.Empty)
            {
                password.AppendChar(character);
            }
            password.MakeReadOnly();
            return new PSCredential(credentials.UserName, password);
        }
    }
}
