// Stand-in for Telerik UI for WinForms: the data of a tree view context menu about to open.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the node right-clicked and the menu about to open for it; handlers may fill the menu or set
    /// Cancel to keep it closed.
    /// </summary>
    public class TreeViewContextMenuOpeningEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Creates the data for the given node and menu.
        /// </summary>
        public TreeViewContextMenuOpeningEventArgs(RadTreeNode node, RadDropDownMenu menu)
        {
            Node = node;
            Menu = menu;
        }

        /// <summary>The node the menu opens for.</summary>
        public RadTreeNode Node { get; }

        /// <summary>The menu; its items may be replaced.</summary>
        public RadDropDownMenu Menu { get; set; }
    }
}
