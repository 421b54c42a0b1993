// Stand-in for Telerik UI for WinForms: the data of a list view event about an item that can be cancelled.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the item a list view is about to act on; set <see cref="Cancel"/> to stop it.
    /// </summary>
    public class ListViewItemCancelEventArgs : ListViewItemEventArgs
    {
        /// <summary>
        /// Creates the data for the given item.
        /// </summary>
        public ListViewItemCancelEventArgs(ListViewDataItem item)
            : base(item)
        {
        }

        /// <summary>Whether the action is stopped.</summary>
        public bool Cancel { get; set; }
    }
}
