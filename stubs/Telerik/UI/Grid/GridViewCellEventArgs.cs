// Stand-in for Telerik UI for WinForms: the data of a grid's cell events.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The cell an event concerns: its row and column (header clicks give the table header row).
    /// </summary>
    public class GridViewCellEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a cell; the editor is the one open on it, or null.
        /// </summary>
        public GridViewCellEventArgs(GridViewRowInfo row, GridViewColumn column, object editor)
        {
            Row = row;
            Column = column;
            ActiveEditor = editor;
        }

        /// <summary>The cell's row.</summary>
        public GridViewRowInfo Row { get; }

        /// <summary>The cell's column.</summary>
        public GridViewColumn Column { get; }

        /// <summary>The editor open on the cell, or null.</summary>
        public object ActiveEditor { get; }

        /// <summary>The row's index in its rows (-1 for header and new rows).</summary>
        public int RowIndex => Row?.Index ?? -1;

        /// <summary>The column's index in its template (-1 without a column).</summary>
        public int ColumnIndex => Column?.Index ?? -1;

        /// <summary>The cell's value.</summary>
        public object Value => Row != null && Column != null ? Row.GetValue(Column) : null;
    }
}
