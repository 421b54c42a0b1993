using System;

namespace BraviDor.Data.Exceptions
{
    /// <summary>
    /// Thrown when an object is added or copied under a name or id that is already in use.
    /// </summary>
    public class ObjectAlreadyExistsException : Exception
    {
        public ObjectAlreadyExistsException(string message)
            : base(message)
        {
        }
    }
}
