namespace BraviDor.Data
{
    /// <summary>
    /// One line of an operation's output: the step's text and its state. A grid bound to a list of
    /// these shows exactly these two columns.
    /// </summary>
    public class OutputLineItem
    {
        public OutputLineItem()
        {
        }

        /// <summary>
        /// A step that is running.
        /// </summary>
        public OutputLineItem(string task)
        {
            Task = task;
            Status = OutputTaskStatus.Running;
        }

        /// <summary>
        /// A line that only informs (<paramref name="isInfo"/> true) or warns (false).
        /// </summary>
        public OutputLineItem(string task, bool isInfo)
        {
            Task = task;
            Status = isInfo ? OutputTaskStatus.Info : OutputTaskStatus.Warning;
        }

        public string Task { get; set; }

        public OutputTaskStatus Status { get; set; }
    }
}
