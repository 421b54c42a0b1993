using System;

namespace BraviDor.UI.Controls.AMContextMenus
{

    /// <summary>
    /// Menu items for an RadMenuItem. 
    /// </summary>
    /// <remarks>
    /// Items refers to RadMenuItems that are directly on an RadContextMenu
    /// SubItems are MenuItems contained in Items.
    /// </remarks>
    [Flags]
    public enum AMMenuItemType
    {
        /// <summary>
        /// Flags values that can be combined. Items | SubItems gives 3 and covers both levels.
        /// </summary>
        Items = 1,
        SubItems = 2
    }
}
