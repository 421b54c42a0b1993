using System;

namespace BraviDor.Data.BusinessObjects.Exceptions
{
    /// <summary>
    /// Thrown when an update cannot be sent to the synchronization service.
    /// </summary>
    public class CommunicationException : Exception
    {
    }
}
