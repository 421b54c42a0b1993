// Stand-in for Telerik UI for WinForms: the moving indicator of a waiting bar.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Draws a waiting bar: the track, an indicator that moves across it while waiting (or fills it when
    /// stretched), the stripes of <see cref="SeparatorElement"/> over the indicator, and the text.
    /// </summary>
    public class RadWaitingBarElement : LightVisualElement
    {
        private LightVisualElement _indicator;
        private WaitingBarSeparatorElement _separatorElement;
        private int _offset;

        /// <summary>The stripes over the indicator.</summary>
        public WaitingBarSeparatorElement SeparatorElement => _separatorElement;

        /// <summary>The moving indicator.</summary>
        public LightVisualElement IndicatorElement => _indicator;

        /// <summary>Whether the indicator fills the whole width instead of moving.</summary>
        public bool StretchIndicatorsHorizontally { get; set; }

        /// <summary>The width of the moving indicator, in pixels.</summary>
        public int IndicatorWidth { get; set; } = 50;

        /// <summary>Whether the text shows.</summary>
        public bool ShowText { get; set; }

        /// <summary>
        /// Moves the indicator on by the given number of pixels, wrapping at the end.
        /// </summary>
        public void Step(int pixels)
        {
            _offset += pixels;
            InvalidateMeasure();
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _indicator = new LightVisualElement { DrawFill = true, BackColor = Color.FromArgb(38, 160, 218) };
            _separatorElement = new WaitingBarSeparatorElement();
            Children.Add(_indicator);
            Children.Add(_separatorElement);
            DrawFill = true;
            DrawBorder = true;
            BackColor = SystemColors.Window;
            TextAlignment = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Places the indicator (and the stripes over it) for the current step.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            var inner = new RectangleF(1, 1, Math.Max(0, finalSize.Width - 2), Math.Max(0, finalSize.Height - 2));
            RectangleF rect;
            if (StretchIndicatorsHorizontally)
            {
                rect = inner;
            }
            else
            {
                var span = (int)inner.Width + IndicatorWidth;
                var x = span > 0 ? _offset % span - IndicatorWidth : 0;
                rect = RectangleF.Intersect(inner, new RectangleF(inner.X + x, inner.Y, IndicatorWidth, inner.Height));
            }

            _indicator.Arrange(rect);
            _separatorElement.Arrange(rect);
            return finalSize;
        }

        /// <summary>
        /// Draws the text only when ShowText is on.
        /// </summary>
        protected internal override void PaintOverChildren(Graphics graphics)
        {
            if (ShowText)
            {
                base.PaintOverChildren(graphics);
            }
        }
    }
}
