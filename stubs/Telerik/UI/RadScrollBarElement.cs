// Stand-in for Telerik UI for WinForms: the scroll bar element of the lists, trees and grids.
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A scroll bar: a position (<see cref="Value"/>) between <see cref="Minimum"/> and <see cref="Maximum"/>
    /// (less a page, <see cref="LargeChange"/>). Child 0 is its border, child 1 its fill (FillPrimitive), child 2
    /// the thumb. The control that owns it scrolls its view on <see cref="ValueChanged"/> and hides its native
    /// scroll bar when the element is collapsed.
    /// </summary>
    public class RadScrollBarElement : RadItem
    {
        private BorderPrimitive _border;
        private FillPrimitive _fill;
        private LightVisualElement _thumb;
        private int _minimum;
        private int _maximum = 100;
        private int _value;
        private int _smallChange = 1;
        private int _largeChange = 10;

        /// <summary>Raised when the position changes.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Raised when the position is changed by a scroll step.</summary>
        public event ScrollEventHandler Scroll;

        /// <summary>Whether the bar runs across (Horizontal) or down (Vertical).</summary>
        public ScrollType ScrollType { get; set; } = ScrollType.Vertical;

        /// <summary>The smallest position.</summary>
        public int Minimum
        {
            get => _minimum;
            set
            {
                _minimum = value;
                Value = _value;
            }
        }

        /// <summary>The largest position plus one page.</summary>
        public int Maximum
        {
            get => _maximum;
            set
            {
                _maximum = value;
                Value = _value;
            }
        }

        /// <summary>The step of a small scroll.</summary>
        public int SmallChange
        {
            get => _smallChange;
            set => _smallChange = value;
        }

        /// <summary>The step of a large scroll (one page).</summary>
        public int LargeChange
        {
            get => _largeChange;
            set
            {
                _largeChange = value;
                Value = _value;
            }
        }

        /// <summary>The position, kept within Minimum and Maximum less a page.</summary>
        public int Value
        {
            get => _value;
            set
            {
                var clamped = Math.Max(_minimum, Math.Min(value, Math.Max(_minimum, _maximum - _largeChange + 1)));
                if (clamped == _value)
                {
                    return;
                }

                _value = clamped;
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The fill (child 1).</summary>
        public FillPrimitive FillElement => _fill;

        /// <summary>The border (child 0).</summary>
        public BorderPrimitive BorderElement => _border;

        /// <summary>The thumb (child 2).</summary>
        public LightVisualElement ThumbElement => _thumb;

        /// <summary>
        /// Scrolls forward by the given number of small steps.
        /// </summary>
        public void PerformSmallIncrement(int numSteps)
        {
            Step(numSteps * _smallChange, ScrollEventType.SmallIncrement);
        }

        /// <summary>
        /// Scrolls back by the given number of small steps.
        /// </summary>
        public void PerformSmallDecrement(int numSteps)
        {
            Step(-numSteps * _smallChange, ScrollEventType.SmallDecrement);
        }

        /// <summary>
        /// Scrolls forward by the given number of pages.
        /// </summary>
        public void PerformLargeIncrement(int numSteps)
        {
            Step(numSteps * _largeChange, ScrollEventType.LargeIncrement);
        }

        /// <summary>
        /// Scrolls back by the given number of pages.
        /// </summary>
        public void PerformLargeDecrement(int numSteps)
        {
            Step(-numSteps * _largeChange, ScrollEventType.LargeDecrement);
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _border = new BorderPrimitive();
            _fill = new FillPrimitive { BackColor = SystemColors.ControlLight };
            _thumb = new LightVisualElement { DrawFill = true, BackColor = SystemColors.ControlDark };
            Children.Add(_border);
            Children.Add(_fill);
            Children.Add(_thumb);
        }

        /// <summary>
        /// Places the thumb for the position.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            _border.Arrange(new RectangleF(PointF.Empty, finalSize));
            _fill.Arrange(new RectangleF(PointF.Empty, finalSize));
            var range = Math.Max(1, _maximum - _minimum + 1);
            var vertical = ScrollType == ScrollType.Vertical;
            var length = vertical ? finalSize.Height : finalSize.Width;
            var thumbLength = Math.Max(8, length * Math.Min(1f, (float)_largeChange / range));
            var offset = (length - thumbLength) * (_value - _minimum) / Math.Max(1, range - _largeChange);
            _thumb.Arrange(vertical
                ? new RectangleF(1, offset, Math.Max(0, finalSize.Width - 2), thumbLength)
                : new RectangleF(offset, 1, thumbLength, Math.Max(0, finalSize.Height - 2)));
            return finalSize;
        }

        private void Step(int delta, ScrollEventType type)
        {
            var old = _value;
            Value = _value + delta;
            Scroll?.Invoke(this, new ScrollEventArgs(type, old, _value, ScrollType == ScrollType.Vertical ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll));
        }
    }
}
