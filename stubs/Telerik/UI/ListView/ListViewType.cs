// Stand-in for Telerik UI for WinForms: how a list view lays out its items.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The layouts of a <see cref="RadListView"/>.
    /// </summary>
    public enum ListViewType
    {
        /// <summary>One item per row, text and image.</summary>
        ListView,

        /// <summary>Items as tiles that flow in rows.</summary>
        IconsView,

        /// <summary>One row per item, one cell per column, under column headers.</summary>
        DetailsView
    }
}
