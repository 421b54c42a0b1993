/*
 * Toggle button that implements IAMToggleButton explicitly, forwarding its toggle state,
 * state-change event and visibility straight to the inherited button members, so callers can drive
 * it through the interface.
 */
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class AMToggleVisibleButton : RadToggleButton, IAMToggleButton
    {
        public AMToggleVisibleButton()
        {
           
        }

        ToggleState IAMToggleButton.ToggleState { get => ToggleState; set => ToggleState = value; }

        event StateChangedEventHandler IAMToggleButton.ToggleStateChanged
        {
            add => ToggleStateChanged += value;
            remove => ToggleStateChanged -= value;
        }
        bool IAMToggleButton.Visible { get => Visible; set => Visible = value; }
    }
}
