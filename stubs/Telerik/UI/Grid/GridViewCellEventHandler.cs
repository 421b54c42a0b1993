// Stand-in for Telerik UI for WinForms: the handler of a grid's cell events.
namespace Telerik.WinControls.UI
{
    /// <summary>Handles the cell events of <see cref="RadGridView"/> (clicks, value changes).</summary>
    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);
}
