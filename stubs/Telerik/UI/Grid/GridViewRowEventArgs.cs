// Stand-in for Telerik UI for WinForms: the data of a grid's row events.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The row the user added or deleted.
    /// </summary>
    public class GridViewRowEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a row.
        /// </summary>
        public GridViewRowEventArgs(GridViewRowInfo row)
        {
            Row = row;
        }

        /// <summary>The row.</summary>
        public GridViewRowInfo Row { get; }
    }
}
