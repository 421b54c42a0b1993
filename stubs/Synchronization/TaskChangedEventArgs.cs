// Stand-in for the synchronization service library: the progress report of a long task, raised
// by the blueprint zipper while it writes an archive.
namespace AM.Services.Synchronization
{
    /// <summary>
    /// The stage a task has reached and, when it is working on one item, what it does to which
    /// item (shown as "DetailedAction: ActionItem").
    /// </summary>
    public class TaskChangedEventArgs : EventArgs
    {
        public string TaskStage { get; set; }

        public string DetailedAction { get; set; }

        public object ActionItem { get; set; }
    }
}
