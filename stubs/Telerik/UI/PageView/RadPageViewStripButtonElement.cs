// Stand-in for Telerik UI for WinForms: a button of a page view's tab strip (scroll, close).
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A button of the tab strip, drawn as an arrow or a cross; PerformClick does what a click does.
    /// </summary>
    public class RadPageViewStripButtonElement : LightVisualElement
    {
        private readonly string _glyph;

        /// <summary>
        /// Creates a strip button showing the given glyph ("&lt;", "&gt;" or "x").
        /// </summary>
        public RadPageViewStripButtonElement(string glyph)
        {
            _glyph = glyph;
            Text = glyph;
            TextAlignment = ContentAlignment.MiddleCenter;
            DrawFill = true;
            BackColor = SystemColors.Control;
            MinSize = new Size(16, 0);
        }

        /// <summary>The glyph the button shows.</summary>
        public string Glyph => _glyph;
    }
}
