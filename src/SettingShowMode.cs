namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Identifies which settings are shown.
    /// </summary>
    public enum SettingShowMode
    {
        /// <summary>
        /// Values start at 1, so the default value 0 is not a defined mode.
        /// </summary>
        All = 1,
        Configured = 2
    }
}
