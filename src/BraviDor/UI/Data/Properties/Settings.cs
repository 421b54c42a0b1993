using System.Configuration;

namespace BraviDor.UI.Data.Properties
{
    /// <summary>
    /// Console preferences kept per user between runs.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => DefaultInstance;

        /// <summary>
        /// Whether the dashboard refreshes itself on a timer.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool AutoDashboardRefresh
        {
            get { return (bool)this[nameof(AutoDashboardRefresh)]; }
            set { this[nameof(AutoDashboardRefresh)] = value; }
        }

        /// <summary>
        /// Saves while holding this instance's lock, so that a save running on another thread
        /// (the console saves on a pool thread as its window closes) can be waited for.
        /// </summary>
        public override void Save()
        {
            lock (this)
            {
                base.Save();
            }
        }
    }
}
