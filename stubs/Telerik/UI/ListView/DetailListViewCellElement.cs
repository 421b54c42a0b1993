// Stand-in for Telerik UI for WinForms: the base of the cells of a list view's details layout.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A cell of the details view: a header cell or a data cell of a column (<see cref="Data"/>).
    /// </summary>
    public class DetailListViewCellElement : LightVisualElement
    {
        /// <summary>
        /// Creates a cell of the given column.
        /// </summary>
        public DetailListViewCellElement(ListViewDetailColumn column)
        {
            Data = column;
        }

        /// <summary>The column of the cell.</summary>
        public ListViewDetailColumn Data { get; }

        /// <summary>The cell's place within its row.</summary>
        public Point Location => Bounds.Location;

        /// <summary>
        /// Takes the cell's value; called on every synchronization of the row.
        /// </summary>
        public virtual void Synchronize()
        {
        }

        /// <inheritdoc />
        protected override void InitializeFields()
        {
            base.InitializeFields();
            Padding = new Padding(3, 0, 3, 0);
        }
    }
}
