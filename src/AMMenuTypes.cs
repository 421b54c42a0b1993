namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Contains definitions for the different kinds of menus controlled in the user interface. 
    /// </summary>
    public enum AMMenuTypes
    {
        /// <summary>
        /// The kinds of menus controlled by the user interface.
        /// </summary>
        ConfigMenu,
        EnvironmentMenu
    }
}
