// Stand-in for Telerik UI for WinForms: the handler of a request for tooltip text.
namespace Telerik.WinControls
{
    /// <summary>
    /// Handles a request for the tooltip of the element that is the sender.
    /// </summary>
    public delegate void ToolTipTextNeededEventHandler(object sender, ToolTipTextNeededEventArgs e);
}
