// Stand-in for Telerik UI for WinForms: the data of a grid's cell formatting events.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Raised before a grid cell is painted: the handler sets the cell element's colours, font, text, image,
    /// alignment or padding, and the grid paints the cell with them.
    /// </summary>
    public class CellFormattingEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a cell element.
        /// </summary>
        public CellFormattingEventArgs(GridCellElement cellElement)
        {
            CellElement = cellElement;
        }

        /// <summary>The element of the cell being painted.</summary>
        public GridCellElement CellElement { get; }

        /// <summary>The cell's column (null for the expander and indent cells).</summary>
        public GridViewColumn Column => CellElement.ColumnInfo;

        /// <summary>The cell's row.</summary>
        public GridViewRowInfo Row => CellElement.RowInfo;
    }
}
