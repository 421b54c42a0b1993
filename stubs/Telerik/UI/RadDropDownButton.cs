// Stand-in for Telerik UI for WinForms: the button that opens a menu.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A button with an arrow that opens a menu of its <see cref="Items"/> below it; a hosted WinForms button
    /// takes the click, and <see cref="DropDownOpening"/> is raised before the menu shows.
    /// </summary>
    public class RadDropDownButton : RadControl
    {
        private readonly Button _button;
        private readonly RadDropDownMenu _dropDownMenu = new RadDropDownMenu();
        private RadButtonElement _buttonElement;

        /// <summary>
        /// Creates the button.
        /// </summary>
        public RadDropDownButton()
        {
            _button = new Button { UseVisualStyleBackColor = true, TextAlign = ContentAlignment.MiddleLeft };
            HostControl(_button);
            _button.Paint += PaintArrow;
            _dropDownMenu.PopupClosed += (sender, e) => DropDownClosed?.Invoke(this, e);
        }

        /// <summary>Raised before the menu opens.</summary>
        public event EventHandler DropDownOpening;

        /// <summary>Raised after the menu closed.</summary>
        public event EventHandler DropDownClosed;

        /// <summary>The menu items.</summary>
        public RadItemOwnerCollection Items => _dropDownMenu.Items;

        /// <summary>The menu.</summary>
        [Browsable(false)]
        public RadDropDownMenu DropDownMenu => _dropDownMenu;

        /// <summary>The button element.</summary>
        [Browsable(false)]
        public RadButtonElement DropDownButtonElement => _buttonElement;

        /// <summary>The image.</summary>
        public Image Image
        {
            get => _buttonElement.Image;
            set
            {
                _buttonElement.Image = value;
                _button.Image = value;
            }
        }

        /// <summary>Where the image sits.</summary>
        public ContentAlignment ImageAlignment
        {
            get => _buttonElement.ImageAlignment;
            set
            {
                _buttonElement.ImageAlignment = value;
                _button.ImageAlign = value;
            }
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(110, 24);

        /// <summary>
        /// Opens the menu below the button.
        /// </summary>
        public void ShowDropDown()
        {
            DropDownOpening?.Invoke(this, EventArgs.Empty);
            _dropDownMenu.Show(this, new Point(0, Height));
        }

        /// <summary>
        /// Closes the menu.
        /// </summary>
        public void HideDropDown()
        {
            _dropDownMenu.Hide();
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _buttonElement = new RadButtonElement();
            parent.Children.Add(_buttonElement);
        }

        /// <summary>
        /// Raises Click and opens the menu.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowDropDown();
        }

        /// <inheritdoc />
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _button.Text = Text;
            _buttonElement.Text = Text;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _dropDownMenu.Dispose();
            }

            base.Dispose(disposing);
        }

        private void PaintArrow(object sender, PaintEventArgs e)
        {
            var x = _button.Width - 12;
            var y = _button.Height / 2;
            using (var brush = new SolidBrush(_button.Enabled ? _button.ForeColor : SystemColors.GrayText))
            {
                e.Graphics.FillPolygon(brush, new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
            }
        }
    }
}
