// Stand-in for Telerik UI for WinForms: the tooltip shown on demand.
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// A WinForms tooltip that is shown in code (<see cref="ToolTip.Show(string, IWin32Window)"/>) and hidden
    /// again with <see cref="Hide()"/>.
    /// </summary>
    public class RadToolTip : ToolTip
    {
        private IWin32Window _shownOn;

        /// <summary>
        /// Shows the text over the given control.
        /// </summary>
        public new void Show(string text, IWin32Window window)
        {
            Hide();
            _shownOn = window;
            base.Show(text, window);
        }

        /// <summary>
        /// Hides the tooltip shown last.
        /// </summary>
        public void Hide()
        {
            if (_shownOn != null)
            {
                Hide(_shownOn);
                _shownOn = null;
            }
        }
    }
}
