// Stand-in for Telerik UI for WinForms: the cells of a grid row.
using System.Collections;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The cells of a row, one per column of its template, by column index or name (null for an unknown name).
    /// </summary>
    public class GridViewCellInfoCollection : IReadOnlyList<GridViewCellInfo>
    {
        private readonly GridViewRowInfo _row;
        private readonly Dictionary<GridViewColumn, GridViewCellInfo> _cells = new Dictionary<GridViewColumn, GridViewCellInfo>();

        /// <summary>
        /// Creates the cells of a row.
        /// </summary>
        public GridViewCellInfoCollection(GridViewRowInfo row)
        {
            _row = row;
        }

        /// <summary>The number of cells (columns).</summary>
        public int Count => _row.ViewTemplate.Columns.Count;

        /// <summary>The cell in the column at an index.</summary>
        public GridViewCellInfo this[int index] => GetCell(_row.ViewTemplate.Columns[index]);

        /// <summary>The cell in the column with a name, or null.</summary>
        public GridViewCellInfo this[string name]
        {
            get
            {
                var column = _row.ViewTemplate.Columns[name];
                return column == null ? null : GetCell(column);
            }
        }

        /// <inheritdoc />
        public IEnumerator<GridViewCellInfo> GetEnumerator()
        {
            return _row.ViewTemplate.Columns.Select(GetCell).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The cell in a column (its style lives as long as the row).</summary>
        internal GridViewCellInfo GetCell(GridViewColumn column)
        {
            if (!_cells.TryGetValue(column, out var cell))
            {
                cell = new GridViewCellInfo(_row, column);
                _cells.Add(column, cell);
            }

            return cell;
        }

        /// <summary>The cell in a column if it was asked for before (it may hold a style), else null.</summary>
        internal GridViewCellInfo FindCell(GridViewColumn column)
        {
            return _cells.TryGetValue(column, out var cell) ? cell : null;
        }
    }
}
