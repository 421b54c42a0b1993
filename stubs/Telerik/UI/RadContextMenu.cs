// Stand-in for Telerik UI for WinForms: the context menu component.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A context menu: its <see cref="Items"/> show in <see cref="DropDown"/> at the point asked for, after
    /// <see cref="DropDownOpening"/> handlers had the chance to change them or cancel.
    /// </summary>
    public class RadContextMenu : Component
    {
        private readonly RadDropDownMenu _dropDown = new RadDropDownMenu();

        /// <summary>
        /// Creates the menu.
        /// </summary>
        public RadContextMenu()
        {
            _dropDown.PopupOpening += (sender, e) => OnDropDownOpening(e);
            _dropDown.PopupClosed += (sender, e) => DropDownClosed?.Invoke(this, e);
        }

        /// <summary>
        /// Creates the menu as part of a container.
        /// </summary>
        public RadContextMenu(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        /// <summary>Raised before the menu opens; cancel to keep it closed.</summary>
        public event CancelEventHandler DropDownOpening;

        /// <summary>Raised after the menu closed.</summary>
        public event EventHandler DropDownClosed;

        /// <summary>The items.</summary>
        public RadItemOwnerCollection Items => _dropDown.Items;

        /// <summary>The pop-up that shows the items.</summary>
        public RadDropDownMenu DropDown => _dropDown;

        /// <summary>The theme (kept).</summary>
        public string ThemeName
        {
            get => _dropDown.ThemeName;
            set => _dropDown.ThemeName = value;
        }

        /// <summary>
        /// Shows the menu at a point of a control.
        /// </summary>
        public void Show(Control control, int x, int y)
        {
            _dropDown.Show(control, new Point(x, y));
        }

        /// <summary>
        /// Shows the menu at a point of a control.
        /// </summary>
        public void Show(Control control, Point location)
        {
            _dropDown.Show(control, location);
        }

        /// <summary>
        /// Shows the menu at a point of the screen.
        /// </summary>
        public void Show(Point screenLocation)
        {
            _dropDown.Show(screenLocation);
        }

        /// <summary>Raises <see cref="DropDownOpening"/>.</summary>
        protected virtual void OnDropDownOpening(CancelEventArgs e)
        {
            DropDownOpening?.Invoke(this, e);
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _dropDown.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
