// Stand-in for Telerik UI for WinForms: the element of a data row of a grid.
namespace Telerik.WinControls.UI
{
    /// <summary>The element of a data row.</summary>
    public class GridDataRowElement : GridRowElement
    {
    }
}
