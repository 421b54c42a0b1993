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
    }
}
