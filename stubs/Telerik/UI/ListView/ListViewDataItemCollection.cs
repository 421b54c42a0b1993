// Stand-in for Telerik UI for WinForms: the items of a list view.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The items of a list view, in their own order (the view may sort, filter and group them).
    /// </summary>
    public class ListViewDataItemCollection : Collection<ListViewDataItem>
    {
        private readonly RadListViewElement _owner;

        /// <summary>
        /// Creates the items of the given list.
        /// </summary>
        internal ListViewDataItemCollection(RadListViewElement owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Adds several items in order.
        /// </summary>
        public void AddRange(params ListViewDataItem[] items)
        {
            _owner.BeginUpdate();
            try
            {
                foreach (var item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                _owner.EndUpdate();
            }
        }

        /// <summary>
        /// Removes the item made for the given value (or that item itself); returns whether one was found.
        /// </summary>
        public bool Remove(object value)
        {
            var item = value as ListViewDataItem ?? this.FirstOrDefault(i => Equals(i.Value, value));
            return item != null && base.Remove(item);
        }

        /// <summary>
        /// Puts bound items in without raising the per-item notifications (used by data binding).
        /// </summary>
        internal void ResetTo(IEnumerable<ListViewDataItem> items)
        {
            foreach (var item in Items)
            {
                _owner.OnItemRemoved(item, false);
            }

            Items.Clear();
            foreach (var item in items)
            {
                Items.Add(item);
                _owner.OnItemAdded(item);
            }

            _owner.OnItemsReset();
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, ListViewDataItem item)
        {
            item.Owner?.Items.Remove(item);
            base.InsertItem(index, item);
            _owner.OnItemAdded(item);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, ListViewDataItem item)
        {
            var old = this[index];
            base.SetItem(index, item);
            _owner.OnItemRemoved(old, true);
            _owner.OnItemAdded(item);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            _owner.OnItemRemoved(item, true);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            var old = this.ToList();
            base.ClearItems();
            foreach (var item in old)
            {
                _owner.OnItemRemoved(item, false);
            }

            _owner.OnItemsReset();
        }
    }
}
