// Stand-in for Telerik UI for WinForms: what changed when a grid's table is told to update.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// What changed when a grid's table element is told to update (<see cref="GridTableElement.Update"/>).
    /// </summary>
    public enum GridUINotifyAction
    {
        /// <summary>Everything may have changed.</summary>
        Reset,

        /// <summary>Values or states of rows changed.</summary>
        StateChanged
    }
}
