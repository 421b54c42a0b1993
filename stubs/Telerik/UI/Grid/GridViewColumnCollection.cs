// Stand-in for Telerik UI for WinForms: the columns of a grid template.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The columns of a template, in display order; a column is found by its name (null when there is none).
    /// </summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewDataColumn>
    {
        private readonly GridViewTemplate _owner;

        /// <summary>
        /// Creates the columns of a template.
        /// </summary>
        public GridViewColumnCollection(GridViewTemplate owner)
        {
            _owner = owner;
        }

        /// <summary>The template the columns belong to.</summary>
        public GridViewTemplate Owner => _owner;

        /// <summary>The column with the given name, or null.</summary>
        public GridViewDataColumn this[string name]
        {
            get
            {
                foreach (var column in this)
                {
                    if (string.Equals(column.Name, name, StringComparison.Ordinal))
                    {
                        return column;
                    }
                }

                return null;
            }
        }

        /// <summary>Whether there is a column with the given name.</summary>
        public bool Contains(string name)
        {
            return this[name] != null;
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, GridViewDataColumn item)
        {
            item.OwnerTemplate?.Columns.Remove(item);
            item.OwnerTemplate = _owner;
            base.InsertItem(index, item);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, GridViewDataColumn item)
        {
            this[index].OwnerTemplate = null;
            item.OwnerTemplate = _owner;
            base.SetItem(index, item);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            this[index].OwnerTemplate = null;
            base.RemoveItem(index);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            foreach (var column in this)
            {
                column.OwnerTemplate = null;
            }

            base.ClearItems();
        }

        /// <inheritdoc />
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            _owner.OnColumnsChanged();
        }
    }
}
