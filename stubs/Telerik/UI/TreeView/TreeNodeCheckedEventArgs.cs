// Stand-in for Telerik UI for WinForms: the data of a change of a tree node's check state.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the node whose check state changed.
    /// </summary>
    public class TreeNodeCheckedEventArgs : RadTreeViewEventArgs
    {
        /// <summary>
        /// Creates the data for the given node.
        /// </summary>
        public TreeNodeCheckedEventArgs(RadTreeNode node)
            : base(node)
        {
        }
    }
}
