// Stand-in for Telerik UI for WinForms: the cell with the expand/collapse sign of a hierarchical grid's row.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The cell of a hierarchical grid's row that holds the expander (<see cref="Expander"/>); a click on it
    /// expands or collapses the row's child rows.
    /// </summary>
    public class GridGroupExpanderCellElement : GridCellElement
    {
        private GridExpanderItem _expander;

        /// <summary>Creates the element for a row.</summary>
        public GridGroupExpanderCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        /// <summary>The expand/collapse sign.</summary>
        public GridExpanderItem Expander => _expander;

        /// <inheritdoc />
        public override void SetContent()
        {
            Text = string.Empty;
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _expander = new GridExpanderItem();
            Children.Add(_expander);
        }
    }
}
