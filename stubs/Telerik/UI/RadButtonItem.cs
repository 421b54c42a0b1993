// Stand-in for Telerik UI for WinForms: the base of the clickable items with an image and a text.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A clickable item with an image and a text: buttons and menu items.
    /// </summary>
    public class RadButtonItem : LightVisualElement
    {
    }
}
