using System;

namespace BraviDor.Data.BusinessObjects.Exceptions
{
    /// <summary>
    /// Thrown when an update cannot be sent to the synchronization service.
    /// </summary>
    public class CommunicationException : Exception
    {
        public CommunicationException()
        {
        }

        public CommunicationException(string message)
            : base(message)
        {
        }

        public CommunicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
