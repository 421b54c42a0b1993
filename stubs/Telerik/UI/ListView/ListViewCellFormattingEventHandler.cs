// Stand-in for Telerik UI for WinForms: the handler of the formatting of a list view cell.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Handles the formatting of a details-view cell.
    /// </summary>
    public delegate void ListViewCellFormattingEventHandler(object sender, ListViewCellFormattingEventArgs e);
}
