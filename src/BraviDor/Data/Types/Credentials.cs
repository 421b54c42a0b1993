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
