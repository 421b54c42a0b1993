// Stand-in for Telerik UI for WinForms: the handler of a grid's cell validation.
namespace Telerik.WinControls.UI
{
    /// <summary>Handles <see cref="RadGridView.CellValidating"/>.</summary>
    public delegate void CellValidatingEventHandler(object sender, CellValidatingEventArgs e);
}
