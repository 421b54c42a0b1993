// Stand-in for Telerik UI for WinForms: the base of a page view's view element.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The view element of a page view: the tabs and the content area.
    /// </summary>
    public class RadPageViewElement : LightVisualElement
    {
    }
}
