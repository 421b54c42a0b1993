// Stand-in for Telerik UI for WinForms: the base of a grid's columns.
using System.ComponentModel;
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A column of a grid template: its name, header, width (and limits), visibility, sort order and whether
    /// its cells can be edited. A change shows in the grid at once.
    /// </summary>
    public abstract class GridViewColumn : IDisposable
    {
        private string _name = string.Empty;
        private string _headerText = string.Empty;
        private int _width = 100;
        private int _minWidth;
        private int _maxWidth;
        private bool _isVisible = true;
        private bool _readOnly;
        private bool _allowSort = true;
        private bool _allowResize = true;
        private bool _wrapText;
        private ContentAlignment _textAlignment = ContentAlignment.MiddleLeft;
        private Image _headerImage;

        /// <summary>The column's name; cells are found by it (Cells["Name"]).</summary>
        public string Name
        {
            get => _name;
            set
            {
                _name = value ?? string.Empty;
                OnChanged(false);
            }
        }

        /// <summary>The text of the column's header.</summary>
        public string HeaderText
        {
            get => _headerText;
            set
            {
                _headerText = value ?? string.Empty;
                OnChanged(false);
            }
        }

        /// <summary>
        /// The width; in a template that fills the grid (<see cref="GridViewAutoSizeColumnsMode.Fill"/>) it is the
        /// column's share and then reads the width it got.
        /// </summary>
        public int Width
        {
            get => _width;
            set
            {
                value = Math.Max(0, value);
                if (_width == value)
                {
                    return;
                }

                _width = value;
                OnChanged(true);
            }
        }

        /// <summary>The smallest width (0 for none).</summary>
        public int MinWidth
        {
            get => _minWidth;
            set
            {
                _minWidth = Math.Max(0, value);
                OnChanged(true);
            }
        }

        /// <summary>The largest width (0 for none).</summary>
        public int MaxWidth
        {
            get => _maxWidth;
            set
            {
                _maxWidth = Math.Max(0, value);
                OnChanged(true);
            }
        }

        /// <summary>Whether the column is shown.</summary>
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
                OwnerTemplate?.OnColumnsChanged();
            }
        }

        /// <summary>Whether the column's cells can't be edited.</summary>
        public bool ReadOnly
        {
            get => _readOnly;
            set => _readOnly = value;
        }

        /// <summary>Whether a click on the header sorts by the column (and whether <see cref="Sort"/> does).</summary>
        public bool AllowSort
        {
            get => _allowSort;
            set => _allowSort = value;
        }

        /// <summary>Whether the user can drag the column's width.</summary>
        public bool AllowResize
        {
            get => _allowResize;
            set
            {
                _allowResize = value;
                OnChanged(true);
            }
        }

        /// <summary>Whether the cells' text wraps to more lines.</summary>
        public bool WrapText
        {
            get => _wrapText;
            set
            {
                _wrapText = value;
                OnChanged(false);
            }
        }

        /// <summary>Where the cells' text sits.</summary>
        public ContentAlignment TextAlignment
        {
            get => _textAlignment;
            set
            {
                _textAlignment = value;
                OnChanged(false);
            }
        }

        /// <summary>An image shown in the header, before its text.</summary>
        public Image HeaderImage
        {
            get => _headerImage;
            set
            {
                _headerImage = value;
                OnChanged(false);
            }
        }

        /// <summary>Whether the column is offered in a column chooser (kept).</summary>
        public bool VisibleInColumnChooser { get; set; } = true;

        /// <summary>Any object the caller keeps with the column.</summary>
        public object Tag { get; set; }

        /// <summary>The template that holds the column, or null.</summary>
        [Browsable(false)]
        public GridViewTemplate OwnerTemplate { get; internal set; }

        /// <summary>The column's position in its template's columns, or -1.</summary>
        [Browsable(false)]
        public int Index => OwnerTemplate != null && this is GridViewDataColumn data ? OwnerTemplate.Columns.IndexOf(data) : -1;

        /// <summary>How the template is sorted by this column.</summary>
        [Browsable(false)]
        public RadSortOrder SortOrder
        {
            get
            {
                var sorts = OwnerTemplate?.SortDescriptors;
                var index = sorts?.IndexOf(Name) ?? -1;
                if (index < 0)
                {
                    return RadSortOrder.None;
                }

                return sorts[index].Direction == ListSortDirection.Ascending ? RadSortOrder.Ascending : RadSortOrder.Descending;
            }
        }

        /// <summary>Whether the grid made the column from a field of its data source.</summary>
        [Browsable(false)]
        public bool IsAutoGenerated { get; internal set; }

        /// <summary>
        /// The type of the cell element that shows this column in a row: a header cell in table header rows, a
        /// data cell otherwise. A column overrides it to show its own cells.
        /// </summary>
        public virtual Type GetCellType(GridViewRowInfo row)
        {
            return row is GridViewTableHeaderRowInfo ? typeof(GridHeaderCellElement) : typeof(GridDataCellElement);
        }

        /// <summary>
        /// Sets the width to what the header and the cells need.
        /// </summary>
        public void BestFit()
        {
            OwnerTemplate?.BestFitColumn(this);
        }

        /// <summary>
        /// Sorts the template by this column (nothing happens while <see cref="AllowSort"/> is false): the
        /// column's key replaces the others unless <paramref name="multiSortMode"/>; None removes it.
        /// </summary>
        public void Sort(RadSortOrder sortOrder, bool multiSortMode)
        {
            if (!AllowSort || OwnerTemplate == null)
            {
                return;
            }

            OwnerTemplate.SortBy(this, sortOrder, multiSortMode);
        }

        /// <summary>
        /// Releases the column: it leaves its template.
        /// </summary>
        public void Dispose()
        {
            if (OwnerTemplate != null && this is GridViewDataColumn data)
            {
                OwnerTemplate.Columns.Remove(data);
            }
        }

        /// <summary>Sets the width the grid laid the column out at, without laying it out again.</summary>
        internal void SetLaidOutWidth(int width)
        {
            _width = width;
        }

        /// <summary>Tells the template that a value of the column changed.</summary>
        protected void OnChanged(bool layout)
        {
            OwnerTemplate?.OnColumnChanged(this, layout);
        }
    }
}
