// Stand-in for Telerik UI for WinForms: the primitive that paints an element's background.
using System.Drawing;
using Telerik.WinControls.RenderingHelpers;

namespace Telerik.WinControls.Primitives
{
    /// <summary>
    /// Paints its parent's background with <see cref="VisualElement.BackColor"/> (and BackColor2 for a
    /// gradient). An empty BackColor paints nothing, so the control's own background shows.
    /// </summary>
    public class FillPrimitive : BasePrimitive
    {
        /// <summary>The second gradient colour.</summary>
        public static readonly RadProperty BackColor2Property = RadProperty.Register("BackColor2", typeof(Color), typeof(FillPrimitive), Color.Empty);

        /// <summary>The third gradient colour.</summary>
        public static readonly RadProperty BackColor3Property = RadProperty.Register("BackColor3", typeof(Color), typeof(FillPrimitive), Color.Empty);

        /// <summary>The fourth gradient colour.</summary>
        public static readonly RadProperty BackColor4Property = RadProperty.Register("BackColor4", typeof(Color), typeof(FillPrimitive), Color.Empty);

        /// <summary>How the colours are mixed.</summary>
        public static readonly RadProperty GradientStyleProperty = RadProperty.Register("GradientStyle", typeof(GradientStyles), typeof(FillPrimitive), GradientStyles.Solid);

        /// <summary>How many of the colours are used.</summary>
        public static readonly RadProperty NumberOfColorsProperty = RadProperty.Register("NumberOfColors", typeof(int), typeof(FillPrimitive), 1);

        /// <summary>The second gradient colour.</summary>
        public Color BackColor2
        {
            get => (Color)GetValue(BackColor2Property);
            set => SetValue(BackColor2Property, value);
        }

        /// <summary>The third gradient colour.</summary>
        public Color BackColor3
        {
            get => (Color)GetValue(BackColor3Property);
            set => SetValue(BackColor3Property, value);
        }

        /// <summary>The fourth gradient colour.</summary>
        public Color BackColor4
        {
            get => (Color)GetValue(BackColor4Property);
            set => SetValue(BackColor4Property, value);
        }

        /// <summary>How the colours are mixed.</summary>
        public GradientStyles GradientStyle
        {
            get => (GradientStyles)GetValue(GradientStyleProperty);
            set => SetValue(GradientStyleProperty, value);
        }

        /// <summary>How many of the colours are used.</summary>
        public int NumberOfColors
        {
            get => (int)GetValue(NumberOfColorsProperty);
            set => SetValue(NumberOfColorsProperty, value);
        }

        /// <inheritdoc />
        protected internal override void PaintElement(Graphics graphics)
        {
            ElementPainter.Fill(graphics, ControlBoundingRectangle, BackColor, BackColor2, GradientStyle, NumberOfColors);
        }
    }
}
