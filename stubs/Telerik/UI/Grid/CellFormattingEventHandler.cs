// Stand-in for Telerik UI for WinForms: the handler of a grid's cell formatting events.
namespace Telerik.WinControls.UI
{
    /// <summary>Handles <see cref="RadGridView.CellFormatting"/> and <see cref="RadGridView.ViewCellFormatting"/>.</summary>
    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);
}
