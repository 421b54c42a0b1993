using System;
using BraviDor.Data.Plugins.ActiveDirectory;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a directory-object setting: the path of the chosen object and the kinds of object
    /// the picker may offer.
    /// </summary>
    public class ActiveDirectoryObject : ICloneable
    {
        public string Path { get; set; } = string.Empty;

        public ObjectTypes Types { get; set; }

        /// <summary>
        /// The name shown for the object: the first relative name of an LDAP path
        /// ("LDAP://CN=PC01,OU=Servers,DC=corp,DC=local" gives "PC01"), DOMAIN\name for a WinNT
        /// path ("WinNT://CORP/PC01" gives "CORP\PC01"), otherwise the path itself.
        /// </summary>
        public string GetName()
        {
            if (string.IsNullOrEmpty(Path))
            {
                return string.Empty;
            }

            var name = Path;
            var scheme = name.IndexOf("://", StringComparison.Ordinal);
            var isWinNt = false;
            if (scheme >= 0)
            {
                isWinNt = name.StartsWith("WinNT", StringComparison.OrdinalIgnoreCase);
                name = name.Substring(scheme + 3);
            }

            if (isWinNt)
            {
                return name.Trim('/').Replace('/', '\\');
            }

            // An LDAP path may name its server first: "LDAP://server/CN=...".
            var slash = name.IndexOf('/');
            if (slash >= 0 && name.IndexOf('=') > slash)
            {
                name = name.Substring(slash + 1);
            }

            var equals = name.IndexOf('=');
            if (equals < 0)
            {
                return name;
            }

            // The first component ends at the first comma that is not escaped with a backslash.
            var end = equals + 1;
            while (end < name.Length && name[end] != ',')
            {
                end += name[end] == '\\' ? 2 : 1;
            }

            return name.Substring(equals + 1, Math.Min(end, name.Length) - equals - 1).Replace("\\,", ",");
        }

        /// <summary>
        /// The name shown for the object (<see cref="GetName"/>).
        /// </summary>
        public override string ToString()
        {
            return GetName();
        }

        public object Clone()
        {
            return new ActiveDirectoryObject
            {
                Path = Path,
                Types = Types
            };
        }
    }
}
