// Stand-in for Telerik UI for WinForms: the component that gives controls a context menu.
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Links controls to context menus: a right click on a linked control shows its menu there.
    /// </summary>
    public class RadContextMenuManager : Component
    {
        private readonly Dictionary<Control, RadContextMenu> _menus = new Dictionary<Control, RadContextMenu>();

        /// <summary>
        /// Creates the manager.
        /// </summary>
        public RadContextMenuManager()
        {
        }

        /// <summary>
        /// Creates the manager as part of a container.
        /// </summary>
        public RadContextMenuManager(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// The menu linked to a control, or null.
        /// </summary>
        public RadContextMenu GetRadContextMenu(Control control)
        {
            return control != null && _menus.TryGetValue(control, out var menu) ? menu : null;
        }

        /// <summary>
        /// Links a menu to a control; null unlinks it.
        /// </summary>
        public void SetRadContextMenu(Control control, RadContextMenu menu)
        {
            if (control == null)
            {
                return;
            }

            if (_menus.ContainsKey(control))
            {
                control.MouseUp -= OnMouseUp;
                control.Disposed -= OnControlDisposed;
                _menus.Remove(control);
            }

            if (menu != null)
            {
                _menus[control] = menu;
                control.MouseUp += OnMouseUp;
                control.Disposed += OnControlDisposed;
            }
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var control in _menus.Keys.ToList())
                {
                    SetRadContextMenu(control, null);
                }
            }

            base.Dispose(disposing);
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && sender is Control control && _menus.TryGetValue(control, out var menu))
            {
                menu.Show(control, e.Location);
            }
        }

        private void OnControlDisposed(object sender, EventArgs e)
        {
            SetRadContextMenu((Control)sender, null);
        }
    }
}
