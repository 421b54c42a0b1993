// Stand-in for Telerik UI for WinForms: the drawing routines elements paint themselves with.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Telerik.WinControls.RenderingHelpers
{
    /// <summary>
    /// Draws fills, borders, images and text for elements.
    /// </summary>
    public static class ElementPainter
    {
        private const int ImageTextGap = 3;
        private const ContentAlignment AnyTop = ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight;
        private const ContentAlignment AnyMiddle = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;
        private const ContentAlignment AnyBottom = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;
        private const ContentAlignment AnyLeft = ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft;
        private const ContentAlignment AnyCenter = ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter;
        private const ContentAlignment AnyRight = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;

        /// <summary>
        /// Fills a rectangle with one colour, or with a vertical gradient of two for a non-solid style.
        /// Nothing is drawn for an empty or transparent first colour.
        /// </summary>
        public static void Fill(Graphics graphics, Rectangle rect, Color color, Color color2, GradientStyles style, int numberOfColors)
        {
            if (rect.Width <= 0 || rect.Height <= 0 || color.IsEmpty || color.A == 0)
            {
                return;
            }

            if (style == GradientStyles.Solid || numberOfColors < 2 || color2.IsEmpty)
            {
                using (var brush = new SolidBrush(color))
                {
                    graphics.FillRectangle(brush, rect);
                }

                return;
            }

            // In this stub every non-solid style, whichever it is, is drawn as the same vertical
            // two-colour linear gradient from the first to the second colour, and any third or
            // fourth colour is never used. Telerik's own fill paints styles such as Radial or
            // Glass in their own ways and can blend up to four colours.
            using (var brush = new LinearGradientBrush(rect, color, color2, LinearGradientMode.Vertical))
            {
                graphics.FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// Draws a border inside a rectangle: one width and colour for all sides (SingleBorder,
        /// OuterInnerBorders), or a width and colour per side (FourBorders; an empty side colour takes the
        /// main colour).
        /// </summary>
        public static void DrawBorder(
            Graphics graphics,
            Rectangle rect,
            BorderBoxStyle style,
            float width,
            float leftWidth,
            float topWidth,
            float rightWidth,
            float bottomWidth,
            Color color,
            Color leftColor,
            Color topColor,
            Color rightColor,
            Color bottomColor)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            if (style != BorderBoxStyle.FourBorders)
            {
                leftWidth = topWidth = rightWidth = bottomWidth = width;
                leftColor = topColor = rightColor = bottomColor = color;
            }

            FillStrip(graphics, leftColor.IsEmpty ? color : leftColor, new RectangleF(rect.Left, rect.Top, leftWidth, rect.Height));
            FillStrip(graphics, topColor.IsEmpty ? color : topColor, new RectangleF(rect.Left, rect.Top, rect.Width, topWidth));
            FillStrip(graphics, rightColor.IsEmpty ? color : rightColor, new RectangleF(rect.Right - rightWidth, rect.Top, rightWidth, rect.Height));
            FillStrip(graphics, bottomColor.IsEmpty ? color : bottomColor, new RectangleF(rect.Left, rect.Bottom - bottomWidth, rect.Width, bottomWidth));
            if (style == BorderBoxStyle.OuterInnerBorders && width > 0)
            {
                var inner = Rectangle.Inflate(rect, -(int)Math.Ceiling(width * 2), -(int)Math.Ceiling(width * 2));
                DrawBorder(graphics, inner, BorderBoxStyle.SingleBorder, width, 0, 0, 0, 0, ControlPaint.Light(color), Color.Empty, Color.Empty, Color.Empty, Color.Empty);
            }
        }

        /// <summary>
        /// The size an image and a text take side by side or stacked, per the relation.
        /// </summary>
        public static Size MeasureImageAndText(Image image, string text, Font font, TextImageRelation relation, bool wrap, int maxWidth)
        {
            var textSize = Size.Empty;
            if (!string.IsNullOrEmpty(text))
            {
                var flags = TextFormatFlags.NoPrefix | (wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
                textSize = TextRenderer.MeasureText(text, font, new Size(wrap && maxWidth > 0 ? maxWidth : int.MaxValue, int.MaxValue), flags);
            }

            var imageSize = image?.Size ?? Size.Empty;
            if (imageSize.IsEmpty)
            {
                return textSize;
            }

            if (textSize.IsEmpty)
            {
                return imageSize;
            }

            switch (relation)
            {
                case TextImageRelation.ImageBeforeText:
                case TextImageRelation.TextBeforeImage:
                    return new Size(imageSize.Width + ImageTextGap + textSize.Width, Math.Max(imageSize.Height, textSize.Height));
                case TextImageRelation.ImageAboveText:
                case TextImageRelation.TextAboveImage:
                    return new Size(Math.Max(imageSize.Width, textSize.Width), imageSize.Height + ImageTextGap + textSize.Height);
                default:
                    return new Size(Math.Max(imageSize.Width, textSize.Width), Math.Max(imageSize.Height, textSize.Height));
            }
        }

        /// <summary>
        /// Draws an image and a text in a rectangle, placed per the relation and aligned per the alignments.
        /// </summary>
        public static void DrawImageAndText(
            Graphics graphics,
            Rectangle rect,
            Image image,
            ContentAlignment imageAlignment,
            string text,
            Font font,
            Color foreColor,
            ContentAlignment textAlignment,
            TextImageRelation relation,
            bool wrap,
            bool enabled)
        {
            DrawImageAndText(graphics, rect, image, image?.Size ?? Size.Empty, ImageTextGap, imageAlignment, text, font, foreColor, textAlignment, relation, wrap, enabled);
        }

        /// <summary>
        /// Draws an image at the given size and a text in a rectangle, <paramref name="gap"/> pixels apart,
        /// placed per the relation and aligned per the alignments.
        /// </summary>
        internal static void DrawImageAndText(
            Graphics graphics,
            Rectangle rect,
            Image image,
            Size imageSize,
            int gap,
            ContentAlignment imageAlignment,
            string text,
            Font font,
            Color foreColor,
            ContentAlignment textAlignment,
            TextImageRelation relation,
            bool wrap,
            bool enabled)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            var hasText = !string.IsNullOrEmpty(text);
            var imageRect = Rectangle.Empty;
            var textRect = rect;
            if (image != null)
            {
                switch (hasText ? relation : TextImageRelation.Overlay)
                {
                    case TextImageRelation.ImageBeforeText:
                        imageRect = Align(new Rectangle(rect.X, rect.Y, imageSize.Width, rect.Height), imageSize, VerticalOnly(imageAlignment));
                        textRect = new Rectangle(imageRect.Right + gap, rect.Y, Math.Max(0, rect.Right - imageRect.Right - gap), rect.Height);
                        break;
                    case TextImageRelation.TextBeforeImage:
                        imageRect = Align(new Rectangle(rect.Right - imageSize.Width, rect.Y, imageSize.Width, rect.Height), imageSize, VerticalOnly(imageAlignment));
                        textRect = new Rectangle(rect.X, rect.Y, Math.Max(0, imageRect.Left - gap - rect.X), rect.Height);
                        break;
                    case TextImageRelation.ImageAboveText:
                        imageRect = Align(new Rectangle(rect.X, rect.Y, rect.Width, imageSize.Height), imageSize, HorizontalOnly(imageAlignment));
                        textRect = new Rectangle(rect.X, imageRect.Bottom + gap, rect.Width, Math.Max(0, rect.Bottom - imageRect.Bottom - gap));
                        break;
                    case TextImageRelation.TextAboveImage:
                        imageRect = Align(new Rectangle(rect.X, rect.Bottom - imageSize.Height, rect.Width, imageSize.Height), imageSize, HorizontalOnly(imageAlignment));
                        textRect = new Rectangle(rect.X, rect.Y, rect.Width, Math.Max(0, imageRect.Top - gap - rect.Y));
                        break;
                    default:
                        imageRect = Align(rect, imageSize, imageAlignment);
                        break;
                }

                if (enabled)
                {
                    graphics.DrawImage(image, imageRect);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(graphics, image, imageRect.X, imageRect.Y, Color.Transparent);
                }
            }

            if (hasText && textRect.Width > 0 && textRect.Height > 0)
            {
                var color = enabled ? foreColor : SystemColors.GrayText;
                TextRenderer.DrawText(graphics, text, font, textRect, color, GetTextFormatFlags(textAlignment, wrap));
            }
        }

        /// <summary>
        /// The text flags that place text per a content alignment, wrapped or on one line with an ellipsis.
        /// </summary>
        public static TextFormatFlags GetTextFormatFlags(ContentAlignment alignment, bool wrap)
        {
            var flags = TextFormatFlags.NoPrefix | (wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            var vertical = (alignment & AnyTop) != 0 ? TextFormatFlags.Top : (alignment & AnyBottom) != 0 ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
            var horizontal = (alignment & AnyCenter) != 0 ? TextFormatFlags.HorizontalCenter : (alignment & AnyRight) != 0 ? TextFormatFlags.Right : TextFormatFlags.Left;
            return flags | vertical | horizontal;
        }

        /// <summary>
        /// Places a size within a rectangle per a content alignment.
        /// </summary>
        public static Rectangle Align(Rectangle rect, Size size, ContentAlignment alignment)
        {
            var x = rect.X + Offset(rect.Width - size.Width, alignment, AnyCenter, AnyRight);
            var y = rect.Y + Offset(rect.Height - size.Height, alignment, AnyMiddle, AnyBottom);
            return new Rectangle(x, y, size.Width, size.Height);
        }

        /// <summary>
        /// How far into the spare room along one axis an aligned size starts: none at the start, half in the
        /// middle, all of it at the end.
        /// </summary>
        private static int Offset(int room, ContentAlignment alignment, ContentAlignment middle, ContentAlignment end)
        {
            return (alignment & end) != 0 ? room : (alignment & middle) != 0 ? room / 2 : 0;
        }

        private static ContentAlignment VerticalOnly(ContentAlignment alignment)
        {
            return (alignment & AnyTop) != 0 ? ContentAlignment.TopLeft : (alignment & AnyBottom) != 0 ? ContentAlignment.BottomLeft : ContentAlignment.MiddleLeft;
        }

        private static ContentAlignment HorizontalOnly(ContentAlignment alignment)
        {
            return (alignment & AnyLeft) != 0 ? ContentAlignment.TopLeft : (alignment & AnyRight) != 0 ? ContentAlignment.TopRight : ContentAlignment.TopCenter;
        }

        private static void FillStrip(Graphics graphics, Color color, RectangleF strip)
        {
            if (strip.Width <= 0 || strip.Height <= 0 || color.IsEmpty || color.A == 0)
            {
                return;
            }

            using (var brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, strip);
            }
        }
    }
}
