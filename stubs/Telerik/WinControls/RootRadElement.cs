// Stand-in for Telerik UI for WinForms: the root of a control's element tree.
using System.Drawing;

namespace Telerik.WinControls
{
    /// <summary>
    /// The root of a control's element tree. Its MinSize and MaxSize become the control's MinimumSize and
    /// MaximumSize.
    /// </summary>
    public class RootRadElement : RadItem
    {
        /// <summary>Whether the control takes the shape of its root element (kept; controls stay rectangular).</summary>
        public bool ApplyShapeToControl { get; set; }

        /// <summary>The bounds the designer recorded for the control.</summary>
        public Rectangle ControlBounds { get; set; }

        /// <summary>Whether a disabled control is painted the default grey way.</summary>
        public bool UseDefaultDisabledPaint { get; set; } = true;
    }
}
