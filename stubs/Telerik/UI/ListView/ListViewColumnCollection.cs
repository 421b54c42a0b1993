// Stand-in for Telerik UI for WinForms: the columns of a list view's details view.

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The columns of the details view, in the order they show; found by position or name.
    /// </summary>
    public class ListViewColumnCollection : ListViewOwnedCollection<ListViewDetailColumn>
    {
        /// <summary>
        /// Creates the columns of the given list.
        /// </summary>
        internal ListViewColumnCollection(RadListViewElement owner)
            : base(owner, (column, list) => column.Owner = list, owner.OnColumnsChanged)
        {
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
        /// Whether a column with the given name exists.
        /// </summary>
        public bool Contains(string name)
        {
            return this[name] != null;
        }
    }
}
