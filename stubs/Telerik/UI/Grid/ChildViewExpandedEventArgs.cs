// Stand-in for Telerik UI for WinForms: the data of a grid row whose child rows were shown or hidden.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A row of a hierarchical grid was expanded or collapsed.
    /// </summary>
    public class ChildViewExpandedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a row.
        /// </summary>
        public ChildViewExpandedEventArgs(GridViewRowInfo parentRow, bool isExpanded)
        {
            ParentRow = parentRow;
            IsExpanded = isExpanded;
        }

        /// <summary>The row whose child rows were shown or hidden.</summary>
        public GridViewRowInfo ParentRow { get; }

        /// <summary>Whether the child rows are shown now.</summary>
        public bool IsExpanded { get; }
    }
}
