// Stand-in for Telerik UI for WinForms: the service that drags tree nodes to other places in the tree.

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Runs a node drag in a tree: the tree starts it when a node is dragged (with AllowDragDrop on), asks it
    /// about every node the mouse passes and drops on release. The dragged instance and hit targets are
    /// <see cref="TreeNodeElement"/>s, or the <see cref="RadTreeViewElement"/> over empty space. Unless a
    /// handler or override sets Handled, a drop moves the dragged node under the target node (or to the end of
    /// the top level).
    /// </summary>
    public class TreeViewDragDropService : RadDragDropService
    {
        private readonly RadTreeViewElement _owner;

        /// <summary>
        /// Creates the service of the given tree.
        /// </summary>
        public TreeViewDragDropService(RadTreeViewElement owner)
        {
            _owner = owner;
        }

        /// <summary>The tree the service belongs to.</summary>
        public RadTreeViewElement Owner => _owner;

        /// <summary>
        /// Asks whether the dragged node may be dropped on the target (a node element, the tree element, or null
        /// outside the tree).
        /// </summary>
        internal bool CanDropOn(object target)
        {
            return DragOver(target, DefaultCanDrop(target));
        }

        /// <summary>
        /// Drops on the target; unless the drop was handled, moves the dragged node there. Ends the drag.
        /// </summary>
        internal void DropOn(object target)
        {
            var dragged = (Context as TreeNodeElement)?.Data;
            var handled = Drop(target);
            if (!handled && dragged != null)
            {
                MoveNode(dragged, target);
            }
        }

        private bool DefaultCanDrop(object target)
        {
            var dragged = (Context as TreeNodeElement)?.Data;
            if (dragged == null)
            {
                return false;
            }

            if (target is TreeNodeElement nodeElement)
            {
                var node = nodeElement.Data;
                if (node == null || !node.AllowDrop)
                {
                    return false;
                }

                for (var n = node; n != null; n = n.Parent)
                {
                    if (n == dragged)
                    {
                        return false;
                    }
                }

                return true;
            }

            return target is RadTreeViewElement;
        }

        private void MoveNode(RadTreeNode dragged, object target)
        {
            var tree = dragged.TreeViewElement;
            if (tree == null)
            {
                return;
            }

            RadTreeNodeCollection destination;
            RadTreeNode newParent = null;
            if (target is TreeNodeElement nodeElement && nodeElement.Data != null)
            {
                newParent = nodeElement.Data;
                if (newParent == dragged.Parent)
                {
                    return;
                }

                destination = newParent.Nodes;
            }
            else if (target is RadTreeViewElement)
            {
                destination = tree.Nodes;
            }
            else
            {
                return;
            }

            tree.BeginUpdate();
            try
            {
                dragged.Remove();
                destination.Add(dragged);
                newParent?.Expand();
            }
            finally
            {
                tree.EndUpdate();
            }

            tree.SelectedNode = dragged;
        }
    }
}
