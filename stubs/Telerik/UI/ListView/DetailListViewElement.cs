// Stand-in for Telerik UI for WinForms: the element of a list view's details layout.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The layout element of the details view: besides the rows it holds the column header cells.
    /// </summary>
    public class DetailListViewElement : BaseListViewElement
    {
        private readonly Dictionary<ListViewDetailColumn, DetailListViewCellElement> _headerCells =
            new Dictionary<ListViewDetailColumn, DetailListViewCellElement>();

        /// <summary>
        /// Creates the details layout element of the given list.
        /// </summary>
        public DetailListViewElement(RadListViewElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// The header cell of a column, created (raising CellCreating) when first needed.
        /// </summary>
        internal DetailListViewCellElement GetHeaderCell(ListViewDetailColumn column)
        {
            if (!_headerCells.TryGetValue(column, out var cell))
            {
                var args = new ListViewCellElementCreatingEventArgs(new DetailListViewHeaderCellElement(column));
                Owner?.RaiseCellCreating(args);
                cell = args.CellElement ?? new DetailListViewHeaderCellElement(column);
                _headerCells[column] = cell;
                ViewElement.Children.Add(cell);
            }

            return cell;
        }

        /// <summary>
        /// Drops the header cells of columns the list no longer has.
        /// </summary>
        internal void PruneHeaderCells(ICollection<ListViewDetailColumn> columns)
        {
            foreach (var column in _headerCells.Keys.Where(column => !columns.Contains(column)).ToList())
            {
                ViewElement.Children.Remove(_headerCells[column]);
                _headerCells.Remove(column);
            }
        }
    }
}
