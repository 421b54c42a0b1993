// Stand-in for Telerik UI for WinForms: the data of a grid's cancellable row events.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The rows the user is about to add or delete; <see cref="CancelEventArgs.Cancel"/> stops the grid.
    /// </summary>
    public class GridViewRowCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Creates the data for the given rows.
        /// </summary>
        public GridViewRowCancelEventArgs(params GridViewRowInfo[] rows)
        {
            Rows = rows ?? new GridViewRowInfo[0];
        }

        /// <summary>The rows.</summary>
        public GridViewRowInfo[] Rows { get; }

        /// <summary>The first row, or null.</summary>
        public GridViewRowInfo Row => Rows.Length > 0 ? Rows[0] : null;
    }
}
