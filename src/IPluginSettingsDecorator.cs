namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Provides a common interface for showing/changing what settings are shown for a setting.
    /// </summary>
    public interface IPluginSettingsDecorator
    {
        /// <summary>
        /// Sets what settings will be shown in a Controlled panel decorator.
        /// </summary>
        SettingShowMode SettingShowMode { set; }
    }
}
