// Stand-in for Telerik UI for WinForms: a grid column of text cells.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A column whose cells show their value as text and edit it in a text box.
    /// </summary>
    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        /// <summary>Creates an unbound column.</summary>
        public GridViewTextBoxColumn()
        {
        }

        /// <summary>Creates a column bound to a field.</summary>
        public GridViewTextBoxColumn(string fieldName)
            : base(fieldName)
        {
        }
    }
}
