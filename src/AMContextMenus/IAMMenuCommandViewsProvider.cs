using System.Collections.Generic;

namespace BraviDor.UI.Controls.AMContextMenus
{
    /// <summary>
    /// Provides the commands that can be used to build menus.
    /// </summary>
    public interface IAMMenuCommandViewsProvider
    {
        /// <summary>
        /// Returns a menu command for each command available.
        /// </summary>
        /// <returns>
        /// List of menu commands.
        /// </returns>
        IList<AMMenuCommandView> CommandViews();
    }
}
