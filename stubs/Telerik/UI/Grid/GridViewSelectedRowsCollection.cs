// Stand-in for Telerik UI for WinForms: the selected rows of a grid.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The rows selected in a grid, in the order they were selected (a snapshot taken when asked for).
    /// </summary>
    public class GridViewSelectedRowsCollection : ReadOnlyCollection<GridViewRowInfo>
    {
        /// <summary>
        /// Creates the collection over the given rows.
        /// </summary>
        public GridViewSelectedRowsCollection(IList<GridViewRowInfo> rows)
            : base(rows)
        {
        }
    }
}
