// Stand-in for Telerik UI for WinForms: the rows of a grid template.
using System.Collections;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// All rows of a template (filtered rows included), in the template's order. For a bound template, removing
    /// a row removes its object from the data source and clearing clears the source.
    /// </summary>
    public class GridViewRowCollection : IReadOnlyList<GridViewRowInfo>
    {
        private readonly GridViewTemplate _owner;
        private readonly List<GridViewRowInfo> _items = new List<GridViewRowInfo>();

        /// <summary>
        /// Creates the rows of a template.
        /// </summary>
        public GridViewRowCollection(GridViewTemplate owner)
        {
            _owner = owner;
        }

        /// <summary>The template the rows belong to.</summary>
        public GridViewTemplate Owner => _owner;

        /// <summary>The number of rows.</summary>
        public int Count => _items.Count;

        /// <summary>The row at an index.</summary>
        public GridViewRowInfo this[int index] => _items[index];

        /// <summary>
        /// Adds an unbound row with the given values, one per column in column order.
        /// </summary>
        public GridViewRowInfo Add(params object[] values)
        {
            return _owner.AddUnboundRow(values ?? new object[0]);
        }

        /// <summary>
        /// Removes a row (and its object from a bound data source).
        /// </summary>
        public bool Remove(GridViewRowInfo row)
        {
            if (row == null || !_items.Contains(row))
            {
                return false;
            }

            _owner.RemoveRow(row);
            return true;
        }

        /// <summary>
        /// Removes the row at an index.
        /// </summary>
        public void RemoveAt(int index)
        {
            Remove(_items[index]);
        }

        /// <summary>
        /// Removes all rows (and clears a bound data source that allows it).
        /// </summary>
        public void Clear()
        {
            _owner.ClearRows();
        }

        /// <summary>The index of a row, or -1.</summary>
        public int IndexOf(GridViewRowInfo row)
        {
            return row == null ? -1 : _items.IndexOf(row);
        }

        /// <summary>Whether the row is in the collection.</summary>
        public bool Contains(GridViewRowInfo row)
        {
            return IndexOf(row) >= 0;
        }

        /// <inheritdoc />
        public IEnumerator<GridViewRowInfo> GetEnumerator()
        {
            return _items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The list itself, for the template.</summary>
        internal List<GridViewRowInfo> Items => _items;

        /// <summary>Renumbers the rows after a change.</summary>
        internal void UpdateIndexes()
        {
            for (var i = 0; i < _items.Count; i++)
            {
                _items[i].InternalIndex = i;
            }
        }
    }
}
