// Stand-in for Telerik UI for WinForms: the handler of a list view creating the element of an item.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Handles the creation of an item's element.
    /// </summary>
    public delegate void ListViewVisualItemCreatingEventHandler(object sender, ListViewVisualItemCreatingEventArgs e);
}
