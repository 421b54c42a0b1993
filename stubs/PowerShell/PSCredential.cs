// Stand-in for PowerShell (System.Management.Automation): a user name with its password.
using System.Security;

namespace System.Management.Automation
{
    /// <summary>
    /// The credentials a remote session signs in with.
    /// </summary>
    public sealed class PSCredential
    {
        public PSCredential(string userName, SecureString password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }

        public SecureString Password { get; }
    }
}
