// Stand-in for Telerik UI for WinForms: the main element of a button.
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The main element of a <see cref="RadButton"/> (its GetChildAt(0)): child 0 is the fill, child 1 the
    /// border (<see cref="BorderElement"/>); image and text are drawn over them. The button control shows
    /// the element's BackColor, Image, ImageAlignment, TextAlignment and TextImageRelation.
    /// </summary>
    public class RadButtonElement : RadButtonItem
    {
        private FillPrimitive _buttonFillElement;
        private BorderPrimitive _borderElement;

        /// <summary>The fill.</summary>
        public FillPrimitive ButtonFillElement => _buttonFillElement;

        /// <summary>The border.</summary>
        public BorderPrimitive BorderElement => _borderElement;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _buttonFillElement = new FillPrimitive();
            _borderElement = new BorderPrimitive();
            Children.Add(_buttonFillElement);
            Children.Add(_borderElement);
            TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        }
    }
}
