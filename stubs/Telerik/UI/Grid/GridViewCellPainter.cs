// Stand-in for Telerik UI for WinForms: paints the cells of a grid from their elements.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.RenderingHelpers;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Draws grid cells: backgrounds, grid lines, header faces and sort arrows, check boxes, buttons,
    /// expander signs, and an element's image and text placed per its alignments.
    /// </summary>
    internal static class GridViewCellPainter
    {
        /// <summary>The background of a data row.</summary>
        public static readonly Color RowBackColor = Color.White;

        /// <summary>The background of every other row when alternating colours are on.</summary>
        public static readonly Color AlternatingRowBackColor = Color.FromArgb(242, 246, 251);

        /// <summary>The background of selected rows.</summary>
        public static readonly Color SelectedBackColor = Color.FromArgb(204, 228, 247);

        /// <summary>The colour of the grid lines.</summary>
        public static readonly Color GridLineColor = Color.FromArgb(218, 222, 228);

        /// <summary>The background of headers.</summary>
        public static readonly Color HeaderBackColor = Color.FromArgb(240, 242, 245);

        /// <summary>The line under and between headers.</summary>
        public static readonly Color HeaderLineColor = Color.FromArgb(200, 205, 212);

        private static readonly Regex HtmlTag = new Regex("<[^>]*>", RegexOptions.Compiled);

        /// <summary>Fills a rectangle.</summary>
        public static void FillBackground(Graphics graphics, Rectangle rect, Color color)
        {
            using (var brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, rect);
            }
        }

        /// <summary>Draws the right and bottom grid lines of a cell.</summary>
        public static void DrawGridLines(Graphics graphics, Rectangle rect, Color color)
        {
            using (var pen = new Pen(color))
            {
                graphics.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                graphics.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            }
        }

        /// <summary>Draws the face of a header cell.</summary>
        public static void DrawHeaderBackground(Graphics graphics, Rectangle rect, Color backColor)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            var top = backColor.IsEmpty ? Color.FromArgb(250, 251, 252) : backColor;
            var bottom = backColor.IsEmpty ? HeaderBackColor : backColor;
            using (var brush = new LinearGradientBrush(rect, top, bottom, LinearGradientMode.Vertical))
            {
                graphics.FillRectangle(brush, rect);
            }

            DrawGridLines(graphics, rect, HeaderLineColor);
        }

        /// <summary>Draws a sort arrow at the right of a header.</summary>
        public static void DrawSortGlyph(Graphics graphics, Rectangle rect, RadSortOrder order)
        {
            if (order == RadSortOrder.None || rect.Width < 12)
            {
                return;
            }

            var x = rect.Right - 12;
            var y = rect.Top + rect.Height / 2;
            var points = order == RadSortOrder.Ascending
                ? new[] { new Point(x, y + 2), new Point(x + 8, y + 2), new Point(x + 4, y - 2) }
                : new[] { new Point(x, y - 2), new Point(x + 8, y - 2), new Point(x + 4, y + 2) };
            using (var brush = new SolidBrush(Color.FromArgb(90, 96, 105)))
            {
                graphics.FillPolygon(brush, points);
            }
        }

        /// <summary>Draws a check box centred in a rectangle.</summary>
        public static void DrawCheckBox(Graphics graphics, Rectangle rect, ToggleState state, bool enabled)
        {
            const int size = 13;
            var box = new Rectangle(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
            using (var back = new SolidBrush(enabled ? Color.White : SystemColors.Control))
            using (var border = new Pen(enabled ? Color.FromArgb(112, 112, 112) : SystemColors.GrayText))
            {
                graphics.FillRectangle(back, box);
                graphics.DrawRectangle(border, box.X, box.Y, box.Width - 1, box.Height - 1);
            }

            var mark = enabled ? Color.FromArgb(33, 33, 33) : SystemColors.GrayText;
            if (state == ToggleState.On)
            {
                var smoothing = graphics.SmoothingMode;
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (var pen = new Pen(mark, 2f))
                {
                    graphics.DrawLines(pen, new[]
                    {
                        new PointF(box.X + 3, box.Y + 6.5f),
                        new PointF(box.X + 5.5f, box.Y + 9),
                        new PointF(box.X + 10, box.Y + 3.5f)
                    });
                }

                graphics.SmoothingMode = smoothing;
            }
            else if (state == ToggleState.Indeterminate)
            {
                using (var brush = new SolidBrush(mark))
                {
                    graphics.FillRectangle(brush, box.X + 3, box.Y + 3, box.Width - 6, box.Height - 6);
                }
            }
        }

        /// <summary>The rectangle of the check box drawn in a cell.</summary>
        public static Rectangle CheckBoxBounds(Rectangle rect)
        {
            const int size = 20;
            return new Rectangle(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
        }

        /// <summary>Draws the expand (+) or collapse (-) sign centred in a rectangle.</summary>
        public static void DrawExpander(Graphics graphics, Rectangle rect, bool expanded, bool enabled)
        {
            const int size = 9;
            var box = new Rectangle(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
            var color = enabled ? Color.FromArgb(96, 102, 110) : SystemColors.GrayText;
            using (var pen = new Pen(color))
            {
                graphics.FillRectangle(Brushes.White, box);
                graphics.DrawRectangle(pen, box);
                var middle = box.Y + size / 2;
                graphics.DrawLine(pen, box.X + 2, middle, box.Right - 2, middle);
                if (!expanded)
                {
                    var center = box.X + size / 2;
                    graphics.DrawLine(pen, center, box.Y + 2, center, box.Bottom - 2);
                }
            }
        }

        /// <summary>Draws the button of a command cell.</summary>
        public static void DrawButton(Graphics graphics, Rectangle rect, RadButtonElement button, Font font, Color foreColor, bool enabled)
        {
            var face = Rectangle.Inflate(rect, -2, -2);
            if (face.Width <= 0 || face.Height <= 0)
            {
                return;
            }

            var back = button.HasLocalValue(VisualElement.BackColorProperty) && !button.BackColor.IsEmpty ? button.BackColor : Color.FromArgb(236, 238, 241);
            FillBackground(graphics, face, back);
            var border = button.BorderElement;
            if (border == null || border.Width > 0)
            {
                using (var pen = new Pen(Color.FromArgb(172, 178, 186)))
                {
                    graphics.DrawRectangle(pen, face.X, face.Y, face.Width - 1, face.Height - 1);
                }
            }

            DrawContent(graphics, Rectangle.Inflate(face, -2, 0), button.Image, button.ImageAlignment, button.Text, font, foreColor, button.TextAlignment, TextImageRelation.ImageBeforeText, false, enabled);
        }

        /// <summary>
        /// Draws an image and a text in a rectangle per the relation and alignments; an image taller than the
        /// rectangle is scaled down to fit.
        /// </summary>
        public static void DrawContent(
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
            // Cells place image and text side by side only; a stacked relation draws them over each other.
            var sideBySide = relation == TextImageRelation.ImageBeforeText || relation == TextImageRelation.TextBeforeImage;
            var imageSize = image != null ? FitImage(image.Size, rect.Size) : Size.Empty;
            ElementPainter.DrawImageAndText(graphics, rect, image, imageSize, 4, imageAlignment, text, font, foreColor, textAlignment, sideBySide ? relation : TextImageRelation.Overlay, wrap, enabled);
        }

        /// <summary>The plain text of an element's text: HTML-like markup is stripped when the element renders it.</summary>
        public static string PlainText(string text, bool htmlEnabled)
        {
            if (string.IsNullOrEmpty(text) || !htmlEnabled || !text.StartsWith("<html>", StringComparison.OrdinalIgnoreCase))
            {
                return text;
            }

            return HtmlTag.Replace(text, string.Empty).Replace("&nbsp;", " ").Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">").Trim();
        }

        /// <summary>The state a check box shows for a value.</summary>
        public static ToggleState ToToggleState(object value, bool threeState)
        {
            if (value is bool flag)
            {
                return flag ? ToggleState.On : ToggleState.Off;
            }

            if (value is ToggleState state)
            {
                return state;
            }

            if (value is string text && bool.TryParse(text, out var parsed))
            {
                return parsed ? ToggleState.On : ToggleState.Off;
            }

            return threeState && (value == null || value is DBNull) ? ToggleState.Indeterminate : ToggleState.Off;
        }

        private static Size FitImage(Size image, Size area)
        {
            if (image.Height <= area.Height || image.Height == 0 || area.Height <= 0)
            {
                return image;
            }

            var width = Math.Max(1, image.Width * area.Height / image.Height);
            return new Size(width, area.Height);
        }
    }
}
