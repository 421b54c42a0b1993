// Stand-in for Telerik UI for WinForms: the title bar of a form.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The title bar of a <see cref="RadForm"/>; collapsing it gives the form no border or caption.
    /// </summary>
    public class RadFormTitleBarElement : LightVisualElement
    {
    }
}
