// Stand-in for Telerik UI for WinForms: the stripes drawn over a waiting bar's indicator.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Slanted stripes over the moving indicator, alternating BackColor and BackColor2, each
    /// <see cref="SeparatorWidth"/> wide.
    /// </summary>
    public class WaitingBarSeparatorElement : LightVisualElement
    {
        /// <summary>
        /// Creates the stripes.
        /// </summary>
        public WaitingBarSeparatorElement()
        {
            BackColor = Color.FromArgb(90, 255, 255, 255);
            BackColor2 = Color.Transparent;
        }

        /// <summary>The width of one stripe, in pixels.</summary>
        public int SeparatorWidth { get; set; } = 6;

        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;

        /// <summary>
        /// Draws the stripes.
        /// </summary>
        protected internal override void PaintElement(Graphics graphics)
        {
            var bounds = ControlBoundingRectangle;
            var width = Math.Max(1, SeparatorWidth);
            if (bounds.Width <= 0 || bounds.Height <= 0 || BackColor.A == 0)
            {
                return;
            }

            var clip = graphics.Clip;
            graphics.SetClip(bounds, CombineMode.Intersect);
            using (var first = new SolidBrush(BackColor))
            using (var second = new SolidBrush(BackColor2.IsEmpty ? Color.Transparent : BackColor2))
            {
                var index = 0;
                for (var x = bounds.Left - bounds.Height; x < bounds.Right; x += width, index++)
                {
                    var stripe = new[]
                    {
                        new Point(x, bounds.Bottom),
                        new Point(x + width, bounds.Bottom),
                        new Point(x + width + bounds.Height, bounds.Top),
                        new Point(x + bounds.Height, bounds.Top)
                    };
                    graphics.FillPolygon(index % 2 == 0 ? first : second, stripe);
                }
            }

            graphics.Clip = clip;
        }
    }
}
