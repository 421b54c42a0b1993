// Stand-in for Telerik UI for WinForms: the numeric up-down editor.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A number editor with up and down buttons: a hosted WinForms numeric up-down does the work.
    /// </summary>
    public class RadSpinEditor : RadControl
    {
        private readonly NumericUpDown _upDown;

        /// <summary>
        /// Creates the editor.
        /// </summary>
        public RadSpinEditor()
        {
            _upDown = new NumericUpDown();
            HostControl(_upDown);
            _upDown.ValueChanged += (sender, e) => OnValueChanged(e);
        }

        /// <summary>Raised when the value changes.</summary>
        public event EventHandler ValueChanged;

        /// <summary>The value, within Minimum and Maximum.</summary>
        public decimal Value
        {
            get => _upDown.Value;
            set => _upDown.Value = Math.Max(_upDown.Minimum, Math.Min(_upDown.Maximum, value));
        }

        /// <summary>The smallest value.</summary>
        public decimal Minimum
        {
            get => _upDown.Minimum;
            set => _upDown.Minimum = value;
        }

        /// <summary>The largest value.</summary>
        public decimal Maximum
        {
            get => _upDown.Maximum;
            set => _upDown.Maximum = value;
        }

        /// <summary>The step of the up and down buttons.</summary>
        public decimal Step
        {
            get => _upDown.Increment;
            set => _upDown.Increment = value;
        }

        /// <summary>How many decimals show.</summary>
        public int DecimalPlaces
        {
            get => _upDown.DecimalPlaces;
            set => _upDown.DecimalPlaces = value;
        }

        /// <summary>Whether the value can only be changed with the buttons.</summary>
        public bool ReadOnly
        {
            get => _upDown.ReadOnly;
            set => _upDown.ReadOnly = value;
        }

        /// <summary>How the number is aligned.</summary>
        public HorizontalAlignment TextAlignment
        {
            get => _upDown.TextAlign;
            set => _upDown.TextAlign = value;
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(100, 20);

        /// <summary>Raises <see cref="ValueChanged"/>.</summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }
    }
}
