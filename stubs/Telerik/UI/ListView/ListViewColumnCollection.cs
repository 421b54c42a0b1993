// Stand-in for Telerik UI for WinForms: the columns of a list view's details view.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The columns of the details view, in the order they show; found by position or name.
    /// </summary>
    public class ListViewColumnCollection : Collection<ListViewDetailColumn>
    {
        private readonly RadListViewElement _owner;

        /// <summary>
        /// Creates the columns of the given list.
        /// </summary>
        internal ListViewColumnCollection(RadListViewElement owner)
        {
            _owner = owner;
        }

        /// <summary>The column with the given name, or null.</summary>
        public ListViewDetailColumn this[string name] => this.FirstOrDefault(column => column.Name == name);

        /// <summary>
        /// Adds a column whose name and header text are the given text.
        /// </summary>
        public ListViewDetailColumn Add(string name)
        {
            var column = new ListViewDetailColumn(name);
            Add(column);
            return column;
        }

        /// <summary>
        /// Adds several columns in order.
        /// </summary>
        public void AddRange(params ListViewDetailColumn[] columns)
        {
            foreach (var column in columns)
            {
                Add(column);
            }
        }

        /// <summary>
        /// Whether a column with the given name exists.
        /// </summary>
        public bool Contains(string name)
        {
            return this[name] != null;
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, ListViewDetailColumn item)
        {
            base.InsertItem(index, item);
            item.Owner = _owner;
            _owner.OnColumnsChanged();
        }

        /// <inheritdoc />
        protected override void SetItem(int index, ListViewDetailColumn item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = _owner;
            _owner.OnColumnsChanged();
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            _owner.OnColumnsChanged();
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            foreach (var column in this)
            {
                column.Owner = null;
            }

            base.ClearItems();
            _owner.OnColumnsChanged();
        }
    }
}
