// Stand-in for Telerik UI for WinForms: the data of an edit of a list view item.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the item whose value the user edited, and the new value.
    /// </summary>
    public class ListViewItemEditedEventArgs : ListViewItemEventArgs
    {
        /// <summary>
        /// Creates the data for an edit of the given item.
        /// </summary>
        public ListViewItemEditedEventArgs(ListViewDataItem item, object value)
            : base(item)
        {
            Value = value;
        }

        /// <summary>The value the user entered.</summary>
        public object Value { get; }
    }
}
