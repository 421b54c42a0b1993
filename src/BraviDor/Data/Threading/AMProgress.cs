using System;

namespace BraviDor.Data.Threading
{
    /// <summary>
    /// Progress of an operation made of <see cref="TotalCount"/> steps, of which
    /// <see cref="CurrentCount"/> are done. Reports reach the handler on the thread that created the
    /// object (the UI thread when created there).
    /// </summary>
    public class AMProgress : Progress<ProgressInfo>
    {
        public AMProgress(Action<ProgressInfo> handler)
            : base(handler)
        {
        }

        /// <summary>
        /// Steps done so far.
        /// </summary>
        public int CurrentCount { get; set; }

        /// <summary>
        /// Steps in the whole operation; 0 while unknown.
        /// </summary>
        public int TotalCount { get; set; }

        /// <summary>
        /// Reports the text with the percentage of steps done.
        /// </summary>
        public void Report(string text, bool completed)
        {
            var percentage = TotalCount > 0 ? (int)Math.Min(100L, Math.Max(0L, CurrentCount * 100L / TotalCount)) : 0;
            OnReport(new ProgressInfo
            {
                Text = text,
                Completed = completed,
                Progress = percentage
            });
        }
    }
}
