// Stand-in for Telerik UI for WinForms: the radio button.
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A radio button: a hosted WinForms radio button does the clicking; turning one on turns off the other
    /// radio buttons with the same parent.
    /// </summary>
    public class RadRadioButton : RadToggleButton
    {
        /// <inheritdoc />
        protected override Size DefaultSize => new Size(110, 18);

        /// <inheritdoc />
        protected override ButtonBase CreateNativeControl()
        {
            return new RadioButton { TextAlign = ContentAlignment.MiddleLeft };
        }

        /// <inheritdoc />
        protected override RadToggleButtonElement CreateButtonElement()
        {
            return new RadRadioButtonElement();
        }

        /// <inheritdoc />
        protected override void OnToggleStateChanged(StateChangedEventArgs e)
        {
            if (e.ToggleState == ToggleState.On && Parent != null)
            {
                foreach (var sibling in Parent.Controls.OfType<RadRadioButton>())
                {
                    if (sibling != this && sibling.ToggleState == ToggleState.On)
                    {
                        sibling.ToggleState = ToggleState.Off;
                    }
                }
            }

            base.OnToggleStateChanged(e);
        }
    }
}
