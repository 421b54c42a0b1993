// Stand-in for PowerShell (System.Management.Automation): a progress report a command writes to
// its host.
namespace System.Management.Automation
{
    /// <summary>
    /// The activity under way and how far it has come (-1 when unknown).
    /// </summary>
    public class ProgressRecord
    {
        public ProgressRecord(int activityId, string activity, string statusDescription)
        {
            Activity = activity;
        }

        public string Activity { get; set; }

        public int PercentComplete { get; set; } = -1;
    }
}
