// Stand-in for Telerik UI for WinForms: the row of a grid view where the user adds rows.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The row at the top of a view where the user types a new row; leaving it (or <see cref="EndAddNewRow"/>)
    /// adds the row, after <see cref="RadGridView.UserAddingRow"/>. Its index is -1.
    /// </summary>
    public class GridViewNewRowInfo : GridViewRowInfo
    {
        private readonly GridViewInfo _viewInfo;

        /// <summary>
        /// Creates the new row of a view.
        /// </summary>
        public GridViewNewRowInfo(GridViewInfo viewInfo)
            : base(viewInfo.ViewTemplate)
        {
            _viewInfo = viewInfo;
        }

        /// <inheritdoc />
        public override GridViewInfo ViewInfo => _viewInfo;

        /// <inheritdoc />
        public override GridViewRowInfo Parent => _viewInfo.ParentRow;

        /// <inheritdoc />
        public override int Index => -1;

        /// <summary>
        /// Ends the editing of the new row and adds it, unless it is empty or a UserAddingRow handler cancels.
        /// </summary>
        public void EndAddNewRow()
        {
            var grid = ViewTemplate.Owner;
            if (grid != null)
            {
                grid.Presenter.EndAddNewRow(this);
            }
            else
            {
                ViewTemplate.AddRowFromNewRow(this);
                ClearLocalValues();
            }
        }

        /// <inheritdoc />
        internal override GridRowElement CreateRowElement()
        {
            return new GridNewRowElement();
        }
    }
}
