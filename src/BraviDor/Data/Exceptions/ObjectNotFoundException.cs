using System;

namespace BraviDor.Data.Exceptions
{
    /// <summary>
    /// Thrown when an object that is asked for does not exist.
    /// </summary>
    public class ObjectNotFoundException : Exception
    {
        public ObjectNotFoundException(string message)
            : base(message)
        {
        }
    }
}
