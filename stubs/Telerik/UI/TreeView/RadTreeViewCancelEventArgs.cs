// Stand-in for Telerik UI for WinForms: the data of a tree view event that can be cancelled.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the node a tree view is about to act on; set Cancel to stop it.
    /// </summary>
    public class RadTreeViewCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Creates the data for the given node (null for none).
        /// </summary>
        public RadTreeViewCancelEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        /// <summary>The node.</summary>
        public RadTreeNode Node { get; }
    }
}
