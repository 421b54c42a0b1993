// Stand-in for Telerik UI for WinForms: the data of a list view event about an item's element.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the element that shows an item (for formatting it after it took the item's values).
    /// </summary>
    public class ListViewVisualItemEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for the given element.
        /// </summary>
        public ListViewVisualItemEventArgs(BaseListViewVisualItem visualItem)
        {
            VisualItem = visualItem;
        }

        /// <summary>The element.</summary>
        public BaseListViewVisualItem VisualItem { get; }
    }
}
