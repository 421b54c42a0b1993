// Stand-in for Telerik UI for WinForms: the area of a page view where the selected page shows.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The area under the tabs where the selected page shows, inside a border and this element's Padding.
    /// </summary>
    public class RadPageViewContentAreaElement : LightVisualElement
    {
        /// <summary>
        /// Creates the area with a border.
        /// </summary>
        public RadPageViewContentAreaElement()
        {
            DrawBorder = true;
            DrawFill = true;
            BackColor = SystemColors.Window;
        }

        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;

        /// <summary>
        /// Where the page goes, in control coordinates: the bounds less border and padding.
        /// </summary>
        public Rectangle GetPageBounds()
        {
            var bounds = ControlBoundingRectangle;
            var padding = Padding;
            return new Rectangle(
                bounds.X + 1 + padding.Left,
                bounds.Y + 1 + padding.Top,
                Math.Max(0, bounds.Width - 2 - padding.Horizontal),
                Math.Max(0, bounds.Height - 2 - padding.Vertical));
        }
    }
}
