// Stand-in for Telerik UI for WinForms: a data row of a grid.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A row that shows an object of the data source or values added with Rows.Add.
    /// </summary>
    public class GridViewDataRowInfo : GridViewRowInfo
    {
        /// <summary>
        /// Creates a data row of a template.
        /// </summary>
        public GridViewDataRowInfo(GridViewTemplate template)
            : base(template)
        {
        }
    }
}
