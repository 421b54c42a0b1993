namespace BraviDor.Data
{
    /// <summary>
    /// Outcome of a background operation shown in the notifications list.
    /// </summary>
    public enum NotificationStatus
    {
        Success,
        Error,
        Warning,
        Processing
    }
}
