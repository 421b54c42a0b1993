// Stand-in for Telerik UI for WinForms: the data of a tree view event about a node.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the node a tree view event is about.
    /// </summary>
    public class RadTreeViewEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for an event about the given node (null for none).
        /// </summary>
        public RadTreeViewEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        /// <summary>The node.</summary>
        public RadTreeNode Node { get; }
    }
}
