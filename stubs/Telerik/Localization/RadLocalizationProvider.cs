// Stand-in for Telerik UI for WinForms: the base of the providers of a control's user-interface strings.
namespace Telerik.WinControls.Localization
{
    /// <summary>
    /// Supplies the user-interface strings of one kind of control by id. <see cref="CurrentProvider"/> is the
    /// provider in use; assign a subclass to change the strings.
    /// </summary>
    public abstract class RadLocalizationProvider<T>
        where T : RadLocalizationProvider<T>, new()
    {
        private static T _currentProvider;

        /// <summary>The provider in use.</summary>
        public static T CurrentProvider
        {
            get => _currentProvider ?? (_currentProvider = new T());
            set => _currentProvider = value;
        }

        /// <summary>
        /// Returns the string with the given id.
        /// </summary>
        public abstract string GetLocalizedString(string id);
    }
}
