// Stand-in for Telerik UI for WinForms: the groups of a list view.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The groups of a list view, in the order they show.
    /// </summary>
    public class ListViewDataItemGroupCollection : Collection<ListViewDataItemGroup>
    {
        private readonly RadListViewElement _owner;

        /// <summary>
        /// Creates the groups of the given list.
        /// </summary>
        internal ListViewDataItemGroupCollection(RadListViewElement owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Adds several groups in order.
        /// </summary>
        public void AddRange(params ListViewDataItemGroup[] groups)
        {
            foreach (var group in groups)
            {
                Add(group);
            }
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, ListViewDataItemGroup item)
        {
            base.InsertItem(index, item);
            item.Owner = _owner;
            _owner.OnGroupsChanged();
        }

        /// <inheritdoc />
        protected override void SetItem(int index, ListViewDataItemGroup item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = _owner;
            _owner.OnGroupsChanged();
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            _owner.OnGroupsChanged();
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            foreach (var group in this)
            {
                group.Owner = null;
            }

            base.ClearItems();
            _owner.OnGroupsChanged();
        }
    }
}
