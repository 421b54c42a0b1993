using System;

namespace BraviDor.Data.Preferences
{
    /// <summary>
    /// How edit locks behave.
    /// </summary>
    internal static class LockPreferences
    {
        /// <summary>
        /// How long a lock holds once taken (the status bar counts it down in minutes).
        /// </summary>
        public static readonly TimeSpan Timeout = TimeSpan.FromMinutes(15);
    }
}
