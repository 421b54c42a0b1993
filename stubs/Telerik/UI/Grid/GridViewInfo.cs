// Stand-in for Telerik UI for WinForms: a view of a grid template (its rows under one parent row).
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The rows a template shows in one place: all its rows for the master template, the child rows of one
    /// parent row for a child template. It has its own header row and new row.
    /// </summary>
    public class GridViewInfo
    {
        private GridViewTableHeaderRowInfo _tableHeaderRow;
        private GridViewNewRowInfo _tableAddNewRow;

        /// <summary>
        /// Creates the view of a template under a parent row (null for the top level).
        /// </summary>
        public GridViewInfo(GridViewTemplate template, GridViewRowInfo parentRow)
        {
            ViewTemplate = template;
            ParentRow = parentRow;
        }

        /// <summary>The template shown.</summary>
        public GridViewTemplate ViewTemplate { get; }

        /// <summary>The row the view belongs to, or null at the top level.</summary>
        public GridViewRowInfo ParentRow { get; }

        /// <summary>The rows shown, filtered and sorted.</summary>
        public GridViewChildRowCollection Rows => new GridViewChildRowCollection(ViewTemplate.GetViewRows(ParentRow));

        /// <summary>The rows shown (as <see cref="Rows"/>).</summary>
        public GridViewChildRowCollection ChildRows => Rows;

        /// <summary>The grid's current row when it is in this view, else null.</summary>
        public GridViewRowInfo CurrentRow
        {
            get
            {
                var current = ViewTemplate.Owner?.CurrentRow;
                return current != null && current.ViewTemplate == ViewTemplate && current.Parent == ParentRow ? current : null;
            }
        }

        /// <summary>The view's row of column headers.</summary>
        public GridViewTableHeaderRowInfo TableHeaderRow => _tableHeaderRow ?? (_tableHeaderRow = new GridViewTableHeaderRowInfo(this));

        /// <summary>The view's row for adding rows.</summary>
        public GridViewNewRowInfo TableAddNewRow => _tableAddNewRow ?? (_tableAddNewRow = new GridViewNewRowInfo(this));
    }
}
