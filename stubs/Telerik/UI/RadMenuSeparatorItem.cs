// Stand-in for Telerik UI for WinForms: the line between groups of menu items.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A separator line in a menu.
    /// </summary>
    public class RadMenuSeparatorItem : RadMenuItemBase
    {
    }
}
