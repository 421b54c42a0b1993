// Stand-in for Telerik UI for WinForms: the handler of a tree node's check state change.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Handles a change of a node's check state.
    /// </summary>
    public delegate void TreeNodeCheckedEventHandler(object sender, TreeNodeCheckedEventArgs e);
}
