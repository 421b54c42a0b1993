using System;

namespace BraviDor.Data.Exceptions
{
    /// <summary>
    /// Thrown when an export archive cannot be written.
    /// </summary>
    public class FailedExportException : Exception
    {
        public FailedExportException(string message)
            : base(message)
        {
        }

        public FailedExportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
