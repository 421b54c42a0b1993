// Stand-in for Telerik UI for WinForms: the primitive that draws an element's border.
using System.Drawing;
using Telerik.WinControls.RenderingHelpers;

namespace Telerik.WinControls.Primitives
{
    /// <summary>
    /// Draws its parent's border inside its bounds, in <see cref="ForeColor"/>: one <see cref="Width"/> for all
    /// sides, or with <see cref="BoxStyle"/> FourBorders a width (and colour) per side. Collapse it to draw none.
    /// </summary>
    public class BorderPrimitive : BasePrimitive
    {
        /// <summary>The colour of the line; not inherited, unlike a text colour.</summary>
        public static readonly RadProperty BorderColorProperty = RadProperty.Register("BorderColor", typeof(Color), typeof(BorderPrimitive), Color.FromArgb(171, 171, 171));

        /// <summary>How the sides are drawn.</summary>
        public static readonly RadProperty BoxStyleProperty = RadProperty.Register("BoxStyle", typeof(BorderBoxStyle), typeof(BorderPrimitive), BorderBoxStyle.SingleBorder);

        /// <summary>The width of every side (SingleBorder).</summary>
        public static readonly RadProperty WidthProperty = RadProperty.Register("Width", typeof(float), typeof(BorderPrimitive), 1f, false, true);

        /// <summary>The left width (FourBorders).</summary>
        public static readonly RadProperty LeftWidthProperty = RadProperty.Register("LeftWidth", typeof(float), typeof(BorderPrimitive), 1f, false, true);

        /// <summary>The top width (FourBorders).</summary>
        public static readonly RadProperty TopWidthProperty = RadProperty.Register("TopWidth", typeof(float), typeof(BorderPrimitive), 1f, false, true);

        /// <summary>The right width (FourBorders).</summary>
        public static readonly RadProperty RightWidthProperty = RadProperty.Register("RightWidth", typeof(float), typeof(BorderPrimitive), 1f, false, true);

        /// <summary>The bottom width (FourBorders).</summary>
        public static readonly RadProperty BottomWidthProperty = RadProperty.Register("BottomWidth", typeof(float), typeof(BorderPrimitive), 1f, false, true);

        /// <summary>The left colour (FourBorders); empty takes ForeColor.</summary>
        public static readonly RadProperty LeftColorProperty = RadProperty.Register("LeftColor", typeof(Color), typeof(BorderPrimitive), Color.Empty);

        /// <summary>The top colour (FourBorders); empty takes ForeColor.</summary>
        public static readonly RadProperty TopColorProperty = RadProperty.Register("TopColor", typeof(Color), typeof(BorderPrimitive), Color.Empty);

        /// <summary>The right colour (FourBorders); empty takes ForeColor.</summary>
        public static readonly RadProperty RightColorProperty = RadProperty.Register("RightColor", typeof(Color), typeof(BorderPrimitive), Color.Empty);

        /// <summary>The bottom colour (FourBorders); empty takes ForeColor.</summary>
        public static readonly RadProperty BottomColorProperty = RadProperty.Register("BottomColor", typeof(Color), typeof(BorderPrimitive), Color.Empty);

        /// <summary>Which sides cover the others where they meet.</summary>
        public static readonly RadProperty BorderDrawModeProperty = RadProperty.Register("BorderDrawMode", typeof(BorderDrawModes), typeof(BorderPrimitive), BorderDrawModes.LeftOverTop);

        /// <summary>How the line colours are mixed.</summary>
        public static readonly RadProperty GradientStyleProperty = RadProperty.Register("GradientStyle", typeof(GradientStyles), typeof(BorderPrimitive), GradientStyles.Solid);

        /// <summary>The colour of the line.</summary>
        public override Color ForeColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        /// <summary>How the sides are drawn.</summary>
        public BorderBoxStyle BoxStyle
        {
            get => (BorderBoxStyle)GetValue(BoxStyleProperty);
            set => SetValue(BoxStyleProperty, value);
        }

        /// <summary>The width of every side (SingleBorder).</summary>
        public float Width
        {
            get => (float)GetValue(WidthProperty);
            set => SetValue(WidthProperty, value);
        }

        /// <summary>The left width (FourBorders).</summary>
        public float LeftWidth
        {
            get => (float)GetValue(LeftWidthProperty);
            set => SetValue(LeftWidthProperty, value);
        }

        /// <summary>The top width (FourBorders).</summary>
        public float TopWidth
        {
            get => (float)GetValue(TopWidthProperty);
            set => SetValue(TopWidthProperty, value);
        }

        /// <summary>The right width (FourBorders).</summary>
        public float RightWidth
        {
            get => (float)GetValue(RightWidthProperty);
            set => SetValue(RightWidthProperty, value);
        }

        /// <summary>The bottom width (FourBorders).</summary>
        public float BottomWidth
        {
            get => (float)GetValue(BottomWidthProperty);
            set => SetValue(BottomWidthProperty, value);
        }

        /// <summary>The left colour (FourBorders); empty takes ForeColor.</summary>
        public Color LeftColor
        {
            get => (Color)GetValue(LeftColorProperty);
            set => SetValue(LeftColorProperty, value);
        }

        /// <summary>The top colour (FourBorders); empty takes ForeColor.</summary>
        public Color TopColor
        {
            get => (Color)GetValue(TopColorProperty);
            set => SetValue(TopColorProperty, value);
        }

        /// <summary>The right colour (FourBorders); empty takes ForeColor.</summary>
        public Color RightColor
        {
            get => (Color)GetValue(RightColorProperty);
            set => SetValue(RightColorProperty, value);
        }

        /// <summary>The bottom colour (FourBorders); empty takes ForeColor.</summary>
        public Color BottomColor
        {
            get => (Color)GetValue(BottomColorProperty);
            set => SetValue(BottomColorProperty, value);
        }

        /// <summary>Which sides cover the others where they meet.</summary>
        public BorderDrawModes BorderDrawMode
        {
            get => (BorderDrawModes)GetValue(BorderDrawModeProperty);
            set => SetValue(BorderDrawModeProperty, value);
        }

        /// <summary>How the line colours are mixed.</summary>
        public GradientStyles GradientStyle
        {
            get => (GradientStyles)GetValue(GradientStyleProperty);
            set => SetValue(GradientStyleProperty, value);
        }

        /// <inheritdoc />
        protected internal override void PaintElement(Graphics graphics)
        {
            ElementPainter.DrawBorder(
                graphics,
                ControlBoundingRectangle,
                BoxStyle,
                Width,
                LeftWidth,
                TopWidth,
                RightWidth,
                BottomWidth,
                ForeColor,
                LeftColor,
                TopColor,
                RightColor,
                BottomColor);
        }
    }
}
