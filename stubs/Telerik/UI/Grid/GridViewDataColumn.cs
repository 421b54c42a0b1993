// Stand-in for Telerik UI for WinForms: a grid column that shows a field of the data.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A grid column bound to a field of the rows' data (<see cref="FieldName"/>); without a field its values
    /// are kept in the rows.
    /// </summary>
    public class GridViewDataColumn : GridViewColumn
    {
        private string _fieldName = string.Empty;

        /// <summary>Creates an unbound column.</summary>
        public GridViewDataColumn()
        {
        }

        /// <summary>Creates a column bound to a field; the field gives its name and header text too.</summary>
        public GridViewDataColumn(string fieldName)
        {
            _fieldName = fieldName ?? string.Empty;
            Name = _fieldName;
            HeaderText = _fieldName;
        }

        /// <summary>The field of the data (property or table column) the column shows.</summary>
        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value ?? string.Empty;
                OnChanged(false);
            }
        }

        /// <summary>The type of the column's values; edited text is converted to it.</summary>
        public Type DataType { get; set; } = typeof(string);
    }
}
