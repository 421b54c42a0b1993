// Stand-in for Telerik UI for WinForms: the pop-up menu of a context menu, drop-down button or control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A pop-up menu: its <see cref="Items"/> are shown, as a WinForms context menu strip built when it opens,
    /// at the given place; clicking an item raises the item's Click.
    /// </summary>
    public class RadDropDownMenu : IDisposable
    {
        private readonly RadItemOwnerCollection _items = new RadItemOwnerCollection();
        private ContextMenuStrip _strip;
        private Action _unlink;

        /// <summary>Raised before the menu opens; cancel to keep it closed.</summary>
        public event CancelEventHandler PopupOpening;

        /// <summary>Raised after the menu opened.</summary>
        public event EventHandler PopupOpened;

        /// <summary>Raised after the menu closed.</summary>
        public event EventHandler PopupClosed;

        /// <summary>The items.</summary>
        public RadItemOwnerCollection Items => _items;

        /// <summary>Whether the menu shows.</summary>
        public bool IsVisible => _strip != null && _strip.Visible;

        /// <summary>The theme (kept).</summary>
        public string ThemeName { get; set; }

        /// <summary>
        /// Shows the menu at a point of a control.
        /// </summary>
        public void Show(Control control, Point location)
        {
            var strip = Open();
            if (strip != null)
            {
                strip.Show(control, location);
                PopupOpened?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the menu at a point of a control.
        /// </summary>
        public void Show(Control control, int x, int y)
        {
            Show(control, new Point(x, y));
        }

        /// <summary>
        /// Shows the menu at a point of the screen.
        /// </summary>
        public void Show(Point screenLocation)
        {
            var strip = Open();
            if (strip != null)
            {
                strip.Show(screenLocation);
                PopupOpened?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Closes the menu.
        /// </summary>
        public void Hide()
        {
            _strip?.Close();
        }

        /// <summary>
        /// Closes the menu and frees its WinForms strip.
        /// </summary>
        public void Dispose()
        {
            CloseStrip();
        }

        private ContextMenuStrip Open()
        {
            var args = new CancelEventArgs();
            PopupOpening?.Invoke(this, args);
            if (args.Cancel)
            {
                return null;
            }

            CloseStrip();
            _strip = new ContextMenuStrip();
            _unlink = RadMenuBuilder.Fill(_strip.Items, _items);
            var strip = _strip;
            strip.Closed += (sender, e) =>
            {
                PopupClosed?.Invoke(this, EventArgs.Empty);
                if (_strip == strip)
                {
                    strip.BeginInvoke((Action)CloseStrip);
                }
            };
            return _strip;
        }

        private void CloseStrip()
        {
            _unlink?.Invoke();
            _unlink = null;
            if (_strip != null)
            {
                var strip = _strip;
                _strip = null;
                strip.Dispose();
            }
        }
    }
}
