using System;
using System.Collections.Generic;

namespace BraviDor.Data
{
    /// <summary>
    /// What the agent of a managed computer last reported: its status (time, text), its errors
    /// (time, text; newest first) and how many error reports there are.
    /// </summary>
    public class DashboardComputer
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The latest status: the time it was written and its text ("Ready", ...). The text is null
        /// when the computer has reported nothing.
        /// </summary>
        public KeyValuePair<string, string> Status { get; set; }

        public List<KeyValuePair<string, string>> Errors { get; set; } = new List<KeyValuePair<string, string>>();

        public int ErrorsCount { get; set; }
    }
}
