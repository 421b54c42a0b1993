// Stand-in for Telerik UI for WinForms: the sort order of a column.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// How a column is sorted; the names match those of ListSortDirection.
    /// </summary>
    public enum RadSortOrder
    {
        /// <summary>Not sorted.</summary>
        None,

        /// <summary>A to Z.</summary>
        Ascending,

        /// <summary>Z to A.</summary>
        Descending
    }
}
