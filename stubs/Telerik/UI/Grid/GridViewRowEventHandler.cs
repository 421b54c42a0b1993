// Stand-in for Telerik UI for WinForms: the handler of a grid's row events.
namespace Telerik.WinControls.UI
{
    /// <summary>Handles <see cref="RadGridView.UserAddedRow"/> and <see cref="RadGridView.UserDeletedRow"/>.</summary>
    public delegate void GridViewRowEventHandler(object sender, GridViewRowEventArgs e);
}
