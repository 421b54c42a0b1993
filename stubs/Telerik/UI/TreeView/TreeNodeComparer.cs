// Stand-in for Telerik UI for WinForms: the comparer that orders the sibling nodes of a sorted tree.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Orders sibling nodes when a tree is sorted: by default by their text (current culture, ignoring case).
    /// Override <see cref="Compare"/> for other orders.
    /// </summary>
    public class TreeNodeComparer : IComparer<RadTreeNode>
    {
        /// <summary>
        /// Creates a comparer for the given tree.
        /// </summary>
        public TreeNodeComparer(RadTreeViewElement treeViewElement)
        {
            TreeViewElement = treeViewElement;
        }

        /// <summary>The tree the comparer orders.</summary>
        public RadTreeViewElement TreeViewElement { get; }

        /// <summary>
        /// Compares two nodes: below zero when x comes first.
        /// </summary>
        public virtual int Compare(RadTreeNode x, RadTreeNode y)
        {
            return string.Compare(x?.Text, y?.Text, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
