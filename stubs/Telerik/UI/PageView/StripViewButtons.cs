// Stand-in for Telerik UI for WinForms: which buttons a page view's tab strip shows.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The buttons of a page view's tab strip; the scroll buttons show when the tabs don't fit.
    /// </summary>
    [Flags]
    public enum StripViewButtons
    {
        /// <summary>No buttons.</summary>
        None = 0,

        /// <summary>The scroll-left button.</summary>
        LeftScroll = 1,

        /// <summary>The scroll-right button.</summary>
        RightScroll = 2,

        /// <summary>Both scroll buttons.</summary>
        Scroll = LeftScroll | RightScroll,

        /// <summary>A button that closes the selected page.</summary>
        Close = 4,

        /// <summary>A button that lists the pages (kept).</summary>
        ItemList = 8,

        /// <summary>All buttons.</summary>
        All = Scroll | Close | ItemList
    }
}
