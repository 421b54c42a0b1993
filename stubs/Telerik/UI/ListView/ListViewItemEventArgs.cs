// Stand-in for Telerik UI for WinForms: the data of a list view event about an item.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the item a list view event is about.
    /// </summary>
    public class ListViewItemEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for an event about the given item (null for none).
        /// </summary>
        public ListViewItemEventArgs(ListViewDataItem item)
        {
            Item = item;
        }

        /// <summary>The item.</summary>
        public ListViewDataItem Item { get; }
    }
}
