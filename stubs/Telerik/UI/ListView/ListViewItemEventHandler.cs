// Stand-in for Telerik UI for WinForms: the handler of a list view event about an item.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Handles a list view event about an item.
    /// </summary>
    public delegate void ListViewItemEventHandler(object sender, ListViewItemEventArgs e);
}
