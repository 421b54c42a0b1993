using System;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a "password" setting.
    /// </summary>
    public class AMPassword : ICloneable
    {
        public string Password { get; set; } = string.Empty;

        public object Clone()
        {
            return new AMPassword
            {
                Password = Password
            };
        }
    }
}
