// Stand-in for Telerik UI for WinForms: the bar and text of a progress bar.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Draws a progress bar: the track, the filled part for Value1 (and a lighter one for Value2) between
    /// Minimum and Maximum, and the text centred over them.
    /// </summary>
    public class RadProgressBarElement : LightVisualElement
    {
        private LightVisualElement _indicator1;
        private LightVisualElement _indicator2;
        private int _minimum;
        private int _maximum = 100;
        private int _value1;
        private int _value2;

        /// <summary>The first (main) progress indicator.</summary>
        public LightVisualElement IndicatorElement1 => _indicator1;

        /// <summary>The second progress indicator.</summary>
        public LightVisualElement IndicatorElement2 => _indicator2;

        /// <summary>The value of an empty bar.</summary>
        public int Minimum
        {
            get => _minimum;
            set
            {
                _minimum = value;
                InvalidateMeasure();
            }
        }

        /// <summary>The value of a full bar.</summary>
        public int Maximum
        {
            get => _maximum;
            set
            {
                _maximum = value;
                InvalidateMeasure();
            }
        }

        /// <summary>The main progress, kept within Minimum and Maximum.</summary>
        public int Value1
        {
            get => _value1;
            set
            {
                _value1 = Math.Max(_minimum, Math.Min(_maximum, value));
                InvalidateMeasure();
            }
        }

        /// <summary>The second progress, kept within Minimum and Maximum.</summary>
        public int Value2
        {
            get => _value2;
            set
            {
                _value2 = Math.Max(_minimum, Math.Min(_maximum, value));
                InvalidateMeasure();
            }
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _indicator2 = new LightVisualElement { DrawFill = true, BackColor = Color.FromArgb(180, 214, 242) };
            _indicator1 = new LightVisualElement { DrawFill = true, BackColor = Color.FromArgb(38, 160, 218) };
            Children.Add(_indicator2);
            Children.Add(_indicator1);
            DrawFill = true;
            DrawBorder = true;
            BackColor = SystemColors.Window;
            TextAlignment = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Sizes the indicators to their values.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            var range = Math.Max(1, _maximum - _minimum);
            var inner = new RectangleF(1, 1, Math.Max(0, finalSize.Width - 2), Math.Max(0, finalSize.Height - 2));
            _indicator1.Arrange(new RectangleF(inner.X, inner.Y, inner.Width * (_value1 - _minimum) / range, inner.Height));
            _indicator2.Arrange(new RectangleF(inner.X, inner.Y, inner.Width * (_value2 - _minimum) / range, inner.Height));
            return finalSize;
        }
    }
}
