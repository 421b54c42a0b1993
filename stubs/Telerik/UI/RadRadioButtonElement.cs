// Stand-in for Telerik UI for WinForms: the element of a radio button.
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A radio button element: like a check box element, but a click only turns it on.
    /// </summary>
    public class RadRadioButtonElement : RadCheckBoxElement
    {
        /// <inheritdoc />
        protected override void OnClick(EventArgs e)
        {
            if (ToggleState != ToggleState.On)
            {
                ToggleState = ToggleState.On;
            }
        }
    }
}
