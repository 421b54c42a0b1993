// Stand-in for Telerik UI for WinForms: the data of a list view creating a details-view cell.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Carries the cell (data or header) a details view is about to use; handlers may put their own in
    /// <see cref="CellElement"/>.
    /// </summary>
    public class ListViewCellElementCreatingEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data with the cell the list would use.
        /// </summary>
        public ListViewCellElementCreatingEventArgs(DetailListViewCellElement cellElement)
        {
            CellElement = cellElement;
        }

        /// <summary>The cell that will be used.</summary>
        public DetailListViewCellElement CellElement { get; set; }
    }
}
