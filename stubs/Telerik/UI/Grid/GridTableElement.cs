// Stand-in for Telerik UI for WinForms: the element of a grid that shows its rows.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The table of a grid: it holds the row elements, sets the default row height, shows its
    /// <see cref="RadItem.Text"/> (a status message) while the grid has no rows, and scrolls.
    /// </summary>
    public class GridTableElement : LightVisualElement
    {
        private int _rowHeight = 24;
        private GridViewElement _gridViewElement;

        /// <summary>The grid's main element.</summary>
        public GridViewElement GridViewElement => _gridViewElement;

        /// <summary>The height of rows that don't set their own.</summary>
        public int RowHeight
        {
            get => _rowHeight;
            set
            {
                if (_rowHeight == value)
                {
                    return;
                }

                _rowHeight = Math.Max(1, value);
                _gridViewElement?.GridControl?.Presenter.InvalidateView();
            }
        }

        /// <summary>The template the table shows (the master template).</summary>
        public GridViewTemplate ViewTemplate => _gridViewElement?.GridControl?.MasterTemplate;

        /// <summary>The view the table shows (the master template's rows).</summary>
        public GridViewInfo ViewInfo => ViewTemplate?.TemplateViewInfo;

        /// <summary>
        /// Scrolls the table so that a row is in view.
        /// </summary>
        public void ScrollToRow(GridViewRowInfo row)
        {
            _gridViewElement?.GridControl?.Presenter.ScrollToRow(row);
        }

        /// <summary>
        /// Repaints the rows after the given change.
        /// </summary>
        public void Update(GridUINotifyAction action)
        {
            var presenter = _gridViewElement?.GridControl?.Presenter;
            if (action == GridUINotifyAction.Reset)
            {
                presenter?.InvalidateView();
            }
            else
            {
                presenter?.Invalidate();
            }
        }

        /// <summary>Links the table to the grid's main element.</summary>
        internal void SetGridViewElement(GridViewElement element)
        {
            _gridViewElement = element;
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

        /// <inheritdoc />
        protected internal override void PaintOverChildren(Graphics graphics)
        {
        }
    }
}
