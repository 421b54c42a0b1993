// Stand-in for Telerik UI for WinForms: the handler of a grid's cancellable row events.
namespace Telerik.WinControls.UI
{
    /// <summary>Handles <see cref="RadGridView.UserAddingRow"/> and <see cref="RadGridView.UserDeletingRow"/>.</summary>
    public delegate void GridViewRowCancelEventHandler(object sender, GridViewRowCancelEventArgs e);
}
