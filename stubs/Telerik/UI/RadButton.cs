// Stand-in for Telerik UI for WinForms: the push button.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A push button: a hosted WinForms button does the work (focus, keys, default button look). Image,
    /// alignments, colours and font come from <see cref="ButtonElement"/> (GetChildAt(0)); a zero-width or
    /// collapsed border gives a flat button. As an <see cref="IButtonControl"/> it serves as a form's
    /// AcceptButton or CancelButton, and a click sets the form's DialogResult to <see cref="DialogResult"/>.
    /// </summary>
    public class RadButton : HostedButtonControl, IButtonControl
    {
        private readonly Button _button;
        private RadButtonElement _buttonElement;
        private Size _imageScalingSize;

        /// <summary>
        /// Creates the button.
        /// </summary>
        public RadButton()
        {
            _button = new Button { UseVisualStyleBackColor = true, TextImageRelation = TextImageRelation.Overlay };
            HostControl(_button);
            ApplyElement();
        }

        /// <summary>The button's main element.</summary>
        [Browsable(false)]
        public RadButtonElement ButtonElement => _buttonElement;

        /// <summary>The result a click gives the form.</summary>
        public DialogResult DialogResult { get; set; }

        /// <summary>The size the image is drawn at; empty keeps its own size.</summary>
        public Size ImageScalingSize
        {
            get => _imageScalingSize;
            set
            {
                _imageScalingSize = value;
                ApplyImage();
            }
        }

        /// <inheritdoc />
        private protected override RadButtonElement Element => _buttonElement;

        /// <summary>
        /// Shows or drops the look of the form's default button.
        /// </summary>
        public void NotifyDefault(bool value)
        {
            _button.NotifyDefault(value);
        }

        /// <summary>
        /// Clicks the button, if it can be clicked.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled && Visible)
            {
                OnClick(EventArgs.Empty);
            }
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _buttonElement = new RadButtonElement();
            parent.Children.Add(_buttonElement);
        }

        /// <summary>
        /// Sets the form's DialogResult, then raises Click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (DialogResult != DialogResult.None)
            {
                var form = FindForm();
                if (form != null)
                {
                    form.DialogResult = DialogResult;
                }
            }

            base.OnClick(e);
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(element, e);
            if (_button != null && (element == _buttonElement || element == _buttonElement.BorderElement))
            {
                ApplyElement();
            }
        }

        private void ApplyElement()
        {
            var element = _buttonElement;
            ApplyImage();
            _button.ImageAlign = element.ImageAlignment;
            _button.TextAlign = element.TextAlignment;
            _button.TextImageRelation = element.TextImageRelation;
            ApplyColors();

            if (element.HasLocalValue(VisualElement.FontProperty))
            {
                _button.Font = element.Font;
            }

            var border = element.BorderElement;
            var flat = border.Visibility != ElementVisibility.Visible || border.Width <= 0;
            _button.FlatStyle = flat ? FlatStyle.Flat : FlatStyle.Standard;
            if (flat)
            {
                _button.FlatAppearance.BorderSize = 0;
            }
        }

        private void ApplyImage()
        {
            var image = _buttonElement.Image;
            if (image != null && !_imageScalingSize.IsEmpty && image.Size != _imageScalingSize)
            {
                image = new Bitmap(image, _imageScalingSize);
            }

            _button.Image = image;
        }
    }
}
