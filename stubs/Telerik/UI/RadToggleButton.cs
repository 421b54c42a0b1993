// Stand-in for Telerik UI for WinForms: the button that stays pressed, and the base of check boxes and
// radio buttons.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A button with a state: a hosted WinForms check box (shown as a button) does the clicking; the state
    /// lives in <see cref="ButtonElement"/> (GetChildAt(0)) and <see cref="ToggleStateChanged"/> reports each
    /// change, whether made by a click or in code.
    /// </summary>
    public class RadToggleButton : HostedButtonControl
    {
        private readonly ButtonBase _native;
        private RadToggleButtonElement _buttonElement;
        private bool _syncing;

        /// <summary>
        /// Creates the toggle button.
        /// </summary>
        public RadToggleButton()
        {
            _native = CreateNativeControl();
            HostControl(_native);
            if (_native is CheckBox checkBox)
            {
                checkBox.CheckStateChanged += (sender, e) => ReadNativeState();
            }
            else if (_native is RadioButton radioButton)
            {
                radioButton.CheckedChanged += (sender, e) => ReadNativeState();
            }

            _buttonElement.ToggleStateChanged += (sender, e) =>
            {
                WriteNativeState();
                OnToggleStateChanged(e);
            };
            ApplyElement();
        }

        /// <summary>Raised after the state changed.</summary>
        public event StateChangedEventHandler ToggleStateChanged;

        /// <summary>The main element.</summary>
        [Browsable(false)]
        public RadToggleButtonElement ButtonElement => _buttonElement;

        /// <summary>The state.</summary>
        public ToggleState ToggleState
        {
            get => _buttonElement.ToggleState;
            set => _buttonElement.ToggleState = value;
        }

        /// <summary>Whether the state is On.</summary>
        public bool IsChecked
        {
            get => _buttonElement.IsChecked;
            set => _buttonElement.IsChecked = value;
        }

        /// <summary>Whether the state is On.</summary>
        public bool Checked
        {
            get => IsChecked;
            set => IsChecked = value;
        }

        /// <summary>The state as a WinForms check state.</summary>
        public CheckState CheckState
        {
            get => ToggleState == ToggleState.On ? CheckState.Checked : ToggleState == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked;
            set => ToggleState = value == CheckState.Checked ? ToggleState.On : value == CheckState.Indeterminate ? ToggleState.Indeterminate : ToggleState.Off;
        }

        /// <summary>Whether a click can reach Indeterminate.</summary>
        public bool IsThreeState
        {
            get => _buttonElement.IsThreeState;
            set
            {
                _buttonElement.IsThreeState = value;
                if (_native is CheckBox checkBox)
                {
                    checkBox.ThreeState = value;
                }
            }
        }

        /// <summary>The native control that does the clicking.</summary>
        protected ButtonBase NativeButton => _native;

        /// <inheritdoc />
        private protected override RadButtonElement Element => _buttonElement;

        /// <summary>
        /// Creates the native control: a check box shown as a button.
        /// </summary>
        protected virtual ButtonBase CreateNativeControl()
        {
            return new CheckBox { Appearance = Appearance.Button, TextAlign = ContentAlignment.MiddleCenter, UseVisualStyleBackColor = true };
        }

        /// <summary>
        /// Creates the main element.
        /// </summary>
        protected virtual RadToggleButtonElement CreateButtonElement()
        {
            return new RadToggleButtonElement();
        }

        /// <summary>Raises <see cref="ToggleStateChanged"/>.</summary>
        protected virtual void OnToggleStateChanged(StateChangedEventArgs e)
        {
            ToggleStateChanged?.Invoke(this, e);
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _buttonElement = CreateButtonElement();
            parent.Children.Add(_buttonElement);
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(element, e);
            if (_native != null && element == _buttonElement && e.Property != RadToggleButtonElement.ToggleStateProperty)
            {
                ApplyElement();
            }
        }

        private void ApplyElement()
        {
            var element = _buttonElement;
            _native.Image = element.Image;
            _native.ImageAlign = element.ImageAlignment;
            _native.TextImageRelation = element.TextImageRelation;
            if (_native is CheckBox checkBox && checkBox.Appearance == Appearance.Button)
            {
                _native.TextAlign = element.TextAlignment;
            }

            ApplyColors();
        }

        private void ReadNativeState()
        {
            if (_syncing)
            {
                return;
            }

            _syncing = true;
            try
            {
                if (_native is CheckBox checkBox)
                {
                    CheckState = checkBox.CheckState;
                }
                else if (_native is RadioButton radioButton)
                {
                    IsChecked = radioButton.Checked;
                }
            }
            finally
            {
                _syncing = false;
            }
        }

        private void WriteNativeState()
        {
            var wasSyncing = _syncing;
            _syncing = true;
            try
            {
                if (_native is CheckBox checkBox)
                {
                    checkBox.CheckState = CheckState;
                }
                else if (_native is RadioButton radioButton)
                {
                    radioButton.Checked = IsChecked;
                }
            }
            finally
            {
                _syncing = wasSyncing;
            }
        }
    }
}
