using System;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a "credentials" setting: a user name (DOMAIN\user) and its password.
    /// </summary>
    public class Credentials : ICloneable
    {
        public string UserName { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// The user name only: the password is never shown as text.
        /// </summary>
        public override string ToString()
        {
            return UserName;
        }

        public object Clone()
        {
            return new Credentials
            {
                UserName = UserName,
                Password = Password
            };
        }
    }
}
