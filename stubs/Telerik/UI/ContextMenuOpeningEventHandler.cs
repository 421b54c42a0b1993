// Stand-in for Telerik UI for WinForms: the handler of a context menu that is about to open.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Handles a context menu that is about to open.
    /// </summary>
    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuOpeningEventArgs e);
}
