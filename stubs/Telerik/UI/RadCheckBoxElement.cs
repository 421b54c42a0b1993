// Stand-in for Telerik UI for WinForms: the element of a check box: a box with a mark and a text.
using System.Drawing;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A check box element: child 0 is its fill, child 1 the layout of text (its child 0) and box (its child 1,
    /// a <see cref="RadCheckmark"/> with fill and border). Clicking it moves <see cref="RadToggleButtonElement.ToggleState"/>
    /// on; it can stand alone in a cell or header.
    /// </summary>
    public class RadCheckBoxElement : RadToggleButtonElement
    {
        private FillPrimitive _fill;
        private CheckBoxLayoutPanel _layout;
        private LightVisualElement _textElement;
        private RadCheckmark _checkmark;

        /// <summary>The box with the mark.</summary>
        public RadCheckmark CheckMarkPrimitive => _checkmark;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            _fill = new FillPrimitive();
            _layout = new CheckBoxLayoutPanel();
            _textElement = new LightVisualElement { StretchHorizontally = true };
            _checkmark = new RadCheckmark();
            _layout.Children.Add(_textElement);
            _layout.Children.Add(_checkmark);
            Children.Add(_fill);
            Children.Add(_layout);
            TextAlignment = ContentAlignment.MiddleLeft;
        }

        /// <inheritdoc />
        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            if (e.Property == ToggleStateProperty)
            {
                _checkmark.CheckState = (ToggleState)e.NewValue;
            }
            else if (e.Property == TextProperty)
            {
                _textElement.Text = (string)e.NewValue;
            }

            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// The text is drawn by the layout's text element, so nothing is drawn over the children.
        /// </summary>
        protected internal override void PaintOverChildren(Graphics graphics)
        {
        }
    }
}
