// Stand-in for Telerik UI for WinForms: the data of a grid's cell validation.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Raised when the current cell is about to be left; <see cref="CancelEventArgs.Cancel"/> keeps the user in the
    /// cell (and in its editor, if one is open).
    /// </summary>
    public class CellValidatingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Creates the data for a cell.
        /// </summary>
        public CellValidatingEventArgs(GridViewRowInfo row, GridViewColumn column, object value, object oldValue, object activeEditor)
        {
            Row = row;
            Column = column;
            Value = value;
            OldValue = oldValue;
            ActiveEditor = activeEditor;
        }

        /// <summary>The cell's row.</summary>
        public GridViewRowInfo Row { get; }

        /// <summary>The cell's column.</summary>
        public GridViewColumn Column { get; }

        /// <summary>The row's index in its rows (-1 for the new row).</summary>
        public int RowIndex => Row?.Index ?? -1;

        /// <summary>The column's index in its template.</summary>
        public int ColumnIndex => Column?.Index ?? -1;

        /// <summary>The value the cell is to take (the editor's value while editing).</summary>
        public object Value { get; }

        /// <summary>The cell's value before the edit.</summary>
        public object OldValue { get; }

        /// <summary>The open editor, or null when the cell is left without editing.</summary>
        public object ActiveEditor { get; }
    }
}
