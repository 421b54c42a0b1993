// Stand-in for Telerik UI for WinForms: the base of the elements that show grid cells.
using System.ComponentModel;
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of a cell: the grid sets its <see cref="Value"/> and text before each paint, raises the
    /// formatting events with it, and paints the cell with its colours, font, text, image, alignment, padding
    /// and border. One element exists per row and column, so values set on it stay until changed.
    /// </summary>
    public class GridCellElement : LightVisualElement
    {
        private GridViewColumn _column;
        private GridRowElement _rowElement;

        /// <summary>Creates an element not yet linked to a column and row.</summary>
        public GridCellElement()
        {
        }

        /// <summary>Creates the element of a column in a row.</summary>
        public GridCellElement(GridViewColumn column, GridRowElement row)
        {
            Initialize(column, row);
        }

        /// <summary>The cell's column (null for the expander and indent cells).</summary>
        public GridViewColumn ColumnInfo => _column;

        /// <summary>The element of the cell's row.</summary>
        public GridRowElement RowElement => _rowElement;

        /// <summary>The cell's row.</summary>
        public GridViewRowInfo RowInfo => _rowElement?.RowInfo;

        /// <summary>The column's index in its template.</summary>
        public int ColumnIndex => _column?.Index ?? -1;

        /// <summary>The row's index in its rows (-1 for header and new rows).</summary>
        public int RowIndex => RowInfo?.Index ?? -1;

        /// <summary>The cell's value, as last painted.</summary>
        [Browsable(false)]
        public object Value { get; internal set; }

        /// <summary>The row's template.</summary>
        public GridViewTemplate ViewTemplate => RowInfo?.ViewTemplate;

        /// <summary>The row's view.</summary>
        public GridViewInfo ViewInfo => RowInfo?.ViewInfo;

        /// <summary>The grid control.</summary>
        public RadGridView GridControl => _rowElement?.GridControl;

        /// <summary>The grid's main element.</summary>
        public GridViewElement GridViewElement => GridControl?.GridViewElement;

        /// <summary>The grid's table element.</summary>
        public GridTableElement TableElement => GridControl?.TableElement;

        /// <summary>
        /// Links the element to its column and row; called when the element is created.
        /// </summary>
        public virtual void Initialize(GridViewColumn column, GridRowElement row)
        {
            _column = column;
            _rowElement = row;
        }

        /// <summary>
        /// Binds the element to a column; the context is the row element.
        /// </summary>
        public virtual void Attach(GridViewColumn data, object context)
        {
            _column = data;
            if (context is GridRowElement row)
            {
                _rowElement = row;
            }
        }

        /// <summary>
        /// Unbinds the element from its column; called when the element leaves the grid.
        /// </summary>
        public virtual void Detach()
        {
        }

        /// <summary>
        /// Whether the element can show the column in the given row element.
        /// </summary>
        public virtual bool IsCompatible(GridViewColumn data, object context)
        {
            return true;
        }

        /// <summary>
        /// Sets the element's content (its text) from its value; called before each paint.
        /// </summary>
        public virtual void SetContent()
        {
            Text = GridViewTemplate.FormatValue(Value);
        }

        /// <summary>Sets the value and the defaults of the column before the formatting events.</summary>
        internal virtual void PrepareForPaint(object value)
        {
            Value = value;
            if (_column != null)
            {
                TextAlignment = _column.TextAlignment;
                if (_column.WrapText)
                {
                    TextWrap = true;
                }
            }

            SetContent();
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
