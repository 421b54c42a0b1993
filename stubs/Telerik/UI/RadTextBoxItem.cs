// Stand-in for Telerik UI for WinForms: the item that hosts a text box's native edit control.
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Holds the native WinForms text box that does a <see cref="RadTextBox"/>'s editing.
    /// </summary>
    public class RadTextBoxItem : RadItem
    {
        /// <summary>
        /// Creates the item for the given native text box.
        /// </summary>
        public RadTextBoxItem(TextBox hostedControl)
        {
            HostedControl = hostedControl;
        }

        /// <summary>The native text box.</summary>
        public TextBox HostedControl { get; }
    }
}
