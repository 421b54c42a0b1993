// Stand-in for Telerik UI for WinForms: the editor of a grid's check box cells.
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The editor a check box cell opens when clicked: its <see cref="Value"/> is the new
    /// <see cref="ToggleState"/>, passed as sender of <see cref="RadGridView.ValueChanged"/>. A handler may
    /// change the value before the grid writes it to the cell (On: true, Off: false, Indeterminate: null).
    /// </summary>
    public class RadCheckBoxEditor
    {
        /// <summary>Creates an editor in the Off state.</summary>
        public RadCheckBoxEditor()
        {
            Value = ToggleState.Off;
        }

        /// <summary>The state (a <see cref="ToggleState"/>).</summary>
        public object Value { get; set; }

        /// <summary>The row edited.</summary>
        internal GridViewRowInfo Row { get; set; }

        /// <summary>The column edited.</summary>
        internal GridViewColumn Column { get; set; }
    }
}
