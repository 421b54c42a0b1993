// Stand-in for Telerik UI for WinForms: the data of the formatting of a list view cell.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names a details-view data cell that just took its value, for handlers to format.
    /// </summary>
    public class ListViewCellFormattingEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for the given cell.
        /// </summary>
        public ListViewCellFormattingEventArgs(DetailListViewCellElement cellElement)
        {
            CellElement = cellElement;
        }

        /// <summary>The cell.</summary>
        public DetailListViewCellElement CellElement { get; }
    }
}
