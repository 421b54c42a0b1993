// Stand-in for Telerik UI for WinForms: a data cell of a list view's details layout.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The cell of one item (row) and one column: it shows the item's value for the column.
    /// </summary>
    public class DetailListViewDataCellElement : DetailListViewCellElement
    {
        // Named "row" because callers find it by reflection to build their own cells for the same row.
        private readonly DetailListViewVisualItem row;

        /// <summary>
        /// Creates the cell of the given row and column.
        /// </summary>
        public DetailListViewDataCellElement(DetailListViewVisualItem owner, ListViewDetailColumn column)
            : base(column)
        {
            row = owner;
        }

        /// <summary>The row element the cell belongs to.</summary>
        public DetailListViewVisualItem RowElement => row;

        /// <summary>The item of the row.</summary>
        public ListViewDataItem Row => row?.Data;

        /// <summary>
        /// Takes the item's value for the column as text, and the item's text alignment.
        /// </summary>
        public override void Synchronize()
        {
            var item = Row;
            if (item == null)
            {
                return;
            }

            Text = Convert.ToString(item[Data]) ?? string.Empty;
            TextAlignment = item.TextAlignment;
        }
    }
}
