// Stand-in for Telerik UI for WinForms: the direction of a scroll bar.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Whether a scroll bar runs across or down.
    /// </summary>
    public enum ScrollType
    {
        /// <summary>Across.</summary>
        Horizontal,

        /// <summary>Down.</summary>
        Vertical
    }
}
