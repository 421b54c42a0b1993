// Stand-in for Telerik UI for WinForms: the header cell above a hierarchical grid's expander column.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The header cell above the expander column of a hierarchical grid; it paints its
    /// <see cref="LightVisualElement.Image"/>.
    /// </summary>
    public class GridHeaderIndentCellElement : GridCellElement
    {
        /// <summary>Creates the element for a header row.</summary>
        public GridHeaderIndentCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        /// <inheritdoc />
        public override void SetContent()
        {
            Text = string.Empty;
        }
    }
}
