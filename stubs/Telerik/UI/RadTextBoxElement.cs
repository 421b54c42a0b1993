// Stand-in for Telerik UI for WinForms: the main element of a text box.
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The main element of a <see cref="RadTextBox"/> (GetChildAt(0)): child 0 is the fill, child 1 the
    /// border, <see cref="TextBoxItem"/> holds the native edit box. Its Padding keeps the edit box in from the
    /// control's edges; its ForeColor and BackColor colour the edit box.
    /// </summary>
    public class RadTextBoxElement : LightVisualElement
    {
        private FillPrimitive _fill;
        private BorderPrimitive _border;
        private RadTextBoxItem _textBoxItem;

        /// <summary>The fill.</summary>
        public FillPrimitive Fill => _fill;

        /// <summary>The border.</summary>
        public BorderPrimitive Border => _border;

        /// <summary>The item holding the native edit box.</summary>
        public RadTextBoxItem TextBoxItem => _textBoxItem;

        /// <summary>
        /// Links the element to the native edit box of its control.
        /// </summary>
        internal void SetTextBox(TextBox textBox)
        {
            _textBoxItem = new RadTextBoxItem(textBox);
            Children.Add(_textBoxItem);
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _fill = new FillPrimitive();
            _border = new BorderPrimitive();
            Children.Add(_fill);
            Children.Add(_border);
            Padding = new Padding(2, 2, 2, 2);
            DrawText = false;
        }
    }
}
