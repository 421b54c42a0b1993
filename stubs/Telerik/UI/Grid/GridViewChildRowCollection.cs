// Stand-in for Telerik UI for WinForms: the rows a grid view shows.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The rows of a view as shown, filtered and sorted (a snapshot taken when asked for).
    /// </summary>
    public class GridViewChildRowCollection : ReadOnlyCollection<GridViewRowInfo>
    {
        /// <summary>
        /// Creates the collection over the given rows.
        /// </summary>
        public GridViewChildRowCollection(IList<GridViewRowInfo> rows)
            : base(rows)
        {
        }
    }
}
