// Stand-in for Telerik UI for WinForms: the items of a list control or drop-down list.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The items of a list. In a bound list, removing an item also removes its data object from the data
    /// source when that is an editable list; Clear unbinds the list.
    /// </summary>
    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        private readonly RadListElement _owner;

        /// <summary>
        /// Creates the items of the given list.
        /// </summary>
        public RadListDataItemCollection(RadListElement owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Adds an item with the given text and returns it.
        /// </summary>
        public RadListDataItem Add(string text)
        {
            var item = new RadListDataItem(text);
            Add(item);
            return item;
        }

        /// <summary>
        /// Adds an item per text.
        /// </summary>
        public void AddRange(IEnumerable<string> texts)
        {
            _owner.BeginUpdate();
            try
            {
                foreach (var text in texts)
                {
                    Add(text);
                }
            }
            finally
            {
                _owner.EndUpdate();
            }
        }

        /// <summary>
        /// Adds several items.
        /// </summary>
        public void AddRange(IEnumerable<RadListDataItem> items)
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
        /// The position of the first item with the given text, or -1.
        /// </summary>
        public int IndexOf(string text)
        {
            for (var i = 0; i < Count; i++)
            {
                if (this[i].Text == text)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, RadListDataItem item)
        {
            base.InsertItem(index, item);
            item.Owner = _owner;
            _owner.OnItemsChanged();
        }

        /// <inheritdoc />
        protected override void SetItem(int index, RadListDataItem item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = _owner;
            _owner.OnItemsChanged();
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            item.Owner = null;
            _owner.OnItemRemoved(item);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.Owner = null;
            }

            base.ClearItems();
            _owner.OnItemsCleared();
        }

        /// <summary>
        /// Replaces the items without the change notices of single edits (used when binding).
        /// </summary>
        internal void Reset(IEnumerable<RadListDataItem> items)
        {
            foreach (var item in this)
            {
                item.Owner = null;
            }

            Items.Clear();
            foreach (var item in items)
            {
                item.Owner = _owner;
                Items.Add(item);
            }
        }
    }
}
