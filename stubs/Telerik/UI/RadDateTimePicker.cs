// Stand-in for Telerik UI for WinForms: the date and time picker.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A date picker: a hosted WinForms date-time picker does the work; read-only keeps the value from
    /// being changed.
    /// </summary>
    public class RadDateTimePicker : RadControl
    {
        private readonly DateTimePicker _picker;
        private bool _readOnly;

        /// <summary>
        /// Creates the picker.
        /// </summary>
        public RadDateTimePicker()
        {
            _picker = new DateTimePicker();
            HostControl(_picker);
            _picker.ValueChanged += (sender, e) => ValueChanged?.Invoke(this, e);
        }

        /// <summary>Raised when the value changes.</summary>
        public event EventHandler ValueChanged;

        /// <summary>The value.</summary>
        public DateTime Value
        {
            get => _picker.Value;
            set => _picker.Value = value < _picker.MinDate ? _picker.MinDate : value > _picker.MaxDate ? _picker.MaxDate : value;
        }

        /// <summary>The earliest value.</summary>
        public DateTime MinDate
        {
            get => _picker.MinDate;
            set => _picker.MinDate = value;
        }

        /// <summary>The latest value.</summary>
        public DateTime MaxDate
        {
            get => _picker.MaxDate;
            set => _picker.MaxDate = value;
        }

        /// <summary>How the value is written.</summary>
        public DateTimePickerFormat Format
        {
            get => _picker.Format;
            set => _picker.Format = value;
        }

        /// <summary>The pattern of a custom format.</summary>
        public string CustomFormat
        {
            get => _picker.CustomFormat;
            set => _picker.CustomFormat = value;
        }

        /// <summary>Whether the value can only be read.</summary>
        public bool ReadOnly
        {
            get => _readOnly;
            set
            {
                _readOnly = value;
                _picker.Enabled = !value;
            }
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(164, 20);
    }
}
