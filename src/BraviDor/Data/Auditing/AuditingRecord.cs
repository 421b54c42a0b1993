using System;

namespace BraviDor.Data.Auditing
{
    /// <summary>
    /// One auditing entry: when a change was made, by whom, and what it was.
    /// </summary>
    public class AuditingRecord
    {
        public DateTime Time { get; set; }

        public string Author { get; set; }

        public string Change { get; set; }
    }
}
