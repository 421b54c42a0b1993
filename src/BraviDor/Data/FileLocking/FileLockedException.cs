using System;

namespace BraviDor.Data.FileLocking
{
    /// <summary>
    /// Thrown when an object cannot be changed because someone else holds its lock.
    /// </summary>
    public class FileLockedException : Exception
    {
        public FileLockedException(string message)
            : base(message)
        {
        }
    }
}
