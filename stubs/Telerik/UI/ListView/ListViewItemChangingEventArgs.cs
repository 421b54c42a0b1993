// Stand-in for Telerik UI for WinForms: the data of a list view's current item about to change.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the current item and the one about to replace it; set <see cref="Cancel"/> to keep the old one.
    /// </summary>
    public class ListViewItemChangingEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a change from one item to another (either may be null).
        /// </summary>
        public ListViewItemChangingEventArgs(ListViewDataItem oldItem, ListViewDataItem newItem)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }

        /// <summary>The current item.</summary>
        public ListViewDataItem OldItem { get; }

        /// <summary>The item about to become current.</summary>
        public ListViewDataItem NewItem { get; }

        /// <summary>Whether the change is stopped.</summary>
        public bool Cancel { get; set; }
    }
}
