// Stand-in for Telerik UI for WinForms: the label.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A label that draws its <see cref="LabelElement"/> (GetChildAt(0)): text and image per the alignments,
    /// wrapped when <see cref="TextWrap"/> is on, inside the control's Padding. With AutoSize on (the default)
    /// it takes the size its text needs, wrapping within MaximumSize's width.
    /// </summary>
    public class RadLabel : RadControl
    {
        private RadLabelElement _labelElement;

        /// <summary>
        /// Creates the label, sized to its text.
        /// </summary>
        public RadLabel()
        {
            SetStyle(ControlStyles.Selectable, false);
            AutoSize = true;
        }

        /// <summary>The label's main element.</summary>
        [Browsable(false)]
        public RadLabelElement LabelElement => _labelElement;

        /// <summary>Whether the label takes the size of its text.</summary>
        [DefaultValue(true)]
        public override bool AutoSize
        {
            get => base.AutoSize;
            set
            {
                base.AutoSize = value;
                AdjustSize();
            }
        }

        /// <summary>How the label sizes itself when AutoSize is on.</summary>
        public RadAutoSizeMode AutoSizeMode { get; set; } = RadAutoSizeMode.WrapAroundChildren;

        /// <summary>Where the label element sits in the control.</summary>
        public ContentAlignment Alignment
        {
            get => _labelElement.Alignment;
            set => _labelElement.Alignment = value;
        }

        /// <summary>Where the text sits.</summary>
        public ContentAlignment TextAlignment
        {
            get => _labelElement.TextAlignment;
            set => _labelElement.TextAlignment = value;
        }

        /// <summary>The image.</summary>
        public Image Image
        {
            get => _labelElement.Image;
            set => _labelElement.Image = value;
        }

        /// <summary>Where the image sits.</summary>
        public ContentAlignment ImageAlignment
        {
            get => _labelElement.ImageAlignment;
            set => _labelElement.ImageAlignment = value;
        }

        /// <summary>How image and text are placed against each other.</summary>
        public TextImageRelation TextImageRelation
        {
            get => _labelElement.TextImageRelation;
            set => _labelElement.TextImageRelation = value;
        }

        /// <summary>Whether long text wraps.</summary>
        public bool TextWrap
        {
            get => _labelElement.TextWrap;
            set => _labelElement.TextWrap = value;
        }

        /// <summary>Whether an ampersand marks a mnemonic (kept; the text is drawn as written).</summary>
        public bool UseMnemonic { get; set; } = true;

        /// <summary>Whether the border shows.</summary>
        public bool BorderVisible
        {
            get => _labelElement.LabelBorder.Visibility == ElementVisibility.Visible;
            set => _labelElement.LabelBorder.Visibility = value ? ElementVisibility.Visible : ElementVisibility.Collapsed;
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(100, 18);

        /// <summary>
        /// The size the text and image need, plus padding, wrapped within MaximumSize's width.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            var padding = Padding + RootElement.Padding + _labelElement.Padding;
            var maxWidth = MaximumSize.Width > 0 ? MaximumSize.Width - padding.Horizontal : 0;
            var content = RenderingHelpers.ElementPainter.MeasureImageAndText(
                _labelElement.Image,
                GridViewCellPainter.PlainText(Text, !_labelElement.DisableHTMLRendering),
                Font,
                _labelElement.TextImageRelation,
                _labelElement.TextWrap,
                maxWidth);
            var size = new Size(content.Width + padding.Horizontal, content.Height + padding.Vertical);
            if (MaximumSize.Width > 0)
            {
                size.Width = Math.Min(size.Width, MaximumSize.Width);
            }

            if (MaximumSize.Height > 0)
            {
                size.Height = Math.Min(size.Height, MaximumSize.Height);
            }

            return new Size(Math.Max(size.Width, MinimumSize.Width), Math.Max(size.Height, MinimumSize.Height));
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _labelElement = new RadLabelElement();
            parent.Children.Add(_labelElement);
        }

        /// <summary>
        /// Lays the elements out inside the control's Padding.
        /// </summary>
        protected override void ArrangeElements()
        {
            var rect = Rectangle.Intersect(ClientRectangle, new Rectangle(
                Padding.Left,
                Padding.Top,
                ClientSize.Width - Padding.Horizontal,
                ClientSize.Height - Padding.Vertical));
            RootElement.Measure(rect.Size);
            RootElement.Arrange(rect);
        }

        /// <inheritdoc />
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _labelElement.Text = Text;
            AdjustSize();
        }

        /// <inheritdoc />
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AdjustSize();
        }

        /// <inheritdoc />
        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            AdjustSize();
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(element, e);
            if (e.Property.AffectsLayout)
            {
                AdjustSize();
            }
        }

        private void AdjustSize()
        {
            if (_labelElement == null || !AutoSize || Dock == DockStyle.Fill)
            {
                return;
            }

            var preferred = GetPreferredSize(Size.Empty);
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                Height = preferred.Height;
            }
            else if (Dock == DockStyle.Left || Dock == DockStyle.Right)
            {
                Width = preferred.Width;
            }
            else
            {
                Size = preferred;
            }
        }
    }
}
