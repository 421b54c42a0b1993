// Stand-in for Telerik UI for WinForms: the header row of a grid view.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The row of column headers of a view; its cells give the headers' text.
    /// </summary>
    public class GridViewTableHeaderRowInfo : GridViewRowInfo
    {
        private readonly GridViewInfo _viewInfo;

        /// <summary>
        /// Creates the header row of a view.
        /// </summary>
        public GridViewTableHeaderRowInfo(GridViewInfo viewInfo)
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

        /// <inheritdoc />
        internal override object GetValue(GridViewColumn column)
        {
            return column.HeaderText;
        }

        /// <inheritdoc />
        internal override GridRowElement CreateRowElement()
        {
            return new GridTableHeaderRowElement();
        }
    }
}
