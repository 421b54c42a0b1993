// Stand-in for Telerik UI for WinForms: the element that shows a row of a grid.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of a grid row; it holds the row's cell elements. Row formatting handlers set its
    /// <see cref="RadElement.Margin"/> (the left margin indents the row's first cell), colours and font.
    /// </summary>
    public class GridRowElement : GridViewRowElement
    {
        private readonly Dictionary<GridViewColumn, GridCellElement> _cells = new Dictionary<GridViewColumn, GridCellElement>();
        private GridGroupExpanderCellElement _expanderCell;
        private GridHeaderIndentCellElement _indentCell;

        /// <summary>The row shown.</summary>
        public GridViewRowInfo RowInfo => Data;

        /// <summary>The row's template.</summary>
        public GridViewTemplate ViewTemplate => Data?.ViewTemplate;

        /// <summary>The row's view.</summary>
        public GridViewInfo ViewInfo => Data?.ViewInfo;

        /// <summary>The grid control.</summary>
        public RadGridView GridControl => ViewTemplate?.Owner;

        /// <summary>The grid's main element.</summary>
        public GridViewElement GridViewElement => GridControl?.GridViewElement;

        /// <summary>The grid's table element.</summary>
        public GridTableElement TableElement => GridControl?.TableElement;

        /// <summary>The row's cell element in a column, created on first use from the column's cell type.</summary>
        internal GridCellElement GetCellElement(GridViewColumn column)
        {
            if (_cells.TryGetValue(column, out var cell) && !cell.IsDisposed)
            {
                return cell;
            }

            var type = column.GetCellType(RowInfo);
            if (type == null || !typeof(GridCellElement).IsAssignableFrom(type))
            {
                type = RowInfo is GridViewTableHeaderRowInfo ? typeof(GridHeaderCellElement) : typeof(GridDataCellElement);
            }

            cell = (GridCellElement)Activator.CreateInstance(type, column, this);
            _cells[column] = cell;
            Children.Add(cell);
            cell.Attach(column, this);
            return cell;
        }

        /// <summary>The row's expander cell (hierarchical grids).</summary>
        internal GridGroupExpanderCellElement GetExpanderCell()
        {
            if (_expanderCell == null || _expanderCell.IsDisposed)
            {
                _expanderCell = new GridGroupExpanderCellElement(null, this);
                Children.Add(_expanderCell);
            }

            return _expanderCell;
        }

        /// <summary>The header row's cell above the expander column (hierarchical grids).</summary>
        internal GridHeaderIndentCellElement GetIndentCell()
        {
            if (_indentCell == null || _indentCell.IsDisposed)
            {
                _indentCell = new GridHeaderIndentCellElement(null, this);
                Children.Add(_indentCell);
            }

            return _indentCell;
        }

        /// <summary>Detaches and drops the cell elements of columns no longer in the template.</summary>
        internal void ReleaseCells(Func<GridViewColumn, bool> stale)
        {
            foreach (var pair in _cells.Where(pair => stale(pair.Key)).ToList())
            {
                _cells.Remove(pair.Key);
                pair.Value.Detach();
                Children.Remove(pair.Value);
                pair.Value.Dispose();
            }
        }

        /// <summary>Detaches and drops all cell elements.</summary>
        internal void ReleaseCells()
        {
            ReleaseCells(column => true);
        }

        /// <inheritdoc />
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return SizeF.Empty;
        }

        /// <inheritdoc />
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            return finalSize;
        }
    }
}
