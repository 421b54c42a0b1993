// Stand-in for Telerik UI for WinForms: the check box.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A check box: a hosted WinForms check box does the clicking; GetChildAt(0) is its
    /// <see cref="RadCheckBoxElement"/> (box at GetChildAt(0).GetChildAt(1).GetChildAt(1), with fill and border).
    /// </summary>
    public class RadCheckBox : RadToggleButton
    {
        /// <summary>The check box element.</summary>
        [Browsable(false)]
        public RadCheckBoxElement CheckBoxElement => (RadCheckBoxElement)ButtonElement;

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(100, 18);

        /// <inheritdoc />
        protected override ButtonBase CreateNativeControl()
        {
            return new CheckBox { TextAlign = ContentAlignment.MiddleLeft };
        }

        /// <inheritdoc />
        protected override RadToggleButtonElement CreateButtonElement()
        {
            return new RadCheckBoxElement();
        }
    }
}
