// Stand-in for Telerik UI for WinForms: the handler of a change of a check box's or toggle button's state.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Handles a change of a check box's, radio button's or toggle button's state.
    /// </summary>
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
}
