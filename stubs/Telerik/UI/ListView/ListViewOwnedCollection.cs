// Stand-in for Telerik UI for WinForms: the base of a list view's collections of columns and groups.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Parts of a list view in the order they show: a part put in knows the list as its owner, a part taken
    /// out forgets it, and the list hears of each change.
    /// </summary>
    public abstract class ListViewOwnedCollection<T> : Collection<T>
    {
        private readonly RadListViewElement _owner;
        private readonly Action<T, RadListViewElement> _setOwner;
        private readonly Action _changed;

        /// <summary>
        /// Creates the parts of the given list, with the way a part learns its owner and the list's notice.
        /// </summary>
        internal ListViewOwnedCollection(RadListViewElement owner, Action<T, RadListViewElement> setOwner, Action changed)
        {
            _owner = owner;
            _setOwner = setOwner;
            _changed = changed;
        }

        /// <summary>
        /// Adds several parts in order.
        /// </summary>
        public void AddRange(params T[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _setOwner(item, _owner);
            _changed();
        }

        /// <inheritdoc />
        protected override void SetItem(int index, T item)
        {
            _setOwner(this[index], null);
            base.SetItem(index, item);
            _setOwner(item, _owner);
            _changed();
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            _setOwner(this[index], null);
            base.RemoveItem(index);
            _changed();
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                _setOwner(item, null);
            }

            base.ClearItems();
            _changed();
        }
    }
}
