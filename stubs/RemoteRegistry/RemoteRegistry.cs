// Stand-in for the registry of a managed computer (RegistryKey.OpenRemoteBaseKey, which Mono does
// not implement; the computers are hosts these machines lack). A computer whose name resolves has
// this machine's own registry, which Mono keeps in files (LocalMachine below
// /etc/mono/registry/LocalMachine, or below $MONO_REGISTRY_PATH/LocalMachine when that is set); a
// name that does not resolve fails as the remote call does on Windows.
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Microsoft.Win32
{
    /// <summary>
    /// Opens the registry of a managed computer.
    /// </summary>
    public static class RemoteRegistry
    {
        /// <summary>
        /// The base key <paramref name="hKey"/> of the computer <paramref name="machineName"/>: this
        /// machine's own.
        /// </summary>
        /// <exception cref="IOException">The name does not resolve.</exception>
        public static RegistryKey OpenRemoteBaseKey(RegistryHive hKey, string machineName)
        {
            try
            {
                Dns.GetHostAddresses(machineName);
            }
            catch (SocketException)
            {
                throw new IOException("The network path was not found.");
            }
            return RegistryKey.OpenBaseKey(hKey, RegistryView.Default);
        }
    }
}
