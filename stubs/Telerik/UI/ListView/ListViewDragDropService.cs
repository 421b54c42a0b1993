// Stand-in for Telerik UI for WinForms: the service that drags list view items to other places in the list.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Runs an item drag in a list view with AllowDragDrop on: the dragged instance is the item's element,
    /// hit targets are the element (or details-view cell) under the mouse, or the view element over empty
    /// space. Unless a handler sets Handled, a drop moves the dragged item before the target item (or to the end).
    /// </summary>
    public class ListViewDragDropService : RadDragDropService
    {
        private readonly RadListViewElement _owner;

        /// <summary>
        /// Creates the service of the given list.
        /// </summary>
        public ListViewDragDropService(RadListViewElement owner)
        {
            _owner = owner;
        }

        /// <summary>The list the service belongs to.</summary>
        public RadListViewElement Owner => _owner;

        /// <summary>
        /// Asks whether the dragged item may be dropped on the target.
        /// </summary>
        internal bool CanDropOn(object target)
        {
            var dragged = (DragInstance as BaseListViewVisualItem)?.Data;
            var targetItem = ItemOf(target);
            var canDrop = dragged != null && (target is BaseListViewElement || (targetItem != null && targetItem != dragged));
            return DragOver(target, canDrop);
        }

        /// <summary>
        /// Drops on the target; unless the drop was handled, moves the dragged item there.
        /// </summary>
        internal void DropOn(object target)
        {
            var dragged = (DragInstance as BaseListViewVisualItem)?.Data;
            if (Drop(target) || dragged == null || dragged.Owner != _owner)
            {
                return;
            }

            var targetItem = ItemOf(target);
            _owner.BeginUpdate();
            try
            {
                _owner.Items.Remove(dragged);
                var index = targetItem != null ? _owner.Items.IndexOf(targetItem) : -1;
                _owner.Items.Insert(index >= 0 ? index : _owner.Items.Count, dragged);
            }
            finally
            {
                _owner.EndUpdate();
            }

            _owner.SelectedItem = dragged;
        }

        /// <summary>
        /// The item of a hit target: the item of an item element or of a details-view data cell, else null.
        /// </summary>
        internal static ListViewDataItem ItemOf(object target)
        {
            switch (target)
            {
                case BaseListViewVisualItem visualItem:
                    return visualItem.Data;
                case DetailListViewDataCellElement cell:
                    return cell.Row;
                default:
                    return null;
            }
        }
    }
}
