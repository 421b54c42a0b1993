/*
 * Describes a toggle button by its Telerik ToggleState, its visibility and a state-changed event.
 */
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public interface IAMToggleButton
    {
        // Properties
        ToggleState ToggleState { get; set; }
        bool Visible { get; set; }
        // Events
        event StateChangedEventHandler ToggleStateChanged;


    }
}
