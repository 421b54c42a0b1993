// Stand-in for Telerik UI for WinForms: an element with colours and a font.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// An element that has colours and a font. Font and ForeColor are inherited from the parent element, and at
    /// the top of the tree from the control, unless set on the element.
    /// </summary>
    public class VisualElement : RadElement
    {
        /// <summary>The background colour; Empty means the element paints no background.</summary>
        public static readonly RadProperty BackColorProperty = RadProperty.Register("BackColor", typeof(Color), typeof(VisualElement), Color.Empty);

        /// <summary>The colour of text (and, for borders, of the line).</summary>
        public static readonly RadProperty ForeColorProperty = RadProperty.Register("ForeColor", typeof(Color), typeof(VisualElement), SystemColors.ControlText, true, false);

        /// <summary>The font of text.</summary>
        public static readonly RadProperty FontProperty = RadProperty.Register("Font", typeof(Font), typeof(VisualElement), Control.DefaultFont, true, true);

        /// <summary>How lines and fills are smoothed.</summary>
        public static readonly RadProperty SmoothingModeProperty = RadProperty.Register("SmoothingMode", typeof(SmoothingMode), typeof(VisualElement), SmoothingMode.Default);

        /// <summary>The opacity, from 0 (invisible) to 1.</summary>
        public static readonly RadProperty OpacityProperty = RadProperty.Register("Opacity", typeof(double), typeof(VisualElement), 1d);

        /// <summary>The background colour; Empty means the element paints no background.</summary>
        public virtual Color BackColor
        {
            get => (Color)GetValue(BackColorProperty);
            set => SetValue(BackColorProperty, value);
        }

        /// <summary>The colour of text (and, for borders, of the line).</summary>
        public virtual Color ForeColor
        {
            get => (Color)GetValue(ForeColorProperty);
            set => SetValue(ForeColorProperty, value);
        }

        /// <summary>The font of text.</summary>
        public virtual Font Font
        {
            get => (Font)GetValue(FontProperty);
            set => SetValue(FontProperty, value);
        }

        /// <summary>How lines and fills are smoothed.</summary>
        public SmoothingMode SmoothingMode
        {
            get => (SmoothingMode)GetValue(SmoothingModeProperty);
            set => SetValue(SmoothingModeProperty, value);
        }

        /// <summary>The opacity, from 0 (invisible) to 1.</summary>
        public double Opacity
        {
            get => (double)GetValue(OpacityProperty);
            set => SetValue(OpacityProperty, value);
        }
    }
}
