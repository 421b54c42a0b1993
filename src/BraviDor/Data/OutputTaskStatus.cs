namespace BraviDor.Data
{
    /// <summary>
    /// State of one line of an operation's output.
    /// </summary>
    public enum OutputTaskStatus
    {
        Running,
        Success,
        Failed,
        Warning,
        Info
    }
}
