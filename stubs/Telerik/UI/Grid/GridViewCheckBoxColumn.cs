// Stand-in for Telerik UI for WinForms: a grid column of check boxes.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A column whose cells show a check box for a bool value; a click toggles it. With <see cref="ThreeState"/>
    /// a null value shows as indeterminate; with <see cref="EnableHeaderCheckBox"/> the header holds a check box
    /// that sets every row of its view.
    /// </summary>
    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        private bool _enableHeaderCheckBox;

        /// <summary>Creates an unbound column.</summary>
        public GridViewCheckBoxColumn()
        {
            DataType = typeof(bool);
            TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        }

        /// <summary>Creates a column bound to a field.</summary>
        public GridViewCheckBoxColumn(string fieldName)
            : base(fieldName)
        {
            DataType = typeof(bool);
            TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        }

        /// <summary>Whether a null value is a third, indeterminate state.</summary>
        public bool ThreeState { get; set; }

        /// <summary>Whether the header shows a check box that checks or clears every row of its view.</summary>
        public bool EnableHeaderCheckBox
        {
            get => _enableHeaderCheckBox;
            set
            {
                _enableHeaderCheckBox = value;
                OnChanged(false);
            }
        }
    }
}
