// Stand-in for Telerik UI for WinForms: a column header cell of a list view's details layout.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The header of a column: its header text on a header background.
    /// </summary>
    public class DetailListViewHeaderCellElement : DetailListViewCellElement
    {
        /// <summary>
        /// Creates the header cell of the given column.
        /// </summary>
        public DetailListViewHeaderCellElement(ListViewDetailColumn column)
            : base(column)
        {
        }

        /// <summary>
        /// Takes the column's header text.
        /// </summary>
        public override void Synchronize()
        {
            Text = Data?.HeaderText ?? string.Empty;
        }

        /// <inheritdoc />
        protected override void InitializeFields()
        {
            base.InitializeFields();
            DrawFill = true;
            BackColor = Color.FromArgb(244, 244, 244);
            DrawBorder = true;
            BorderBoxStyle = BorderBoxStyle.FourBorders;
            BorderLeftWidth = 0;
            BorderTopWidth = 0;
            BorderRightWidth = 1;
            BorderBottomWidth = 1;
            BorderColor = Color.FromArgb(210, 210, 210);
        }
    }
}
