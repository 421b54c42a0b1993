// Stand-in for Telerik UI for WinForms: the mouse behaviour of a grid's data rows.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Handles the mouse over a grid's data rows: a left press over a data row is passed to
    /// <see cref="OnMouseDownLeft"/> before the grid selects the row (true stops the grid).
    /// </summary>
    public class GridDataRowBehavior
    {
        /// <summary>The grid's main element.</summary>
        public GridViewElement GridViewElement { get; internal set; }

        /// <summary>
        /// The row element under a point (grid coordinates), or null.
        /// </summary>
        public GridRowElement GetRowAtPoint(Point location)
        {
            return GridViewElement?.GridControl?.Presenter.GetRowElementAt(location);
        }

        /// <summary>Handles a mouse press of the grid; true when the behaviour handled it.</summary>
        internal bool HandleMouseDown(MouseEventArgs e)
        {
            return e.Button == MouseButtons.Left && OnMouseDownLeft(e);
        }

        /// <summary>
        /// Called on a left press over a data row; true stops the grid's own handling.
        /// </summary>
        protected virtual bool OnMouseDownLeft(MouseEventArgs e)
        {
            return false;
        }
    }
}
