// Stand-in for Telerik UI for WinForms: the frame and title of a group box.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Draws a group box's frame with its text as title across the top line.
    /// </summary>
    public class RadGroupBoxElement : LightVisualElement
    {
        /// <summary>
        /// Creates the element with a grey frame.
        /// </summary>
        public RadGroupBoxElement()
        {
            BorderColor = Color.FromArgb(171, 171, 171);
        }

        /// <summary>
        /// Draws the frame, broken for the title, and the title.
        /// </summary>
        protected internal override void PaintOverChildren(Graphics graphics)
        {
            var bounds = ControlBoundingRectangle;
            var font = Font;
            var title = Text ?? string.Empty;
            var titleSize = title.Length > 0 ? TextRenderer.MeasureText(title, font) : Size.Empty;
            var lineY = bounds.Top + Math.Max(titleSize.Height, 2) / 2;
            using (var pen = new Pen(BorderColor))
            {
                var frame = new Rectangle(bounds.Left, lineY, bounds.Width - 1, Math.Max(0, bounds.Bottom - lineY - 1));
                graphics.DrawLine(pen, frame.Left, frame.Top, frame.Left, frame.Bottom);
                graphics.DrawLine(pen, frame.Left, frame.Bottom, frame.Right, frame.Bottom);
                graphics.DrawLine(pen, frame.Right, frame.Top, frame.Right, frame.Bottom);
                if (titleSize.IsEmpty)
                {
                    graphics.DrawLine(pen, frame.Left, frame.Top, frame.Right, frame.Top);
                }
                else
                {
                    graphics.DrawLine(pen, frame.Left, frame.Top, frame.Left + 6, frame.Top);
                    graphics.DrawLine(pen, Math.Min(frame.Right, frame.Left + 10 + titleSize.Width), frame.Top, frame.Right, frame.Top);
                }
            }

            if (!titleSize.IsEmpty)
            {
                TextRenderer.DrawText(graphics, title, font, new Point(bounds.Left + 8, bounds.Top), Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.NoPrefix);
            }
        }
    }
}
