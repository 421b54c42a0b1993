// Stand-in for Telerik UI for WinForms: a row of a grid.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A row of a grid template: its cells (values read from and written to <see cref="DataBoundItem"/> for bound
    /// columns, kept in the row otherwise), its child rows in a hierarchy, and its state in the grid (current,
    /// selected, expanded, height).
    /// </summary>
    public class GridViewRowInfo
    {
        private readonly GridViewTemplate _template;
        private Dictionary<GridViewColumn, object> _values;
        private GridViewCellInfoCollection _cells;
        private Dictionary<GridViewTemplate, GridViewInfo> _childViews;
        private GridRowElement _rowElement;
        private int _height = -1;
        private bool _isExpanded;
        private bool _isVisible = true;

        /// <summary>
        /// Creates a row of a template.
        /// </summary>
        protected internal GridViewRowInfo(GridViewTemplate template)
        {
            _template = template;
        }

        /// <summary>The template the row belongs to.</summary>
        public GridViewTemplate ViewTemplate => _template;

        /// <summary>The view (rows under one parent) that shows the row.</summary>
        public virtual GridViewInfo ViewInfo => Parent != null ? Parent.GetChildViewInfo(_template) : _template.TemplateViewInfo;

        /// <summary>The object of the data source the row shows, or null for an unbound row.</summary>
        public object DataBoundItem { get; internal set; }

        /// <summary>The row's cells, by column index or name.</summary>
        public GridViewCellInfoCollection Cells => _cells ?? (_cells = new GridViewCellInfoCollection(this));

        /// <summary>The rows of the child templates that belong to this row, as shown (filtered and sorted).</summary>
        public GridViewChildRowCollection ChildRows => new GridViewChildRowCollection(_template.GetChildRowsOf(this));

        /// <summary>The row's height in pixels (-1: the table's row height).</summary>
        public int Height
        {
            get => _height;
            set
            {
                if (_height == value)
                {
                    return;
                }

                _height = value;
                _template.Owner?.Presenter.OnRowHeightChanged(this);
            }
        }

        /// <summary>The row's position in its template's rows (-1 for header and new rows).</summary>
        public virtual int Index => InternalIndex;

        /// <summary>Whether the child rows are shown under the row.</summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (_isExpanded == value)
                {
                    return;
                }

                _isExpanded = value;
                _template.Owner?.OnRowExpandedChanged(this);
            }
        }

        /// <summary>Whether the row is selected.</summary>
        public bool IsSelected
        {
            get => _template.Owner?.IsRowSelected(this) ?? false;
            set => _template.Owner?.SetRowSelected(this, value);
        }

        /// <summary>Whether the row is the grid's current row; setting it makes it current.</summary>
        public bool IsCurrent
        {
            get => _template.Owner != null && _template.Owner.CurrentRow == this;
            set
            {
                var grid = _template.Owner;
                if (grid == null)
                {
                    return;
                }

                if (value)
                {
                    grid.CurrentRow = this;
                }
                else if (grid.CurrentRow == this)
                {
                    grid.CurrentRow = null;
                }
            }
        }

        /// <summary>Whether the row is shown (a hidden row stays in the rows).</summary>
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                _template.OnRowsViewChanged();
            }
        }

        /// <summary>The row this row belongs to in a hierarchy, or null for a row of the master template.</summary>
        public virtual GridViewRowInfo Parent => _template.GetParentRowOf(this);

        /// <summary>The depth of the row's template: 0 for the master template, 1 for its child template, ...</summary>
        public int HierarchyLevel => _template.Level;

        /// <summary>Any object the caller keeps with the row.</summary>
        public object Tag { get; set; }

        /// <summary>The row's element, once the grid painted it.</summary>
        [Browsable(false)]
        internal GridRowElement RowElement => _rowElement;

        /// <summary>The position kept by the rows collection.</summary>
        internal int InternalIndex { get; set; } = -1;

        /// <summary>
        /// Whether the row has child rows in a child template.
        /// </summary>
        public bool HasChildRows()
        {
            return _template.HasChildRows(this);
        }

        /// <summary>
        /// Returns the value of a cell: the bound field of <see cref="DataBoundItem"/>, or the value kept in the row.
        /// </summary>
        internal virtual object GetValue(GridViewColumn column)
        {
            if (DataBoundItem != null && _template.TryReadBoundValue(this, column, out var value))
            {
                return value;
            }

            return _values != null && _values.TryGetValue(column, out var kept) ? kept : null;
        }

        /// <summary>
        /// Sets the value of a cell and reports the change to the grid.
        /// </summary>
        internal void SetValue(GridViewColumn column, object value)
        {
            var old = GetValue(column);
            if (Equals(old, value))
            {
                return;
            }

            if (DataBoundItem == null || !_template.TryWriteBoundValue(this, column, value))
            {
                SetLocalValue(column, value);
            }

            _template.OnCellValueChanged(this, column);
        }

        /// <summary>Keeps a value in the row itself.</summary>
        internal void SetLocalValue(GridViewColumn column, object value)
        {
            if (_values == null)
            {
                _values = new Dictionary<GridViewColumn, object>();
            }

            _values[column] = value;
        }

        /// <summary>Whether the row keeps values of its own.</summary>
        internal bool HasLocalValues => _values != null && _values.Values.Any(value => value != null && !(value is string text && text.Length == 0));

        /// <summary>Drops the values kept in the row.</summary>
        internal void ClearLocalValues()
        {
            _values = null;
        }

        /// <summary>The view of a child template under this row.</summary>
        internal GridViewInfo GetChildViewInfo(GridViewTemplate childTemplate)
        {
            if (_childViews == null)
            {
                _childViews = new Dictionary<GridViewTemplate, GridViewInfo>();
            }

            if (!_childViews.TryGetValue(childTemplate, out var view))
            {
                view = new GridViewInfo(childTemplate, this);
                _childViews.Add(childTemplate, view);
            }

            return view;
        }

        /// <summary>Returns the row's element, creating it under the table element on first use.</summary>
        internal GridRowElement EnsureRowElement(GridTableElement table)
        {
            if (_rowElement == null || _rowElement.IsDisposed)
            {
                _rowElement = CreateRowElement();
                _rowElement.Initialize(this);
                table.Children.Add(_rowElement);
            }

            return _rowElement;
        }

        /// <summary>Releases the row's element when the row leaves the grid.</summary>
        internal void ReleaseRowElement()
        {
            if (_rowElement == null)
            {
                return;
            }

            var element = _rowElement;
            _rowElement = null;
            element.ReleaseCells();
            element.Parent?.Children.Remove(element);
            element.Dispose();
        }

        /// <summary>Creates the element that shows the row.</summary>
        internal virtual GridRowElement CreateRowElement()
        {
            return new GridDataRowElement();
        }
    }
}
