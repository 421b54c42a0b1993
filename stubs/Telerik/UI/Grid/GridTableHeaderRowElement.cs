// Stand-in for Telerik UI for WinForms: the element of a grid's header row.
namespace Telerik.WinControls.UI
{
    /// <summary>The element of a view's row of column headers.</summary>
    public class GridTableHeaderRowElement : GridRowElement
    {
    }
}
