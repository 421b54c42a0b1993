// Stand-in for Telerik UI for WinForms: the base of the buttons whose clicking a hosted WinForms button does.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A button whose clicking a hosted WinForms button does: text, image and alignments live in its main
    /// element (GetChildAt(0)), and the text, colours and image go to the hosted button too.
    /// </summary>
    public abstract class HostedButtonControl : RadControl
    {
        /// <summary>The image.</summary>
        public Image Image
        {
            get => Element.Image;
            set => Element.Image = value;
        }

        /// <summary>Where the image sits.</summary>
        public ContentAlignment ImageAlignment
        {
            get => Element.ImageAlignment;
            set => Element.ImageAlignment = value;
        }

        /// <summary>Where the text sits.</summary>
        public ContentAlignment TextAlignment
        {
            get => Element.TextAlignment;
            set => Element.TextAlignment = value;
        }

        /// <summary>How image and text are placed against each other.</summary>
        public TextImageRelation TextImageRelation
        {
            get => Element.TextImageRelation;
            set => Element.TextImageRelation = value;
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(110, 24);

        /// <summary>The main element.</summary>
        private protected abstract RadButtonElement Element { get; }

        /// <inheritdoc />
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            HostedControl.Text = Text;
            Element.Text = Text;
        }

        /// <summary>
        /// Gives the hosted button the main element's background colour, when it has one, and its own
        /// foreground colour, when it was set.
        /// </summary>
        private protected void ApplyColors()
        {
            if (!Element.BackColor.IsEmpty)
            {
                HostedControl.BackColor = Element.BackColor;
            }

            if (Element.HasLocalValue(VisualElement.ForeColorProperty))
            {
                HostedControl.ForeColor = Element.ForeColor;
            }
        }
    }
}
