using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMContextMenus
{
    /// <summary>
    /// Callback signatures that menus use to ask about saving, refresh and read remote values.
    /// </summary>
    public class AMDelegates
    {
        public delegate DialogResult AskSaveOrCancel();
        public delegate void AskSave();
        public delegate Task Refresh();
        public delegate void RefreshSynchronously();
        public delegate int GetRemoteInteger();
    }
}
