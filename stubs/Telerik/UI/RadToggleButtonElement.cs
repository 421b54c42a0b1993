// Stand-in for Telerik UI for WinForms: the element of a button that stays pressed: on, off or in between.
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A button element with a state (<see cref="ToggleState"/>); a click moves Off to On, On to Off (or to
    /// Indeterminate when <see cref="IsThreeState"/>), Indeterminate to Off.
    /// </summary>
    public class RadToggleButtonElement : RadButtonElement
    {
        /// <summary>The state.</summary>
        public static readonly RadProperty ToggleStateProperty = RadProperty.Register("ToggleState", typeof(ToggleState), typeof(RadToggleButtonElement), ToggleState.Off);

        /// <summary>Raised when the state changed.</summary>
        public event StateChangedEventHandler ToggleStateChanged;

        /// <summary>The state.</summary>
        public ToggleState ToggleState
        {
            get => (ToggleState)GetValue(ToggleStateProperty);
            set => SetValue(ToggleStateProperty, value);
        }

        /// <summary>Whether the state is On.</summary>
        public bool IsChecked
        {
            get => ToggleState == ToggleState.On;
            set => ToggleState = value ? ToggleState.On : ToggleState.Off;
        }

        /// <summary>Whether a click can reach Indeterminate.</summary>
        public bool IsThreeState { get; set; }

        /// <inheritdoc />
        protected override void OnClick(EventArgs e)
        {
            switch (ToggleState)
            {
                case ToggleState.Off:
                    ToggleState = ToggleState.On;
                    break;
                case ToggleState.On:
                    ToggleState = IsThreeState ? ToggleState.Indeterminate : ToggleState.Off;
                    break;
                default:
                    ToggleState = ToggleState.Off;
                    break;
            }

            base.OnClick(e);
        }

        /// <inheritdoc />
        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ToggleStateProperty)
            {
                ToggleStateChanged?.Invoke(this, new StateChangedEventArgs((ToggleState)e.NewValue));
            }
        }
    }
}
