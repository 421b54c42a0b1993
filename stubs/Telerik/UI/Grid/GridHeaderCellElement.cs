// Stand-in for Telerik UI for WinForms: the element of a column header cell of a grid.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of a column header: its text is the column's HeaderText, the header image and sort arrow
    /// are painted with it. A subclass may add child elements (a check box child receives clicks on it).
    /// </summary>
    public class GridHeaderCellElement : GridCellElement
    {
        /// <summary>Creates an element not yet linked.</summary>
        public GridHeaderCellElement()
        {
        }

        /// <summary>Creates the header element of a column in a header row.</summary>
        public GridHeaderCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        /// <inheritdoc />
        public override void SetContent()
        {
            Text = ColumnInfo?.HeaderText ?? string.Empty;
        }

        /// <inheritdoc />
        internal override void PrepareForPaint(object value)
        {
            Value = value;
            SetContent();
        }
    }
}
