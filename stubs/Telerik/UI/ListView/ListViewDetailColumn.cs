// Stand-in for Telerik UI for WinForms: a column of a list view's details view.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A column of the details view: its name (which item values are stored under), header text, width
    /// limits and visibility.
    /// </summary>
    public class ListViewDetailColumn
    {
        private string _headerText;
        private float _width = 200f;
        private float _minWidth = 20f;
        private float _maxWidth;
        private bool _visible = true;

        /// <summary>
        /// Creates a column with the given name, which is also its header text.
        /// </summary>
        public ListViewDetailColumn(string name)
            : this(name, name)
        {
        }

        /// <summary>
        /// Creates a column with the given name and header text.
        /// </summary>
        public ListViewDetailColumn(string name, string headerText)
        {
            Name = name;
            _headerText = headerText;
        }

        /// <summary>The column's name; item values for the column are stored under it.</summary>
        public string Name { get; }

        /// <summary>The header text.</summary>
        public string HeaderText
        {
            get => _headerText;
            set
            {
                _headerText = value;
                Owner?.OnColumnsChanged();
            }
        }

        /// <summary>The width, within MinWidth and MaxWidth.</summary>
        public float Width
        {
            get => _width;
            set
            {
                _width = Clamp(value);
                Owner?.OnColumnsChanged();
            }
        }

        /// <summary>The smallest width.</summary>
        public float MinWidth
        {
            get => _minWidth;
            set
            {
                _minWidth = value;
                Width = _width;
            }
        }

        /// <summary>The largest width; 0 for no limit.</summary>
        public float MaxWidth
        {
            get => _maxWidth;
            set
            {
                _maxWidth = value;
                Width = _width;
            }
        }

        /// <summary>Whether the column shows.</summary>
        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                Owner?.OnColumnsChanged();
            }
        }

        /// <summary>The list the column belongs to.</summary>
        internal RadListViewElement Owner { get; set; }

        /// <summary>
        /// Sets the width to fit the header and the texts of the items' cells.
        /// </summary>
        public void BestFit()
        {
            if (Owner != null)
            {
                Width = Owner.MeasureColumn(this);
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return _headerText ?? Name;
        }

        private float Clamp(float value)
        {
            value = Math.Max(value, _minWidth);
            if (_maxWidth > 0)
            {
                value = Math.Min(value, _maxWidth);
            }

            return value;
        }
    }
}
