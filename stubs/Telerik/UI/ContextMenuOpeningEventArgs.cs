// Stand-in for Telerik UI for WinForms: the data of a context menu that is about to open.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Holds the menu a control is about to show; a handler may change its items, replace it, or cancel.
    /// </summary>
    public class ContextMenuOpeningEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Creates the data for the given menu.
        /// </summary>
        public ContextMenuOpeningEventArgs(RadDropDownMenu contextMenu)
        {
            ContextMenu = contextMenu;
        }

        /// <summary>The menu that will be shown.</summary>
        public RadDropDownMenu ContextMenu { get; set; }
    }
}
