using System;

namespace BraviDor.Data.FileLocking
{
    /// <summary>
    /// Content of a lock file: who took the lock, on which machine, when, and when it expires
    /// (times in UTC).
    /// </summary>
    public class FileLock
    {
        public string User { get; set; }

        public string Machine { get; set; }

        public DateTime AcquiredUtc { get; set; }

        public DateTime ExpiresUtc { get; set; }
    }
}
