// Stand-in for Telerik UI for WinForms: the data of a change of a check box's or toggle button's state.
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Says which state a check box, radio button or toggle button changed to.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a change to the given state.
        /// </summary>
        public StateChangedEventArgs(ToggleState toggleState)
        {
            ToggleState = toggleState;
        }

        /// <summary>The new state.</summary>
        public ToggleState ToggleState { get; }
    }
}
