using System;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a "password" setting.
    /// </summary>
    public class AMPassword : ICloneable
    {
        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// A fixed mask when a password is set, nothing when none is: the password is never shown
        /// as text.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Password) ? string.Empty : "********";
        }

        public object Clone()
        {
            return new AMPassword
            {
                Password = Password
            };
        }
    }
}
