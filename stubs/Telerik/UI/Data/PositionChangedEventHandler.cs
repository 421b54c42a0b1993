// Stand-in for Telerik UI for WinForms: the handler of a change of the selected position in a list.
namespace Telerik.WinControls.UI.Data
{
    /// <summary>
    /// Handles a change of the selected position in a list.
    /// </summary>
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}
