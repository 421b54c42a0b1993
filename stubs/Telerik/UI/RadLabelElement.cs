// Stand-in for Telerik UI for WinForms: the element that shows a label's text and image.
using System.Drawing;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Shows a text and an image over a fill (child 0) and a border (child 1, collapsed by default). It is the
    /// main element of a <see cref="RadLabel"/>, and can stand alone, as in a status bar.
    /// </summary>
    public class RadLabelElement : LightVisualElement
    {
        private FillPrimitive _labelFill;
        private BorderPrimitive _labelBorder;

        /// <summary>The fill.</summary>
        public FillPrimitive LabelFill => _labelFill;

        /// <summary>The border.</summary>
        public BorderPrimitive LabelBorder => _labelBorder;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _labelFill = new FillPrimitive();
            _labelBorder = new BorderPrimitive { Visibility = ElementVisibility.Collapsed };
            Children.Add(_labelFill);
            Children.Add(_labelBorder);
            TextAlignment = ContentAlignment.TopLeft;
            DisableHTMLRendering = false;
        }
    }
}
