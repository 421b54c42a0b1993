// Stand-in for Telerik UI for WinForms: the element that shows an item as a row of the details layout.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Shows an item as a row with one cell per visible column. Cells are created when a column first shows
    /// (CellCreating may supply a subclass) and take their values on every synchronization, after which
    /// CellFormatting is raised for each.
    /// </summary>
    public class DetailListViewVisualItem : BaseListViewVisualItem
    {
        private readonly Dictionary<ListViewDetailColumn, DetailListViewCellElement> _cells =
            new Dictionary<ListViewDetailColumn, DetailListViewCellElement>();

        /// <summary>
        /// The cell of a column, or null when the column has none yet.
        /// </summary>
        public DetailListViewCellElement GetCell(ListViewDetailColumn column)
        {
            return column != null && _cells.TryGetValue(column, out var cell) ? cell : null;
        }

        /// <inheritdoc />
        public override void Synchronize()
        {
            base.Synchronize();
            var owner = ListViewElement;
            if (owner == null)
            {
                return;
            }

            foreach (var column in owner.Columns)
            {
                if (!column.Visible)
                {
                    continue;
                }

                var cell = GetOrCreateCell(column, owner);
                cell.Synchronize();
                if (cell is DetailListViewDataCellElement)
                {
                    owner.RaiseCellFormatting(cell);
                }
            }
        }

        /// <inheritdoc />
        protected override void SynchronizeProperties()
        {
            base.SynchronizeProperties();
            DrawText = false;
            Image = null;
        }

        /// <inheritdoc />
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return SizeF.Empty;
        }

        /// <summary>
        /// Places the cells side by side in column order, each as wide as its column.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            var owner = ListViewElement;
            var x = 0f;
            var placed = new HashSet<DetailListViewCellElement>();
            if (owner != null)
            {
                foreach (var column in owner.Columns)
                {
                    if (!column.Visible || !_cells.TryGetValue(column, out var cell))
                    {
                        continue;
                    }

                    cell.Arrange(new RectangleF(x, 0, column.Width, finalSize.Height));
                    placed.Add(cell);
                    x += column.Width;
                }
            }

            foreach (var cell in _cells.Values.Where(cell => !placed.Contains(cell)))
            {
                cell.Arrange(RectangleF.Empty);
            }

            return finalSize;
        }

        private DetailListViewCellElement GetOrCreateCell(ListViewDetailColumn column, RadListViewElement owner)
        {
            foreach (var stale in _cells.Keys.Where(c => !owner.Columns.Contains(c)).ToList())
            {
                Children.Remove(_cells[stale]);
                _cells.Remove(stale);
            }

            if (_cells.TryGetValue(column, out var cell))
            {
                return cell;
            }

            var args = new ListViewCellElementCreatingEventArgs(new DetailListViewDataCellElement(this, column));
            owner.RaiseCellCreating(args);
            cell = args.CellElement ?? new DetailListViewDataCellElement(this, column);
            _cells[column] = cell;
            Children.Add(cell);
            return cell;
        }
    }
}
