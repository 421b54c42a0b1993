// Stand-in for Telerik UI for WinForms: the message box.
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// Shows a message in a modal dialog with an icon and the given buttons, and returns the button clicked.
    /// </summary>
    public static class RadMessageBox
    {
        /// <summary>The theme of the dialogs (kept).</summary>
        public static string ThemeName { get; set; }

        /// <summary>
        /// Sets the theme of the dialogs (kept).
        /// </summary>
        public static void SetThemeName(string themeName)
        {
            ThemeName = themeName;
        }

        /// <summary>Shows a text with an OK button.</summary>
        public static DialogResult Show(string text)
        {
            return Show(null, text, string.Empty, MessageBoxButtons.OK, RadMessageIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>Shows a text and a caption with an OK button.</summary>
        public static DialogResult Show(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, RadMessageIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>Shows a text and a caption with the given buttons.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons, RadMessageIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>Shows a text and a caption with the given buttons and icon.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>Shows a text and a caption with the given buttons, icon and default button.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(null, text, caption, buttons, icon, defaultButton);
        }

        /// <summary>Shows a text with an OK button, over a window.</summary>
        public static DialogResult Show(IWin32Window parent, string text)
        {
            return Show(parent, text, string.Empty, MessageBoxButtons.OK, RadMessageIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>Shows a text and a caption with an OK button, over a window.</summary>
        public static DialogResult Show(IWin32Window parent, string text, string caption)
        {
            return Show(parent, text, caption, MessageBoxButtons.OK, RadMessageIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>Shows a text and a caption with the given buttons, over a window.</summary>
        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(parent, text, caption, buttons, RadMessageIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>Shows a text and a caption with the given buttons and icon, over a window.</summary>
        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            return Show(parent, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows a text and a caption with the given buttons, icon and default button, over a window (centred
        /// on it; on the screen without one), and returns the button clicked.
        /// </summary>
        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (var form = new RadMessageBoxForm(text, caption, buttons, icon, defaultButton))
            {
                form.ThemeName = ThemeName;
                form.StartPosition = parent != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                return parent != null ? form.ShowDialog(parent) : form.ShowDialog();
            }
        }
    }
}
