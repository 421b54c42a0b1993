/*
 * On a left mouse press over a data row, starts the grid's RadGridViewDragDropService with that
 * row, then runs the default row behavior.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.DragDropUtility
{
    public class CustomGridBehaviorForAMDataGridView : GridDataRowBehavior
    {
        protected override bool OnMouseDownLeft(MouseEventArgs e)
        {
            if (this.GetRowAtPoint(e.Location) is GridDataRowElement)
                this.GridViewElement.GetService<RadGridViewDragDropService>().Start((GridDataRowElement)this.GetRowAtPoint(e.Location));
            return base.OnMouseDownLeft(e);
        }
    }
}
