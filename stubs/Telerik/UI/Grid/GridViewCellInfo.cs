// Stand-in for Telerik UI for WinForms: a cell of a grid row.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The cell of a row in a column: its value (setting it updates the data and the grid and raises
    /// <see cref="RadGridView.CellValueChanged"/>) and its style.
    /// </summary>
    public class GridViewCellInfo
    {
        private GridViewCellStyle _style;

        /// <summary>
        /// Creates the cell of a row in a column.
        /// </summary>
        public GridViewCellInfo(GridViewRowInfo row, GridViewColumn column)
        {
            RowInfo = row;
            ColumnInfo = column;
        }

        /// <summary>The cell's row.</summary>
        public GridViewRowInfo RowInfo { get; }

        /// <summary>The cell's column.</summary>
        public GridViewColumn ColumnInfo { get; }

        /// <summary>The cell's value.</summary>
        public object Value
        {
            get => RowInfo.GetValue(ColumnInfo);
            set => RowInfo.SetValue(ColumnInfo, value);
        }

        /// <summary>The cell's own style (font), applied over the grid's.</summary>
        public GridViewCellStyle Style => _style ?? (_style = new GridViewCellStyle(this));

        /// <summary>Whether the cell has a style of its own.</summary>
        internal bool HasStyle => _style != null;

        /// <summary>Any object the caller keeps with the cell.</summary>
        public object Tag { get; set; }

        /// <summary>
        /// Makes the cell current and opens its editor.
        /// </summary>
        public void BeginEdit()
        {
            RowInfo.ViewTemplate.Owner?.Presenter.BeginEdit(RowInfo, ColumnInfo);
        }
    }
}
