// Stand-in for Telerik UI for WinForms: the element of a data cell of a grid.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of a data cell: its text is the value's, an image value is its image, a bool of a check box
    /// column shows as a check box.
    /// </summary>
    public class GridDataCellElement : GridCellElement
    {
        /// <summary>Creates an element not yet linked.</summary>
        public GridDataCellElement()
        {
        }

        /// <summary>Creates the element of a column in a row.</summary>
        public GridDataCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        /// <inheritdoc />
        public override void SetContent()
        {
            if (ColumnInfo is GridViewImageColumn)
            {
                Image = Value as Image;
                Text = string.Empty;
            }
            else if (ColumnInfo is GridViewCheckBoxColumn)
            {
                Text = string.Empty;
            }
            else
            {
                base.SetContent();
            }
        }
    }
}
