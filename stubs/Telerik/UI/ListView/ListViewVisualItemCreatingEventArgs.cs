// Stand-in for Telerik UI for WinForms: the data of a list view creating the element of an item.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Carries the element a list view is about to show an item with; handlers may put their own in
    /// <see cref="VisualItem"/>.
    /// </summary>
    public class ListViewVisualItemCreatingEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data with the element the list would use.
        /// </summary>
        public ListViewVisualItemCreatingEventArgs(BaseListViewVisualItem visualItem, ListViewType listViewType)
        {
            VisualItem = visualItem;
            ListViewType = listViewType;
        }

        /// <summary>The element that will show the item.</summary>
        public BaseListViewVisualItem VisualItem { get; set; }

        /// <summary>The list's layout.</summary>
        public ListViewType ListViewType { get; }
    }
}
