/*
 * Controls drag and drop in the action set tree. An action set can be dropped on another action
 * set to nest it, or on empty space to move it to the root, and an action item can be moved
 * between action sets. OnPreviewDragOver decides CanDrop from the hit target and the dragged
 * node's Tag. OnPreviewDragDrop then moves the tree node and updates ParentId, ActionSetId and
 * ActionItems so the data matches the new tree. The node being dropped is the one recorded in
 * PerformStart.
 */
using BraviDor.Data;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.DragDropUtility.ActionSetControlsDragDropUtilities
{
    internal class CustomDragDropServiceForActionSetView : TreeViewDragDropService
    {
        private RadTreeViewElement owner;
        private RadTreeNode draggedNode;

        public CustomDragDropServiceForActionSetView(RadTreeViewElement owner) : base(owner)
        {
            this.owner = owner;
        }

        protected override void PerformStart()
        {
            base.PerformStart();
            TreeNodeElement treeNodeElement = this.Context as TreeNodeElement;
            // Remembers the dragged node so OnPreviewDragDrop can use it; PerformStop clears it,
            // and a drop with no recorded node does nothing.
            draggedNode = (RadTreeNode) treeNodeElement.Data;
        }

        protected override void PerformStop()
        {
            base.PerformStop();
            draggedNode = null;
        }

        protected override void OnPreviewDragOver(RadDragOverEventArgs e)
        {
            base.OnPreviewDragOver(e);
            var draggedNodeElement = e.DragInstance as TreeNodeElement;

            if (draggedNodeElement == null)
            {
                return;
            }

            if (!(e.HitTarget is TreeNodeElement))
            {
                e.CanDrop = draggedNodeElement.Data.Tag is ActionSet;
                return;
            }

            TreeNodeElement targetNodeElement = e.HitTarget as TreeNodeElement;

            var mainMenuTargetItemTagData = targetNodeElement.Data.Tag;

            // A node dropped on its current parent would not move, so the drop is refused.
            if (draggedNodeElement.Data.Parent == targetNodeElement.Data)
            {
                e.CanDrop = false;
                return;
            }
            // Dropping a node onto itself or onto a node in its own subtree is refused too.
            for (RadTreeNode node = targetNodeElement.Data; node != null; node = node.Parent)
            {
                if (node == draggedNodeElement.Data)
                {
                    e.CanDrop = false;
                    return;
                }
            }
            e.CanDrop = mainMenuTargetItemTagData is ActionSet;
        }

        protected override void OnPreviewDragDrop(RadDropEventArgs e)
        {
            // Handled is set first, so it stays set even when an early return skips the base call
            // at the end.
            e.Handled = true;
            RadTreeNode dragged = this.draggedNode;
            TreeNodeElement hitTarget = e.HitTarget as TreeNodeElement;
            if (dragged == null)
                return;
            if (hitTarget == null)
            {
                ActionSet actionSet = dragged.Tag as ActionSet;
                if (actionSet != null)
                {
                    // Guid.Empty as ParentId marks a root action set. The node is taken out of
                    // whichever collection holds it, its parent's or the tree's root, before being
                    // added at the root.
                    actionSet.ParentId = System.Guid.Empty;
                    this.owner.BeginUpdate();
                    RadTreeNode parent = dragged.Parent;
                    if (parent != null)
                        parent.Nodes.Remove(dragged);
                    else
                        this.owner.Nodes.Remove(dragged);
                    this.owner.Nodes.Add(dragged);
                    this.owner.EndUpdate();
                }
            }
            else
            {
                ActionSet targetActionSet = hitTarget.Data.Tag as ActionSet;
                if (targetActionSet == null)
                    return;
                ActionSet draggedActionSet = dragged.Tag as ActionSet;
                if (draggedActionSet != null)
                {
                    // Nesting example: dropping set B on set A gives B.ParentId == A.Id and moves
                    // B's node under A's node.
                    draggedActionSet.ParentId = targetActionSet.Id;
                    this.owner.BeginUpdate();
                    RadTreeNode parent = dragged.Parent;
                    if (parent != null)
                        parent.Nodes.Remove(dragged);
                    else
                        this.owner.Nodes.Remove(dragged);
                    hitTarget.Data.Nodes.Add(dragged);
                    this.owner.EndUpdate();
                }
                else
                {
                    // The item is removed from its old set's ActionItems before being added to the
                    // target's, so it is listed in only one set, and its ActionSetId is changed to
                    // match the new node position.
                    ActionItem draggedActionItem = dragged.Tag as ActionItem;
                    if (draggedActionItem != null)
                    {
                        (dragged.Parent.Tag as ActionSet)?.ActionItems.Remove(draggedActionItem);
                        this.owner.BeginUpdate();
                        dragged.Parent.Nodes.Remove(dragged);
                        hitTarget.Data.Nodes.Add(dragged);
                        draggedActionItem.ActionSetId = targetActionSet.Id;
                        targetActionSet.ActionItems.Add(draggedActionItem);
                        this.owner.EndUpdate();
                    }
                }
            }
            base.OnPreviewDragDrop(e);
        }
    }
}
