// Stand-in for Telerik UI for WinForms: the grid control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A grid built on a hosted <see cref="DataGridView"/>: it shows the columns and rows of its
    /// <see cref="MasterTemplate"/> (unbound rows or a data source) and, through <see cref="Relations"/>, the child
    /// rows of child templates under expanded rows; it edits, sorts, filters and selects rows and raises its
    /// events with the row, column and cell elements concerned. Cells are painted from their elements after the
    /// formatting events, so the handlers' colours, fonts, texts and images show.
    /// </summary>
    public class RadGridView : RadControl
    {
        private readonly List<GridViewRowInfo> _selectedRows = new List<GridViewRowInfo>();
        private GridViewElement _gridViewElement;
        private MasterGridViewTemplate _masterTemplate;
        private GridViewPresenter _presenter;
        private GridViewRelationCollection _relations;
        private BaseGridBehavior _behavior;
        private GridViewRowInfo _currentRow;
        private bool _autoGenerateHierarchy;
        private bool _autoSizeRows;
        private bool _showNoDataText = true;
        private RadGridViewBeginEditMode _beginEditMode = RadGridViewBeginEditMode.BeginEditOnKeystrokeOrF2;

        /// <summary>
        /// Creates an empty grid.
        /// </summary>
        public RadGridView()
        {
            _masterTemplate = new MasterGridViewTemplate();
            _relations = new GridViewRelationCollection(this);
            _presenter = new GridViewPresenter(this);
            _gridViewElement.Initialize(this);
            _behavior = new BaseGridBehavior(_gridViewElement);
            _masterTemplate.SetOwner(this);
            HostControl(_presenter.View);
        }

        /// <summary>Raised when a cell (or column header) is clicked; the sender is the cell element.</summary>
        public event GridViewCellEventHandler CellClick;

        /// <summary>Raised when a cell (or column header) is double-clicked; the sender is the cell element.</summary>
        public event GridViewCellEventHandler CellDoubleClick;

        /// <summary>Raised before a data cell is painted; the sender is the cell element.</summary>
        public event CellFormattingEventHandler CellFormatting;

        /// <summary>Raised before any cell (header, expander and indent cells too) is painted.</summary>
        public event CellFormattingEventHandler ViewCellFormatting;

        /// <summary>Raised before a data row is painted; the sender is the row element.</summary>
        public event RowFormattingEventHandler RowFormatting;

        /// <summary>Raised before any row (header and new rows too) is painted; the sender is the row element.</summary>
        public event RowFormattingEventHandler ViewRowFormatting;

        /// <summary>Raised when the mouse moves over a cell; the sender is the cell element.</summary>
        public event MouseEventHandler CellMouseMove;

        /// <summary>Raised when the current cell is about to be left; Cancel keeps it.</summary>
        public event CellValidatingEventHandler CellValidating;

        /// <summary>Raised after a cell's value changed.</summary>
        public event GridViewCellEventHandler CellValueChanged;

        /// <summary>Raised when a row was expanded or collapsed.</summary>
        public event EventHandler<ChildViewExpandedEventArgs> ChildViewExpanded;

        /// <summary>Raised when the button of a command cell is clicked; the sender is the cell element.</summary>
        public event GridViewCellEventHandler CommandCellClick;

        /// <summary>Raised before the context menu opens; the handler may change, replace or cancel it.</summary>
        public event ContextMenuOpeningEventHandler ContextMenuOpening;

        /// <summary>Raised after the grid read its data source.</summary>
        public event EventHandler<GridViewBindingCompleteEventArgs> DataBindingComplete;

        /// <summary>Raised after the selected rows changed.</summary>
        public event EventHandler SelectionChanged;

        /// <summary>Raised after the sort keys of a template changed.</summary>
        public event EventHandler<GridViewCollectionChangedEventArgs> SortChanged;

        /// <summary>Raised before a header click changes the sort; Cancel keeps it.</summary>
        public event EventHandler<GridViewCollectionChangingEventArgs> SortChanging;

        /// <summary>Raised after the user added a row through the new row.</summary>
        public event GridViewRowEventHandler UserAddedRow;

        /// <summary>Raised before the user adds a row through the new row; Cancel keeps the new row open.</summary>
        public event GridViewRowCancelEventHandler UserAddingRow;

        /// <summary>Raised after the user deleted rows.</summary>
        public event GridViewRowEventHandler UserDeletedRow;

        /// <summary>Raised before the user deletes rows (Delete key, context menu); Cancel keeps them.</summary>
        public event GridViewRowCancelEventHandler UserDeletingRow;

        /// <summary>
        /// Raised when the value of an editor changed: the sender is the editor (a <see cref="RadCheckBoxEditor"/>
        /// for a clicked check box, the text box while typing), or the cell (<see cref="GridViewCellInfo"/>) set
        /// by the header check box of a check box column.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>The top template.</summary>
        [Browsable(false)]
        public MasterGridViewTemplate MasterTemplate => _masterTemplate;

        /// <summary>The view of the master template's rows.</summary>
        [Browsable(false)]
        public GridViewInfo MasterView => _masterTemplate.TemplateViewInfo;

        /// <summary>The grid's main element.</summary>
        [Browsable(false)]
        public GridViewElement GridViewElement => _gridViewElement;

        /// <summary>The table element that shows the rows.</summary>
        [Browsable(false)]
        public GridTableElement TableElement => _gridViewElement.TableElement;

        /// <summary>The grid's input behaviour.</summary>
        [Browsable(false)]
        public BaseGridBehavior Behavior => _behavior;

        /// <summary>The relations between the grid's templates.</summary>
        [Browsable(false)]
        public GridViewRelationCollection Relations => _relations;

        /// <summary>The master template's columns.</summary>
        [Browsable(false)]
        public GridViewColumnCollection Columns => _masterTemplate.Columns;

        /// <summary>The master template's rows.</summary>
        [Browsable(false)]
        public GridViewRowCollection Rows => _masterTemplate.Rows;

        /// <summary>The number of the master template's rows.</summary>
        [Browsable(false)]
        public int RowCount => _masterTemplate.Rows.Count;

        /// <summary>The selected rows.</summary>
        [Browsable(false)]
        public GridViewSelectedRowsCollection SelectedRows => new GridViewSelectedRowsCollection(_selectedRows.ToList());

        /// <summary>The master template's sort keys.</summary>
        [Browsable(false)]
        public SortDescriptorCollection SortDescriptors => _masterTemplate.SortDescriptors;

        /// <summary>The master template's filters.</summary>
        [Browsable(false)]
        public FilterDescriptorCollection FilterDescriptors => _masterTemplate.FilterDescriptors;

        /// <summary>The master template's data source.</summary>
        [Browsable(false)]
        public object DataSource
        {
            get => _masterTemplate.DataSource;
            set => _masterTemplate.DataSource = value;
        }

        /// <summary>The table of a DataSet data source.</summary>
        public string DataMember
        {
            get => _masterTemplate.DataMember;
            set => _masterTemplate.DataMember = value;
        }

        /// <summary>
        /// Whether the relations of a DataSet data source become child templates of the master template.
        /// </summary>
        public bool AutoGenerateHierarchy
        {
            get => _autoGenerateHierarchy;
            set
            {
                if (_autoGenerateHierarchy == value)
                {
                    return;
                }

                _autoGenerateHierarchy = value;
                _masterTemplate.GenerateHierarchy();
            }
        }

        /// <summary>The row with the focus, or null; setting it selects the row and scrolls to it.</summary>
        [Browsable(false)]
        public GridViewRowInfo CurrentRow
        {
            get => _currentRow;
            set
            {
                if (value is GridViewTableHeaderRowInfo)
                {
                    return;
                }

                var selectionChanged = false;
                if (value == null || value is GridViewNewRowInfo)
                {
                    selectionChanged = _selectedRows.Count > 0;
                    _selectedRows.Clear();
                }
                else if (_selectedRows.Count != 1 || _selectedRows[0] != value)
                {
                    _selectedRows.Clear();
                    _selectedRows.Add(value);
                    selectionChanged = true;
                }

                _currentRow = value;
                _presenter.ShowCurrentRow();
                if (selectionChanged)
                {
                    OnSelectionChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>Whether the user can add rows through the new row.</summary>
        public bool AllowAddNewRow
        {
            get => _masterTemplate.AllowAddNewRow;
            set => _masterTemplate.AllowAddNewRow = value;
        }

        /// <summary>Whether the user can delete rows.</summary>
        public bool AllowDeleteRow
        {
            get => _masterTemplate.AllowDeleteRow;
            set => _masterTemplate.AllowDeleteRow = value;
        }

        /// <summary>Whether the user can edit cells.</summary>
        public bool AllowEditRow
        {
            get => _masterTemplate.AllowEditRow;
            set => _masterTemplate.AllowEditRow = value;
        }

        /// <summary>Whether nothing in the master template can be changed by the user.</summary>
        public bool ReadOnly
        {
            get => _masterTemplate.ReadOnly;
            set => _masterTemplate.ReadOnly = value;
        }

        /// <summary>How the master template's columns are sized.</summary>
        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => _masterTemplate.AutoSizeColumnsMode;
            set => _masterTemplate.AutoSizeColumnsMode = value;
        }

        /// <summary>Whether the row header column is shown.</summary>
        public bool ShowRowHeaderColumn
        {
            get => _masterTemplate.ShowRowHeaderColumn;
            set => _masterTemplate.ShowRowHeaderColumn = value;
        }

        /// <summary>Whether the column headers are shown.</summary>
        public bool ShowColumnHeaders
        {
            get => _masterTemplate.ShowColumnHeaders;
            set => _masterTemplate.ShowColumnHeaders = value;
        }

        /// <summary>Whether a header click sorts.</summary>
        public bool EnableSorting
        {
            get => _masterTemplate.EnableSorting;
            set => _masterTemplate.EnableSorting = value;
        }

        /// <summary>Whether the filters apply.</summary>
        public bool EnableFiltering
        {
            get => _masterTemplate.EnableFiltering;
            set => _masterTemplate.EnableFiltering = value;
        }

        /// <summary>Whether rows can be grouped (kept).</summary>
        public bool EnableGrouping
        {
            get => _masterTemplate.EnableGrouping;
            set => _masterTemplate.EnableGrouping = value;
        }

        /// <summary>Whether a right click on a column header opens the context menu.</summary>
        public bool AllowColumnHeaderContextMenu
        {
            get => _masterTemplate.AllowColumnHeaderContextMenu;
            set => _masterTemplate.AllowColumnHeaderContextMenu = value;
        }

        /// <summary>Whether the user may size columns automatically (kept).</summary>
        public bool AllowAutoSizeColumns { get; set; }

        /// <summary>Whether rows grow to fit the wrapped text of their cells.</summary>
        public bool AutoSizeRows
        {
            get => _autoSizeRows;
            set
            {
                _autoSizeRows = value;
                _presenter.InvalidateView();
            }
        }

        /// <summary>What starts the editing of a cell.</summary>
        public RadGridViewBeginEditMode BeginEditMode
        {
            get => _beginEditMode;
            set
            {
                _beginEditMode = value;
                _presenter.InvalidateView();
            }
        }

        /// <summary>What Enter does in the new row.</summary>
        public RadGridViewNewRowEnterKeyMode NewRowEnterKeyMode { get; set; } = RadGridViewNewRowEnterKeyMode.EnterMovesToNextRow;

        /// <summary>The images of the grid (kept; cells take images from the formatting events).</summary>
        public ImageList ImageList { get; set; }

        /// <summary>Whether a filtering row is shown (kept; filters are set in code).</summary>
        public bool ShowFilteringRow { get; set; }

        /// <summary>Whether a group panel is shown (kept; the stand-in shows none).</summary>
        public bool ShowGroupPanel { get; set; } = true;

        /// <summary>Whether header cells show filter buttons (kept).</summary>
        public bool ShowHeaderCellButtons { get; set; }

        /// <summary>Whether an empty grid says that it has no data.</summary>
        public bool ShowNoDataText
        {
            get => _showNoDataText;
            set
            {
                _showNoDataText = value;
                _presenter.Invalidate();
            }
        }

        /// <summary>Whether child views get their own scroll bars (kept; the grid scrolls as a whole).</summary>
        public bool UseScrollbarsInHierarchy { get; set; }

        /// <summary>Opens and closes the cell editors.</summary>
        [Browsable(false)]
        public GridViewEditManager EditorManager => _gridViewElement.EditorManager;

        /// <summary>The engine that shows the grid in the hosted control.</summary>
        internal GridViewPresenter Presenter => _presenter;

        /// <summary>
        /// Suspends the refreshing of the grid.
        /// </summary>
        public void BeginUpdate()
        {
            _masterTemplate.BeginUpdate();
        }

        /// <summary>
        /// Resumes the refreshing of the grid and refreshes it.
        /// </summary>
        public void EndUpdate()
        {
            _masterTemplate.EndUpdate(true);
        }

        /// <summary>
        /// Sets the master template's column widths to what their headers and cells need.
        /// </summary>
        public void BestFitColumns()
        {
            _masterTemplate.BestFitColumns();
        }

        /// <summary>
        /// Unselects all rows.
        /// </summary>
        public void ClearSelection()
        {
            if (_selectedRows.Count == 0)
            {
                return;
            }

            _selectedRows.Clear();
            _presenter.ShowSelection();
            OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>Whether a row is selected.</summary>
        internal bool IsRowSelected(GridViewRowInfo row)
        {
            return _selectedRows.Contains(row);
        }

        /// <summary>Selects or unselects a row (selecting one unselects the others without MultiSelect).</summary>
        internal void SetRowSelected(GridViewRowInfo row, bool selected)
        {
            if (row is GridViewNewRowInfo || row is GridViewTableHeaderRowInfo)
            {
                return;
            }

            if (selected)
            {
                if (_selectedRows.Contains(row))
                {
                    return;
                }

                if (!_masterTemplate.MultiSelect)
                {
                    _selectedRows.Clear();
                }

                _selectedRows.Add(row);
            }
            else if (!_selectedRows.Remove(row))
            {
                return;
            }

            _presenter.ShowSelection();
            OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>Takes the user's selection from the hosted control.</summary>
        internal void SetSelectionFromView(IList<GridViewRowInfo> rows)
        {
            var kept = _selectedRows.Where(rows.Contains).ToList();
            var added = rows.Where(row => !kept.Contains(row)).ToList();
            var changed = kept.Count != _selectedRows.Count || added.Count > 0;
            if (!changed)
            {
                return;
            }

            _selectedRows.Clear();
            _selectedRows.AddRange(kept);
            _selectedRows.AddRange(added);
            OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>Takes the user's current row from the hosted control.</summary>
        internal void SetCurrentFromView(GridViewRowInfo row)
        {
            _currentRow = row;
        }

        /// <summary>The selected rows, for the presenter.</summary>
        internal IReadOnlyList<GridViewRowInfo> SelectedRowsInternal => _selectedRows;

        /// <summary>Forgets removed rows.</summary>
        internal void OnRowsRemoved(IList<GridViewRowInfo> rows)
        {
            var changed = false;
            foreach (var row in rows)
            {
                changed |= _selectedRows.Remove(row);
                if (_currentRow == row)
                {
                    _currentRow = null;
                }
            }

            if (changed)
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        /// <summary>Shows a row's child rows or hides them, and raises ChildViewExpanded.</summary>
        internal void OnRowExpandedChanged(GridViewRowInfo row)
        {
            _presenter.InvalidateView();
            ChildViewExpanded?.Invoke(this, new ChildViewExpandedEventArgs(row, row.IsExpanded));
        }

        /// <summary>Shows a changed cell value and raises CellValueChanged.</summary>
        internal void OnCellValueChanged(GridViewRowInfo row, GridViewColumn column)
        {
            var template = row.ViewTemplate;
            if (template.SortDescriptors.Contains(column.Name) || (template.EnableFiltering && template.FilterDescriptors.Any(filter => filter.PropertyName == column.Name)))
            {
                _presenter.InvalidateView();
            }
            else
            {
                _presenter.InvalidateRow(row);
            }

            CellValueChanged?.Invoke(this, new GridViewCellEventArgs(row, column, EditorManager.ActiveEditor));
        }

        /// <summary>Raises SortChanged.</summary>
        internal void OnSortChanged(GridViewTemplate template)
        {
            SortChanged?.Invoke(this, new GridViewCollectionChangedEventArgs(template));
        }

        /// <summary>Raises SortChanging; returns whether a handler cancelled the change.</summary>
        internal bool RaiseSortChanging(GridViewTemplate template, object oldValue, object newValue)
        {
            var args = new GridViewCollectionChangingEventArgs(template, oldValue, newValue);
            SortChanging?.Invoke(this, args);
            return args.Cancel;
        }

        /// <summary>Makes the first row current after a new binding and raises DataBindingComplete.</summary>
        internal void OnDataBindingComplete(GridViewTemplate template, ListChangedType type)
        {
            if (template != _masterTemplate)
            {
                return;
            }

            if (_currentRow == null || !_masterTemplate.Rows.Contains(_currentRow))
            {
                CurrentRow = _masterTemplate.GetViewRows(null).FirstOrDefault();
            }

            DataBindingComplete?.Invoke(this, new GridViewBindingCompleteEventArgs(type));
        }

        internal void RaiseCellClick(GridCellElement cell, GridViewCellEventArgs e) => CellClick?.Invoke(cell, e);

        internal void RaiseCellDoubleClick(GridCellElement cell, GridViewCellEventArgs e) => CellDoubleClick?.Invoke(cell, e);

        internal void RaiseCellFormatting(GridCellElement cell, CellFormattingEventArgs e) => CellFormatting?.Invoke(cell, e);

        internal void RaiseViewCellFormatting(GridCellElement cell, CellFormattingEventArgs e) => ViewCellFormatting?.Invoke(cell, e);

        internal void RaiseRowFormatting(GridRowElement row, RowFormattingEventArgs e) => RowFormatting?.Invoke(row, e);

        internal void RaiseViewRowFormatting(GridRowElement row, RowFormattingEventArgs e) => ViewRowFormatting?.Invoke(row, e);

        internal void RaiseCellMouseMove(GridCellElement cell, MouseEventArgs e) => CellMouseMove?.Invoke(cell, e);

        internal void RaiseCellValidating(CellValidatingEventArgs e) => CellValidating?.Invoke(this, e);

        internal void RaiseCommandCellClick(GridCellElement cell, GridViewCellEventArgs e) => CommandCellClick?.Invoke(cell, e);

        internal void RaiseContextMenuOpening(ContextMenuOpeningEventArgs e) => ContextMenuOpening?.Invoke(this, e);

        internal void RaiseUserAddingRow(GridViewRowCancelEventArgs e) => UserAddingRow?.Invoke(this, e);

        internal void RaiseUserAddedRow(GridViewRowEventArgs e) => UserAddedRow?.Invoke(this, e);

        internal void RaiseUserDeletingRow(GridViewRowCancelEventArgs e) => UserDeletingRow?.Invoke(this, e);

        internal void RaiseUserDeletedRow(GridViewRowEventArgs e) => UserDeletedRow?.Invoke(this, e);

        internal void RaiseValueChanged(object sender) => ValueChanged?.Invoke(sender, EventArgs.Empty);

        /// <summary>Raises SelectionChanged.</summary>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _gridViewElement = new GridViewElement();
            parent.Children.Add(_gridViewElement);
        }

        /// <inheritdoc />
        protected override RadElement HitTestElement(Point location)
        {
            return _presenter?.HitTest(location);
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(element, e);
            _presenter?.OnElementPropertyChanged(element, e);
        }

        /// <inheritdoc />
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (_presenter != null && e.Control != _presenter.View)
            {
                e.Control.BringToFront();
            }
        }

        /// <inheritdoc />
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (_presenter != null && !BackColor.IsEmpty && BackColor.A == 255)
            {
                _presenter.View.BackgroundColor = BackColor;
            }
        }

        /// <inheritdoc />
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _presenter?.InvalidateView();
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _presenter?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
