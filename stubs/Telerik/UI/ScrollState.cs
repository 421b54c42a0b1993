// Stand-in for Telerik UI for WinForms: when a scroll bar shows.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// When a scroll bar shows.
    /// </summary>
    public enum ScrollState
    {
        /// <summary>When the content is larger than the view.</summary>
        AutoHide,

        /// <summary>Never.</summary>
        AlwaysHide,

        /// <summary>Always.</summary>
        AlwaysShow
    }
}
