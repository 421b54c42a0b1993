// Stand-in for Telerik UI for WinForms: the handler of a grid's row formatting events.
namespace Telerik.WinControls.UI
{
    /// <summary>Handles <see cref="RadGridView.RowFormatting"/> and <see cref="RadGridView.ViewRowFormatting"/>.</summary>
    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);
}
