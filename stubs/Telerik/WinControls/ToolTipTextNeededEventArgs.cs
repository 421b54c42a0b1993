// Stand-in for Telerik UI for WinForms: the data of a request for an element's tooltip text.
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// Asks a handler for the tooltip of the element under the mouse (the event's sender). The handler sets
    /// <see cref="ToolTipText"/> and may change the tooltip's title.
    /// </summary>
    public class ToolTipTextNeededEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the request with the tooltip that will show the text and the element's own text.
        /// </summary>
        public ToolTipTextNeededEventArgs(ToolTip toolTip, string toolTipText)
        {
            ToolTip = toolTip;
            ToolTipText = toolTipText;
        }

        /// <summary>The tooltip that shows the text.</summary>
        public ToolTip ToolTip { get; }

        /// <summary>The text to show; empty shows nothing.</summary>
        public string ToolTipText { get; set; }
    }
}
