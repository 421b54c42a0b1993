using System.DirectoryServices;

namespace BraviDor.Utilities.Windows
{
    /// <summary>
    /// Checks domain credentials against the directory.
    /// </summary>
    public static class Authentication
    {
        /// <summary>
        /// Binds to the domain's directory over LDAP with the credentials. Returns when the
        /// directory accepts them; throws when it refuses them or cannot be reached.
        /// </summary>
        public static void ValidateUser(string userName, string password, string domain)
        {
            using (var entry = new DirectoryEntry("LDAP://" + domain, domain + "\\" + userName, password, AuthenticationTypes.Secure))
            {
                entry.RefreshCache();
            }
        }
    }
}
