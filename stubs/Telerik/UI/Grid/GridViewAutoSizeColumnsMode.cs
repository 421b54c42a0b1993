// Stand-in for Telerik UI for WinForms: how a grid sizes its columns.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// How a grid template sizes its columns: at their own widths, or filling the grid's width in proportion to
    /// them (within each column's MinWidth and MaxWidth).
    /// </summary>
    public enum GridViewAutoSizeColumnsMode
    {
        /// <summary>Each column keeps its own width; a horizontal scroll bar shows the rest.</summary>
        None,

        /// <summary>The columns share the grid's width in proportion to their widths.</summary>
        Fill
    }
}
