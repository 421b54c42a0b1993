// Stand-in for Telerik UI for WinForms: the element that paints its own fill, border, image and text.
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.RenderingHelpers;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// An element that paints, without primitive children, a fill (<see cref="DrawFill"/>), a border
    /// (<see cref="DrawBorder"/>), and its image and text inside its padding. Cells, visual items and panel
    /// elements derive from it.
    /// </summary>
    public class LightVisualElement : RadItem
    {
        /// <summary>The image.</summary>
        public static readonly RadProperty ImageProperty = RadProperty.Register("Image", typeof(Image), typeof(LightVisualElement), null, false, true);

        /// <summary>Where the image sits.</summary>
        public static readonly RadProperty ImageAlignmentProperty = RadProperty.Register("ImageAlignment", typeof(ContentAlignment), typeof(LightVisualElement), ContentAlignment.MiddleLeft);

        /// <summary>How the image is laid out.</summary>
        public static readonly RadProperty ImageLayoutProperty = RadProperty.Register("ImageLayout", typeof(ImageLayout), typeof(LightVisualElement), ImageLayout.None);

        /// <summary>The index of the image in an image list.</summary>
        public static readonly RadProperty ImageIndexProperty = RadProperty.Register("ImageIndex", typeof(int), typeof(LightVisualElement), -1);

        /// <summary>Where the text sits.</summary>
        public static readonly RadProperty TextAlignmentProperty = RadProperty.Register("TextAlignment", typeof(ContentAlignment), typeof(LightVisualElement), ContentAlignment.MiddleLeft);

        /// <summary>How image and text are placed against each other.</summary>
        public static readonly RadProperty TextImageRelationProperty = RadProperty.Register("TextImageRelation", typeof(TextImageRelation), typeof(LightVisualElement), TextImageRelation.Overlay, false, true);

        /// <summary>Whether long text wraps.</summary>
        public static readonly RadProperty TextWrapProperty = RadProperty.Register("TextWrap", typeof(bool), typeof(LightVisualElement), false, false, true);

        /// <summary>Whether the text is drawn.</summary>
        public static readonly RadProperty DrawTextProperty = RadProperty.Register("DrawText", typeof(bool), typeof(LightVisualElement), true);

        /// <summary>Whether the background is filled.</summary>
        public static readonly RadProperty DrawFillProperty = RadProperty.Register("DrawFill", typeof(bool), typeof(LightVisualElement), false);

        /// <summary>Whether the border is drawn.</summary>
        public static readonly RadProperty DrawBorderProperty = RadProperty.Register("DrawBorder", typeof(bool), typeof(LightVisualElement), false);

        /// <summary>The second fill colour.</summary>
        public static readonly RadProperty BackColor2Property = RadProperty.Register("BackColor2", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>The third fill colour.</summary>
        public static readonly RadProperty BackColor3Property = RadProperty.Register("BackColor3", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>The fourth fill colour.</summary>
        public static readonly RadProperty BackColor4Property = RadProperty.Register("BackColor4", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>How the fill colours are mixed.</summary>
        public static readonly RadProperty GradientStyleProperty = RadProperty.Register("GradientStyle", typeof(GradientStyles), typeof(LightVisualElement), GradientStyles.Solid);

        /// <summary>How many fill colours are used.</summary>
        public static readonly RadProperty NumberOfColorsProperty = RadProperty.Register("NumberOfColors", typeof(int), typeof(LightVisualElement), 1);

        /// <summary>The border colour.</summary>
        public static readonly RadProperty BorderColorProperty = RadProperty.Register("BorderColor", typeof(Color), typeof(LightVisualElement), Color.FromArgb(171, 171, 171));

        /// <summary>The second border colour.</summary>
        public static readonly RadProperty BorderColor2Property = RadProperty.Register("BorderColor2", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>The third border colour.</summary>
        public static readonly RadProperty BorderColor3Property = RadProperty.Register("BorderColor3", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>The fourth border colour.</summary>
        public static readonly RadProperty BorderColor4Property = RadProperty.Register("BorderColor4", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>The border width of every side.</summary>
        public static readonly RadProperty BorderWidthProperty = RadProperty.Register("BorderWidth", typeof(float), typeof(LightVisualElement), 1f);

        /// <summary>How the border sides are drawn.</summary>
        public static readonly RadProperty BorderBoxStyleProperty = RadProperty.Register("BorderBoxStyle", typeof(BorderBoxStyle), typeof(LightVisualElement), BorderBoxStyle.SingleBorder);

        /// <summary>How the border colours are mixed.</summary>
        public static readonly RadProperty BorderGradientStyleProperty = RadProperty.Register("BorderGradientStyle", typeof(GradientStyles), typeof(LightVisualElement), GradientStyles.Solid);

        /// <summary>The left border width (FourBorders).</summary>
        public static readonly RadProperty BorderLeftWidthProperty = RadProperty.Register("BorderLeftWidth", typeof(float), typeof(LightVisualElement), 1f);

        /// <summary>The top border width (FourBorders).</summary>
        public static readonly RadProperty BorderTopWidthProperty = RadProperty.Register("BorderTopWidth", typeof(float), typeof(LightVisualElement), 1f);

        /// <summary>The right border width (FourBorders).</summary>
        public static readonly RadProperty BorderRightWidthProperty = RadProperty.Register("BorderRightWidth", typeof(float), typeof(LightVisualElement), 1f);

        /// <summary>The bottom border width (FourBorders).</summary>
        public static readonly RadProperty BorderBottomWidthProperty = RadProperty.Register("BorderBottomWidth", typeof(float), typeof(LightVisualElement), 1f);

        /// <summary>The left border colour (FourBorders); empty takes BorderColor.</summary>
        public static readonly RadProperty BorderLeftColorProperty = RadProperty.Register("BorderLeftColor", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>The top border colour (FourBorders); empty takes BorderColor.</summary>
        public static readonly RadProperty BorderTopColorProperty = RadProperty.Register("BorderTopColor", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>The right border colour (FourBorders); empty takes BorderColor.</summary>
        public static readonly RadProperty BorderRightColorProperty = RadProperty.Register("BorderRightColor", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>The bottom border colour (FourBorders); empty takes BorderColor.</summary>
        public static readonly RadProperty BorderBottomColorProperty = RadProperty.Register("BorderBottomColor", typeof(Color), typeof(LightVisualElement), Color.Empty);

        /// <summary>The image.</summary>
        public Image Image
        {
            get => (Image)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        /// <summary>Where the image sits.</summary>
        public ContentAlignment ImageAlignment
        {
            get => (ContentAlignment)GetValue(ImageAlignmentProperty);
            set => SetValue(ImageAlignmentProperty, value);
        }

        /// <summary>How the image is laid out.</summary>
        public ImageLayout ImageLayout
        {
            get => (ImageLayout)GetValue(ImageLayoutProperty);
            set => SetValue(ImageLayoutProperty, value);
        }

        /// <summary>The index of the image in an image list.</summary>
        public int ImageIndex
        {
            get => (int)GetValue(ImageIndexProperty);
            set => SetValue(ImageIndexProperty, value);
        }

        /// <summary>Where the text sits.</summary>
        public ContentAlignment TextAlignment
        {
            get => (ContentAlignment)GetValue(TextAlignmentProperty);
            set => SetValue(TextAlignmentProperty, value);
        }

        /// <summary>How image and text are placed against each other.</summary>
        public TextImageRelation TextImageRelation
        {
            get => (TextImageRelation)GetValue(TextImageRelationProperty);
            set => SetValue(TextImageRelationProperty, value);
        }

        /// <summary>Whether long text wraps.</summary>
        public bool TextWrap
        {
            get => (bool)GetValue(TextWrapProperty);
            set => SetValue(TextWrapProperty, value);
        }

        /// <summary>Whether the text is drawn.</summary>
        public bool DrawText
        {
            get => (bool)GetValue(DrawTextProperty);
            set => SetValue(DrawTextProperty, value);
        }

        /// <summary>Whether the background is filled with BackColor.</summary>
        public bool DrawFill
        {
            get => (bool)GetValue(DrawFillProperty);
            set => SetValue(DrawFillProperty, value);
        }

        /// <summary>Whether the border is drawn.</summary>
        public bool DrawBorder
        {
            get => (bool)GetValue(DrawBorderProperty);
            set => SetValue(DrawBorderProperty, value);
        }

        /// <summary>The second fill colour.</summary>
        public Color BackColor2
        {
            get => (Color)GetValue(BackColor2Property);
            set => SetValue(BackColor2Property, value);
        }

        /// <summary>The third fill colour.</summary>
        public Color BackColor3
        {
            get => (Color)GetValue(BackColor3Property);
            set => SetValue(BackColor3Property, value);
        }

        /// <summary>The fourth fill colour.</summary>
        public Color BackColor4
        {
            get => (Color)GetValue(BackColor4Property);
            set => SetValue(BackColor4Property, value);
        }

        /// <summary>How the fill colours are mixed.</summary>
        public GradientStyles GradientStyle
        {
            get => (GradientStyles)GetValue(GradientStyleProperty);
            set => SetValue(GradientStyleProperty, value);
        }

        /// <summary>How many fill colours are used.</summary>
        public int NumberOfColors
        {
            get => (int)GetValue(NumberOfColorsProperty);
            set => SetValue(NumberOfColorsProperty, value);
        }

        /// <summary>The border colour.</summary>
        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        /// <summary>The second border colour.</summary>
        public Color BorderColor2
        {
            get => (Color)GetValue(BorderColor2Property);
            set => SetValue(BorderColor2Property, value);
        }

        /// <summary>The third border colour.</summary>
        public Color BorderColor3
        {
            get => (Color)GetValue(BorderColor3Property);
            set => SetValue(BorderColor3Property, value);
        }

        /// <summary>The fourth border colour.</summary>
        public Color BorderColor4
        {
            get => (Color)GetValue(BorderColor4Property);
            set => SetValue(BorderColor4Property, value);
        }

        /// <summary>The border width of every side.</summary>
        public float BorderWidth
        {
            get => (float)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        /// <summary>How the border sides are drawn.</summary>
        public BorderBoxStyle BorderBoxStyle
        {
            get => (BorderBoxStyle)GetValue(BorderBoxStyleProperty);
            set => SetValue(BorderBoxStyleProperty, value);
        }

        /// <summary>How the border colours are mixed.</summary>
        public GradientStyles BorderGradientStyle
        {
            get => (GradientStyles)GetValue(BorderGradientStyleProperty);
            set => SetValue(BorderGradientStyleProperty, value);
        }

        /// <summary>The left border width (FourBorders).</summary>
        public float BorderLeftWidth
        {
            get => (float)GetValue(BorderLeftWidthProperty);
            set => SetValue(BorderLeftWidthProperty, value);
        }

        /// <summary>The top border width (FourBorders).</summary>
        public float BorderTopWidth
        {
            get => (float)GetValue(BorderTopWidthProperty);
            set => SetValue(BorderTopWidthProperty, value);
        }

        /// <summary>The right border width (FourBorders).</summary>
        public float BorderRightWidth
        {
            get => (float)GetValue(BorderRightWidthProperty);
            set => SetValue(BorderRightWidthProperty, value);
        }

        /// <summary>The bottom border width (FourBorders).</summary>
        public float BorderBottomWidth
        {
            get => (float)GetValue(BorderBottomWidthProperty);
            set => SetValue(BorderBottomWidthProperty, value);
        }

        /// <summary>The left border colour (FourBorders); empty takes BorderColor.</summary>
        public Color BorderLeftColor
        {
            get => (Color)GetValue(BorderLeftColorProperty);
            set => SetValue(BorderLeftColorProperty, value);
        }

        /// <summary>The top border colour (FourBorders); empty takes BorderColor.</summary>
        public Color BorderTopColor
        {
            get => (Color)GetValue(BorderTopColorProperty);
            set => SetValue(BorderTopColorProperty, value);
        }

        /// <summary>The right border colour (FourBorders); empty takes BorderColor.</summary>
        public Color BorderRightColor
        {
            get => (Color)GetValue(BorderRightColorProperty);
            set => SetValue(BorderRightColorProperty, value);
        }

        /// <summary>The bottom border colour (FourBorders); empty takes BorderColor.</summary>
        public Color BorderBottomColor
        {
            get => (Color)GetValue(BorderBottomColorProperty);
            set => SetValue(BorderBottomColorProperty, value);
        }

        /// <summary>
        /// Whether HTML-like markup in the text is drawn as written; when off, a text that starts with &lt;html&gt;
        /// is drawn as its plain text (the markup's styling is not applied).
        /// </summary>
        public bool DisableHTMLRendering { get; set; } = true;

        /// <summary>
        /// The content measured: image and text (wrapped to the available width), or the children, whichever is larger.
        /// </summary>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            var children = base.MeasureOverride(availableSize);
            var content = ElementPainter.MeasureImageAndText(
                Image,
                DrawText ? GridViewCellPainter.PlainText(Text, !DisableHTMLRendering) : null,
                Font,
                TextImageRelation,
                TextWrap,
                (int)availableSize.Width);
            return new SizeF(Math.Max(children.Width, content.Width), Math.Max(children.Height, content.Height));
        }

        /// <summary>
        /// Paints the fill and the border, under the children.
        /// </summary>
        protected internal override void PaintElement(Graphics graphics)
        {
            var rect = ControlBoundingRectangle;
            if (DrawFill)
            {
                ElementPainter.Fill(graphics, rect, BackColor, BackColor2, GradientStyle, NumberOfColors);
            }

            if (DrawBorder)
            {
                ElementPainter.DrawBorder(
                    graphics,
                    rect,
                    BorderBoxStyle,
                    BorderWidth,
                    BorderLeftWidth,
                    BorderTopWidth,
                    BorderRightWidth,
                    BorderBottomWidth,
                    BorderColor,
                    BorderLeftColor,
                    BorderTopColor,
                    BorderRightColor,
                    BorderBottomColor);
            }
        }

        /// <summary>
        /// Paints the image and text inside the padding, over the children (so over fill and border primitives).
        /// </summary>
        protected internal override void PaintOverChildren(Graphics graphics)
        {
            var rect = ControlBoundingRectangle;
            var padding = Padding + BorderThickness;
            var content = new Rectangle(
                rect.X + padding.Left,
                rect.Y + padding.Top,
                rect.Width - padding.Horizontal,
                rect.Height - padding.Vertical);
            ElementPainter.DrawImageAndText(
                graphics,
                content,
                Image,
                ImageAlignment,
                DrawText ? GridViewCellPainter.PlainText(Text, !DisableHTMLRendering) : null,
                Font,
                ForeColor,
                TextAlignment,
                TextImageRelation,
                TextWrap,
                Enabled);
        }
    }
}
