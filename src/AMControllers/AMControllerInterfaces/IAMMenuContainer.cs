/*
 * Exposes read-only access to a container's WinForms controls, such as content, destination, save,
 * undo, settings, help and loading. It also exposes Telerik labels for notifications and multiple
 * selection, and the bottom status strip element.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMControllers.AMControllerInterfaces
{
    public interface IAMMenuContainer
    {
        Control MenuControl { get;  }
        Control ContentControl { get;  }
        Control DestinationControl { get; }
        Control SaveControl { get; }
        Control UndoControl { get; }
        Control SettingsControl { get; }
        Control NotificationsControl { get; }
        RadLabel NotificationsLabel { get; }
        Control RefreshEnvironmentControl { get; }
        Control HelpControl { get; }
        Control LoadingControl { get; }
        RadLabel MultipleSelectionLabel { get; }
        RadLabelElement BottomStatusStrip { get; }
        
    }
}
