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
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                    return flags | TextFormatFlags.Top | TextFormatFlags.Left;
                case ContentAlignment.TopCenter:
                    return flags | TextFormatFlags.Top | TextFormatFlags.HorizontalCenter;
                case ContentAlignment.TopRight:
                    return flags | TextFormatFlags.Top | TextFormatFlags.Right;
                case ContentAlignment.MiddleCenter:
                    return flags | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
                case ContentAlignment.MiddleRight:
                    return flags | TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
                case ContentAlignment.BottomLeft:
                    return flags | TextFormatFlags.Bottom | TextFormatFlags.Left;
                case ContentAlignment.BottomCenter:
                    return flags | TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                case ContentAlignment.BottomRight:
                    return flags | TextFormatFlags.Bottom | TextFormatFlags.Right;
                default:
                    return flags | TextFormatFlags.VerticalCenter | TextFormatFlags.Left;
            }
        }

        /// <summary>
        /// Places a size within a rectangle per a content alignment.
        /// </summary>
        public static Rectangle Align(Rectangle rect, Size size, ContentAlignment alignment)
        {
            int x;
            int y;
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    x = rect.X + (rect.Width - size.Width) / 2;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    x = rect.Right - size.Width;
                    break;
                default:
                    x = rect.X;
                    break;
            }

            switch (alignment)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    y = rect.Y + (rect.Height - size.Height) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = rect.Bottom - size.Height;
                    break;
                default:
                    y = rect.Y;
                    break;
            }

            return new Rectangle(x, y, size.Width, size.Height);
        }

        private static ContentAlignment VerticalOnly(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    return ContentAlignment.TopLeft;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    return ContentAlignment.BottomLeft;
                default:
                    return ContentAlignment.MiddleLeft;
            }
        }

        private static ContentAlignment HorizontalOnly(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    return ContentAlignment.TopLeft;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    return ContentAlignment.TopRight;
                default:
                    return ContentAlignment.TopCenter;
            }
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
