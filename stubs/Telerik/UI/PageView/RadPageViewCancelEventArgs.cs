// Stand-in for Telerik UI for WinForms: the data of a page change that may be cancelled.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the page a page view is about to select; set Cancel to keep the current one.
    /// </summary>
    public class RadPageViewCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Creates the data for selecting the given page.
        /// </summary>
        public RadPageViewCancelEventArgs(RadPageViewPage page)
        {
            Page = page;
        }

        /// <summary>The page about to be selected.</summary>
        public RadPageViewPage Page { get; }
    }
}
