// Stand-in for Telerik UI for WinForms: the handler of a change in an element's property bag.
namespace Telerik.WinControls
{
    /// <summary>
    /// Handles a change in an element's property bag.
    /// </summary>
    public delegate void RadPropertyChangedEventHandler(object sender, RadPropertyChangedEventArgs e);
}
