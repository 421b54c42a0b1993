// Stand-in for Telerik UI for WinForms: the main element of a panel, with its fill, border and text.
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The main element of a <see cref="RadPanel"/>: child 0 is the fill, child 1 the border; the panel's text
    /// is drawn over them inside the element's padding.
    /// </summary>
    public class RadPanelElement : LightVisualElement
    {
        private FillPrimitive _panelFill;
        private BorderPrimitive _panelBorder;

        /// <summary>The fill (child 0).</summary>
        public FillPrimitive PanelFill => _panelFill;

        /// <summary>The border (child 1).</summary>
        public BorderPrimitive PanelBorder => _panelBorder;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _panelFill = new FillPrimitive();
            _panelBorder = new BorderPrimitive();
            Children.Add(_panelFill);
            Children.Add(_panelBorder);
            TextAlignment = System.Drawing.ContentAlignment.TopLeft;
        }
    }
}
