namespace BraviDor.Data.Threading
{
    /// <summary>
    /// A progress report of a long operation: percentage done, a text, and whether it has ended.
    /// </summary>
    public class ProgressInfo
    {
        public int Progress { get; set; }

        public string Text { get; set; }

        public bool Completed { get; set; }
    }
}
