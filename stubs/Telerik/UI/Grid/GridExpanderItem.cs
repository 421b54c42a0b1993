// Stand-in for Telerik UI for WinForms: the expand/collapse sign of a grid row.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The sign that expands or collapses a row's child rows; it is painted while its
    /// <see cref="RadElement.Visibility"/> is Visible.
    /// </summary>
    public class GridExpanderItem : LightVisualElement
    {
    }
}
