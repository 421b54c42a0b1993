// Stand-in for Telerik UI for WinForms: the element that shows one item of a list.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element that shows a list item (<see cref="Data"/>); hit tests over a list return it.
    /// </summary>
    public class RadListVisualItem : LightVisualElement
    {
        /// <summary>The item shown.</summary>
        public RadListDataItem Data { get; internal set; }
    }
}
