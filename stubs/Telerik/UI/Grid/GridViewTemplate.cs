// Stand-in for Telerik UI for WinForms: a level of a grid (its columns, rows, data source, sort and filter).
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A level of a grid: its columns, its rows (unbound, or read from <see cref="DataSource"/>: a list, a
    /// binding list, a data table or set, or any sequence of objects, whose public properties become columns),
    /// its sort and filter keys and its child templates. The master template is the top level; a child
    /// template's rows hang under the rows of its parent through a <see cref="GridViewRelation"/>.
    /// </summary>
    public class GridViewTemplate
    {
        private readonly GridViewColumnCollection _columns;
        private readonly GridViewRowCollection _rows;
        private readonly GridViewTemplateCollection _templates;
        private readonly SortDescriptorCollection _sortDescriptors = new SortDescriptorCollection();
        private readonly FilterDescriptorCollection _filterDescriptors = new FilterDescriptorCollection();
        private RadGridView _owner;
        private GridViewInfo _templateViewInfo;
        private object _dataSource;
        private string _dataMember = string.Empty;
        private IList _list;
        private IBindingList _bindingList;
        private Type _itemType;
        private PropertyDescriptorCollection _itemProperties;
        private bool _rowsReordered;
        private bool _syncPosted;
        private int _updateCount;
        private int _sortEventSuppression;
        private bool _allowAddNewRow = true;
        private bool _readOnly;
        private bool _allowEditRow = true;
        private bool _showColumnHeaders = true;
        private bool _showRowHeaderColumn = true;
        private bool _enableFiltering;
        private bool _multiSelect;
        private bool _enableAlternatingRowColor;
        private string _newRowText = "Click here to add a new row";
        private GridViewAutoSizeColumnsMode _autoSizeColumnsMode;

        /// <summary>
        /// Creates an empty template.
        /// </summary>
        public GridViewTemplate()
        {
            _columns = new GridViewColumnCollection(this);
            _rows = new GridViewRowCollection(this);
            _templates = new GridViewTemplateCollection(this);
            _sortDescriptors.CollectionChanged += OnSortDescriptorsChanged;
            _filterDescriptors.CollectionChanged += OnFilterDescriptorsChanged;
        }

        /// <summary>The columns.</summary>
        public GridViewColumnCollection Columns => _columns;

        /// <summary>All rows, filtered ones included.</summary>
        public GridViewRowCollection Rows => _rows;

        /// <summary>The rows of the top level of this template as shown: filtered and sorted.</summary>
        public GridViewChildRowCollection ChildRows => new GridViewChildRowCollection(GetViewRows(null));

        /// <summary>The child templates.</summary>
        public GridViewTemplateCollection Templates => _templates;

        /// <summary>The parent template, or null for the master template.</summary>
        public GridViewTemplate Parent { get; private set; }

        /// <summary>The sort keys: column names and directions.</summary>
        public SortDescriptorCollection SortDescriptors => _sortDescriptors;

        /// <summary>The filters, applied while <see cref="EnableFiltering"/>.</summary>
        public FilterDescriptorCollection FilterDescriptors => _filterDescriptors;

        /// <summary>
        /// The data: a list (its objects' public properties become columns), a binding list (its changes show),
        /// a DataTable or DataSet (with <see cref="DataMember"/>), or any sequence (read once). Null removes the
        /// rows and the generated columns.
        /// </summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                Bind();
            }
        }

        /// <summary>The table of a DataSet source (empty: its first table).</summary>
        public string DataMember
        {
            get => _dataMember;
            set
            {
                value = value ?? string.Empty;
                if (_dataMember == value)
                {
                    return;
                }

                _dataMember = value;
                if (_dataSource != null)
                {
                    Bind();
                }
            }
        }

        /// <summary>Whether binding makes a column for each field of the data.</summary>
        public bool AutoGenerateColumns { get; set; } = true;

        /// <summary>Whether the view shows a row for adding rows (unless read-only).</summary>
        public bool AllowAddNewRow
        {
            get => _allowAddNewRow;
            set
            {
                _allowAddNewRow = value;
                OnRowsViewChanged();
            }
        }

        /// <summary>Whether the user can delete rows (Delete key).</summary>
        public bool AllowDeleteRow { get; set; } = true;

        /// <summary>Whether the user can edit cells.</summary>
        public bool AllowEditRow
        {
            get => _allowEditRow;
            set
            {
                _allowEditRow = value;
                OnRowsViewChanged();
            }
        }

        /// <summary>Whether nothing can be edited, added or deleted.</summary>
        public bool ReadOnly
        {
            get => _readOnly;
            set
            {
                _readOnly = value;
                OnRowsViewChanged();
            }
        }

        /// <summary>How the columns are sized.</summary>
        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => _autoSizeColumnsMode;
            set
            {
                _autoSizeColumnsMode = value;
                _owner?.Presenter.InvalidateLayout();
            }
        }

        /// <summary>Whether the column headers are shown.</summary>
        public bool ShowColumnHeaders
        {
            get => _showColumnHeaders;
            set
            {
                _showColumnHeaders = value;
                OnRowsViewChanged();
            }
        }

        /// <summary>Whether the row header column (the current-row marker) is shown.</summary>
        public bool ShowRowHeaderColumn
        {
            get => _showRowHeaderColumn;
            set
            {
                _showRowHeaderColumn = value;
                OnRowsViewChanged();
            }
        }

        /// <summary>Whether a click on a column header sorts.</summary>
        public bool EnableSorting { get; set; } = true;

        /// <summary>Whether <see cref="FilterDescriptors"/> filter the rows.</summary>
        public bool EnableFiltering
        {
            get => _enableFiltering;
            set
            {
                _enableFiltering = value;
                OnRowsViewChanged();
            }
        }

        /// <summary>Whether rows can be grouped (kept; the stand-in shows no group panel).</summary>
        public bool EnableGrouping { get; set; } = true;

        /// <summary>Whether several rows can be selected.</summary>
        public bool MultiSelect
        {
            get => _multiSelect;
            set
            {
                _multiSelect = value;
                OnRowsViewChanged();
            }
        }

        /// <summary>Whether every other row has a tinted background.</summary>
        public bool EnableAlternatingRowColor
        {
            get => _enableAlternatingRowColor;
            set
            {
                _enableAlternatingRowColor = value;
                _owner?.Presenter.Invalidate();
            }
        }

        /// <summary>Whether sorting also reorders <see cref="Rows"/> (and so the rows' indexes).</summary>
        public bool AllowRowReorder { get; set; }

        /// <summary>Whether the user can drag columns to other places (kept; columns keep their order).</summary>
        public bool AllowColumnReorder { get; set; } = true;

        /// <summary>Whether a column chooser is offered (kept).</summary>
        public bool AllowColumnChooser { get; set; } = true;

        /// <summary>Whether a right click on a cell opens the context menu.</summary>
        public bool AllowCellContextMenu { get; set; } = true;

        /// <summary>Whether a right click on a column header opens the context menu.</summary>
        public bool AllowColumnHeaderContextMenu { get; set; } = true;

        /// <summary>Whether columns can be dragged to a group panel (kept).</summary>
        public bool AllowDragToGroup { get; set; } = true;

        /// <summary>The text of the new row.</summary>
        public string NewRowText
        {
            get => _newRowText;
            set
            {
                _newRowText = value ?? string.Empty;
                _owner?.Presenter.Invalidate();
            }
        }

        /// <summary>The grid that shows the template, or null.</summary>
        internal RadGridView Owner => _owner;

        /// <summary>The depth: 0 for the master template.</summary>
        internal int Level => Parent == null ? 0 : Parent.Level + 1;

        /// <summary>Changes whenever the set of rows or a relation key changes.</summary>
        internal int Version { get; private set; }

        /// <summary>The view of the template's rows without a parent row.</summary>
        internal GridViewInfo TemplateViewInfo => _templateViewInfo ?? (_templateViewInfo = new GridViewInfo(this, null));

        /// <summary>Whether nothing in the template can be changed by the user.</summary>
        internal bool IsReadOnly => _readOnly;

        /// <summary>Whether the view shows a new row.</summary>
        internal bool ShowsNewRow => _allowAddNewRow && !IsReadOnly;

        /// <summary>
        /// Suspends the refreshing of the grid until <see cref="EndUpdate()"/>.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCount++;
            _owner?.Presenter.BeginUpdate();
        }

        /// <summary>
        /// Resumes the refreshing of the grid and refreshes it.
        /// </summary>
        public void EndUpdate()
        {
            EndUpdate(true);
        }

        /// <summary>
        /// Resumes the refreshing of the grid; refreshes it when <paramref name="notify"/>.
        /// </summary>
        public void EndUpdate(bool notify)
        {
            if (_updateCount > 0)
            {
                _updateCount--;
            }

            _owner?.Presenter.EndUpdate(notify);
        }

        /// <summary>
        /// Resumes the refreshing of the grid after the given change and refreshes it.
        /// </summary>
        public void EndUpdate(DataViewChangedEventArgs e)
        {
            EndUpdate(true);
        }

        /// <summary>
        /// Sets every column's width to what its header and cells need.
        /// </summary>
        public void BestFitColumns()
        {
            foreach (var column in _columns.ToList())
            {
                BestFitColumn(column);
            }
        }

        /// <summary>
        /// Reads the data again and shows it.
        /// </summary>
        public void Refresh()
        {
            if (_list != null)
            {
                SyncRows();
            }

            _owner?.Presenter.InvalidateView();
        }

        /// <summary>Links the template to a parent template (null to unlink).</summary>
        internal void AttachTo(GridViewTemplate parent)
        {
            Parent = parent;
            SetOwner(parent?._owner);
        }

        /// <summary>Makes a grid (or none) the owner of the template and its children.</summary>
        internal void SetOwner(RadGridView owner)
        {
            if (_owner == owner)
            {
                return;
            }

            if (_owner != null)
            {
                foreach (var row in _rows.Items)
                {
                    row.ReleaseRowElement();
                }
            }

            _owner = owner;
            foreach (var child in _templates)
            {
                child.SetOwner(owner);
            }

            _owner?.Presenter.InvalidateView();
        }

        /// <summary>Asks the grid to show the rows again (after a change of rows, filter or sort).</summary>
        internal void OnRowsViewChanged()
        {
            _owner?.Presenter.InvalidateView();
        }

        /// <summary>Called by the columns collection when columns were added, removed or moved.</summary>
        internal void OnColumnsChanged()
        {
            _owner?.Presenter.OnColumnsChanged(this);
        }

        /// <summary>Called by a column when one of its values changed.</summary>
        internal void OnColumnChanged(GridViewColumn column, bool layout)
        {
            if (_owner == null)
            {
                return;
            }

            if (layout)
            {
                _owner.Presenter.InvalidateLayout();
            }
            else
            {
                _owner.Presenter.Invalidate();
            }
        }

        /// <summary>Called by a row when a cell value changed.</summary>
        internal void OnCellValueChanged(GridViewRowInfo row, GridViewColumn column)
        {
            if (IsRelationKey(column.Name))
            {
                Version++;
            }

            _owner?.OnCellValueChanged(row, column);
        }

        /// <summary>
        /// The value of a named field of a row: its column's value, or the property of its object.
        /// </summary>
        internal object GetFieldValue(GridViewRowInfo row, string name)
        {
            var column = _columns[name];
            if (column != null)
            {
                return row.GetValue(column);
            }

            var property = FindProperty(name);
            if (property != null && row.DataBoundItem != null)
            {
                return ReadProperty(property, row.DataBoundItem);
            }

            return null;
        }

        /// <summary>Reads a bound column's value from a row's object; false for an unbound column.</summary>
        internal bool TryReadBoundValue(GridViewRowInfo row, GridViewColumn column, out object value)
        {
            value = null;
            var property = FindBoundProperty(column);
            if (property == null)
            {
                return false;
            }

            value = ReadProperty(property, row.DataBoundItem);
            return true;
        }

        /// <summary>Writes a bound column's value to a row's object; false when the column is unbound or read-only.</summary>
        internal bool TryWriteBoundValue(GridViewRowInfo row, GridViewColumn column, object value)
        {
            var property = FindBoundProperty(column);
            if (property == null || property.IsReadOnly)
            {
                return false;
            }

            WriteProperty(property, row.DataBoundItem, value);
            return true;
        }

        /// <summary>The type a column's values are converted to when edited.</summary>
        internal Type GetValueType(GridViewColumn column)
        {
            var property = FindBoundProperty(column);
            if (property != null)
            {
                return property.PropertyType;
            }

            return (column as GridViewDataColumn)?.DataType ?? typeof(string);
        }

        /// <summary>Whether the column's bound property can't be written.</summary>
        internal bool IsBoundReadOnly(GridViewColumn column)
        {
            var property = FindBoundProperty(column);
            return property != null && property.IsReadOnly;
        }

        /// <summary>Adds an unbound row with values in column order.</summary>
        internal GridViewRowInfo AddUnboundRow(object[] values)
        {
            var row = new GridViewDataRowInfo(this);
            for (var i = 0; i < values.Length && i < _columns.Count; i++)
            {
                row.SetLocalValue(_columns[i], values[i]);
            }

            _rows.Items.Add(row);
            OnRowSetChanged();
            return row;
        }

        /// <summary>Removes a row and, for a bound row, its object from the data source.</summary>
        internal void RemoveRow(GridViewRowInfo row)
        {
            var item = row.DataBoundItem;
            if (item != null && _list != null)
            {
                try
                {
                    if (item is DataRowView rowView)
                    {
                        rowView.Delete();
                    }
                    else if (!_list.IsReadOnly && !_list.IsFixedSize)
                    {
                        _list.Remove(item);
                    }
                }
                catch (Exception)
                {
                    // The source refuses the removal; the row still leaves the grid.
                }
            }

            if (_rows.Items.Remove(row))
            {
                OnRowsRemoved(new[] { row });
                OnRowSetChanged();
            }
        }

        /// <summary>Removes all rows and clears a bound source that allows it.</summary>
        internal void ClearRows()
        {
            if (_list != null && !(_list is DataView) && !_list.IsReadOnly && !_list.IsFixedSize)
            {
                try
                {
                    _list.Clear();
                }
                catch (Exception)
                {
                    // The source refuses; the rows still leave the grid.
                }
            }

            if (_rows.Items.Count == 0)
            {
                return;
            }

            var removed = _rows.Items.ToList();
            _rows.Items.Clear();
            OnRowsRemoved(removed);
            OnRowSetChanged();
        }

        /// <summary>
        /// Adds a row made of the values typed in the new row: a new object in a bound source, else an unbound
        /// row. Returns the added row.
        /// </summary>
        internal GridViewRowInfo AddRowFromNewRow(GridViewNewRowInfo newRow)
        {
            if (_list == null)
            {
                return AddUnboundRow(_columns.Select(column => newRow.GetValue(column)).ToArray());
            }

            object item;
            if (_list is DataView view)
            {
                var rowView = view.AddNew();
                FillItem(rowView, newRow);
                rowView.EndEdit();
                item = rowView;
            }
            else if (_list is IBindingList bindingList && bindingList.AllowNew && _itemType != null && _itemType.GetConstructor(Type.EmptyTypes) != null)
            {
                item = bindingList.AddNew();
                FillItem(item, newRow);
                (item as IEditableObject)?.EndEdit();
                (bindingList as ICancelAddNew)?.EndNew(bindingList.IndexOf(item));
            }
            else
            {
                item = Activator.CreateInstance(_itemType ?? typeof(object), true);
                FillItem(item, newRow);
                _list.Add(item);
            }

            SyncRows();
            var key = KeyOf(item);
            var added = _rows.Items.FirstOrDefault(row => ReferenceEquals(KeyOf(row.DataBoundItem), key));
            if (added != null)
            {
                foreach (var column in _columns.Where(column => FindBoundProperty(column) == null))
                {
                    added.SetLocalValue(column, newRow.GetValue(column));
                }
            }

            return added;
        }

        /// <summary>The rows of a view: the template's rows (no parent) or a parent row's child rows, filtered and sorted.</summary>
        internal List<GridViewRowInfo> GetViewRows(GridViewRowInfo parent)
        {
            IEnumerable<GridViewRowInfo> source = parent == null ? _rows.Items : (IEnumerable<GridViewRowInfo>)(ParentRelation?.GetChildRows(parent) ?? new GridViewRowInfo[0]);
            var rows = source.Where(PassesFilter).ToList();
            return _sortDescriptors.Count > 0 ? SortRows(rows) : rows;
        }

        /// <summary>The child rows of a row of this template (in the first child template that has a relation).</summary>
        internal List<GridViewRowInfo> GetChildRowsOf(GridViewRowInfo row)
        {
            var relation = ChildRelation;
            return relation == null ? new List<GridViewRowInfo>() : relation.ChildTemplate.GetViewRows(row);
        }

        /// <summary>Whether a row of this template has shown child rows.</summary>
        internal bool HasChildRows(GridViewRowInfo row)
        {
            var relation = ChildRelation;
            return relation != null && relation.GetChildRows(row).Any(relation.ChildTemplate.PassesFilter);
        }

        /// <summary>The parent row of a row of this template, or null.</summary>
        internal GridViewRowInfo GetParentRowOf(GridViewRowInfo row)
        {
            return ParentRelation?.GetParentRow(row);
        }

        /// <summary>The relation that links this template to its parent, or null.</summary>
        internal GridViewRelation ParentRelation => _owner?.Relations.FirstOrDefault(relation => relation.ChildTemplate == this && relation.ParentTemplate != null);

        /// <summary>The relation that links this template to its first related child template, or null.</summary>
        internal GridViewRelation ChildRelation => _owner?.Relations.FirstOrDefault(relation => relation.ParentTemplate == this && relation.ChildTemplate != null);

        /// <summary>
        /// Sets the sort by a column (single key unless <paramref name="multiSortMode"/>) and raises SortChanged once.
        /// </summary>
        internal void SortBy(GridViewColumn column, RadSortOrder sortOrder, bool multiSortMode)
        {
            _sortEventSuppression++;
            try
            {
                if (!multiSortMode)
                {
                    _sortDescriptors.Clear();
                }
                else
                {
                    var index = _sortDescriptors.IndexOf(column.Name);
                    if (index >= 0)
                    {
                        _sortDescriptors.RemoveAt(index);
                    }
                }

                if (sortOrder != RadSortOrder.None)
                {
                    _sortDescriptors.Add(column.Name, sortOrder == RadSortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                }
            }
            finally
            {
                _sortEventSuppression--;
            }

            _owner?.OnSortChanged(this);
            OnRowsViewChanged();
        }

        /// <summary>Sets a column's width to what its header and cells need.</summary>
        internal void BestFitColumn(GridViewColumn column)
        {
            var font = _owner?.Font ?? Control.DefaultFont;
            var width = TextRenderer.MeasureText(column.HeaderText ?? string.Empty, font).Width + 16;
            if (column.HeaderImage != null)
            {
                width += column.HeaderImage.Width + 4;
            }

            foreach (var row in _rows.Items)
            {
                width = Math.Max(width, MeasureCell(row, column, font) + 12);
            }

            column.Width = width;
        }

        /// <summary>The text a value shows as.</summary>
        internal static string FormatValue(object value)
        {
            if (value == null || value is DBNull || value is Image)
            {
                return string.Empty;
            }

            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Converts a value to a type (for writing to a property): null for no value, the text converted.</summary>
        internal static object ConvertValue(object value, Type type)
        {
            if (value is DBNull)
            {
                value = null;
            }

            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }

            if (target.IsInstanceOfType(value))
            {
                return value;
            }

            if (value is string text)
            {
                if (text.Length == 0 && (Nullable.GetUnderlyingType(type) != null || !type.IsValueType))
                {
                    return target == typeof(string) ? text : null;
                }

                var converter = TypeDescriptor.GetConverter(target);
                if (converter.CanConvertFrom(typeof(string)))
                {
                    return converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
                }
            }

            if (target == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }

            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }

        /// <summary>Whether the row passes the filters (and is visible).</summary>
        internal bool PassesFilter(GridViewRowInfo row)
        {
            if (!row.IsVisible)
            {
                return false;
            }

            return !_enableFiltering || _filterDescriptors.Count == 0 || _filterDescriptors.Evaluate(name => GetFieldValue(row, name));
        }

        /// <summary>Binds the master template's DataSet relations as child templates (AutoGenerateHierarchy).</summary>
        internal void GenerateHierarchy()
        {
            if (_owner == null)
            {
                return;
            }

            RemoveGeneratedHierarchy();
            if (!_owner.AutoGenerateHierarchy || !(_list is DataView view) || view.Table == null)
            {
                return;
            }

            GenerateChildTemplates(this, view.Table);
            OnRowsViewChanged();
        }

        /// <summary>Forgets the rows removed from the template (their elements, selection and current state).</summary>
        private void OnRowsRemoved(IList<GridViewRowInfo> removed)
        {
            foreach (var row in removed)
            {
                row.ReleaseRowElement();
                row.InternalIndex = -1;
            }

            _owner?.OnRowsRemoved(removed);
        }

        /// <summary>Renumbers the rows and shows the change.</summary>
        private void OnRowSetChanged()
        {
            _rows.UpdateIndexes();
            Version++;
            OnRowsViewChanged();
        }

        private void GenerateChildTemplates(GridViewTemplate parent, DataTable table)
        {
            foreach (DataRelation dataRelation in table.ChildRelations)
            {
                var child = new GridViewTemplate { IsGenerated = true };
                parent.Templates.Add(child);
                child.DataSource = dataRelation.ChildTable;
                var relation = new GridViewRelation(parent)
                {
                    ChildTemplate = child,
                    RelationName = dataRelation.RelationName,
                    IsAutoGenerated = true
                };
                relation.ParentColumnNames.AddRange(dataRelation.ParentColumns.Select(column => column.ColumnName));
                relation.ChildColumnNames.AddRange(dataRelation.ChildColumns.Select(column => column.ColumnName));
                _owner.Relations.Add(relation);
                GenerateChildTemplates(child, dataRelation.ChildTable);
            }
        }

        private void RemoveGeneratedHierarchy()
        {
            foreach (var relation in _owner.Relations.Where(relation => relation.IsAutoGenerated).ToList())
            {
                _owner.Relations.Remove(relation);
            }

            foreach (var child in _templates.Where(child => child.IsGenerated).ToList())
            {
                child.DataSource = null;
                _templates.Remove(child);
            }
        }

        /// <summary>Whether the grid made the template from a data set relation.</summary>
        internal bool IsGenerated { get; set; }

        /// <summary>Resets the template: no data, columns, rows, child templates, keys (MasterGridViewTemplate.Reset).</summary>
        internal void ResetAll()
        {
            BeginUpdate();
            try
            {
                DetachList();
                _dataSource = null;
                _list = null;
                _itemType = null;
                _itemProperties = null;
                _rowsReordered = false;
                if (_rows.Items.Count > 0)
                {
                    var removed = _rows.Items.ToList();
                    _rows.Items.Clear();
                    OnRowsRemoved(removed);
                }

                _columns.Clear();
                if (_owner != null)
                {
                    foreach (var relation in _owner.Relations.ToList())
                    {
                        _owner.Relations.Remove(relation);
                    }
                }

                foreach (var child in _templates.ToList())
                {
                    child.ResetAll();
                }

                _templates.Clear();
                _sortEventSuppression++;
                try
                {
                    _sortDescriptors.Clear();
                }
                finally
                {
                    _sortEventSuppression--;
                }

                _filterDescriptors.Clear();
                OnRowSetChanged();
            }
            finally
            {
                EndUpdate(true);
            }
        }

        private bool IsRelationKey(string name)
        {
            return _owner != null && _owner.Relations.Any(relation =>
                (relation.ChildTemplate == this && relation.ChildColumnNames.Contains(name)) ||
                (relation.ParentTemplate == this && relation.ParentColumnNames.Contains(name)));
        }

        private int MeasureCell(GridViewRowInfo row, GridViewColumn column, Font font)
        {
            object value;
            try
            {
                value = row.GetValue(column);
            }
            catch (Exception)
            {
                return 0;
            }

            if (column is GridViewCheckBoxColumn)
            {
                return 16;
            }

            if (value is Image image)
            {
                return image.Width;
            }

            var text = column is GridViewCommandColumn command && command.UseDefaultText ? command.DefaultText : FormatValue(value);
            return string.IsNullOrEmpty(text) ? 0 : TextRenderer.MeasureText(text, font).Width;
        }

        private List<GridViewRowInfo> SortRows(List<GridViewRowInfo> rows)
        {
            var sorts = _sortDescriptors.ToList();
            var keyed = rows.Select(row => new KeyValuePair<GridViewRowInfo, object[]>(row, sorts.Select(sort => SafeFieldValue(row, sort.PropertyName)).ToArray())).ToList();
            var comparer = Comparer<object[]>.Create((x, y) =>
            {
                for (var i = 0; i < sorts.Count; i++)
                {
                    var result = FilterDescriptor.CompareValues(x[i], y[i]);
                    if (result != 0)
                    {
                        return sorts[i].Direction == ListSortDirection.Ascending ? result : -result;
                    }
                }

                return 0;
            });
            return keyed.OrderBy(pair => pair.Value, comparer).Select(pair => pair.Key).ToList();
        }

        private object SafeFieldValue(GridViewRowInfo row, string name)
        {
            try
            {
                return GetFieldValue(row, name);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void OnSortDescriptorsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (AllowRowReorder && _sortDescriptors.Count > 0)
            {
                var sorted = SortRows(_rows.Items);
                _rows.Items.Clear();
                _rows.Items.AddRange(sorted);
                _rowsReordered = true;
                _rows.UpdateIndexes();
                Version++;
            }

            if (_sortEventSuppression == 0)
            {
                _owner?.OnSortChanged(this);
            }

            OnRowsViewChanged();
        }

        private void OnFilterDescriptorsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnRowsViewChanged();
        }

        private void FillItem(object item, GridViewNewRowInfo newRow)
        {
            foreach (var column in _columns)
            {
                var property = FindBoundProperty(column);
                var value = newRow.GetValue(column);
                if (property == null || property.IsReadOnly || value == null)
                {
                    continue;
                }

                try
                {
                    property.SetValue(item, item is DataRowView && value == null ? DBNull.Value : ConvertValue(value, property.PropertyType));
                }
                catch (Exception)
                {
                    // A value the field doesn't take stays out of the new object.
                }
            }
        }

        private PropertyDescriptor FindBoundProperty(GridViewColumn column)
        {
            var fieldName = (column as GridViewDataColumn)?.FieldName;
            return string.IsNullOrEmpty(fieldName) ? null : FindProperty(fieldName);
        }

        private PropertyDescriptor FindProperty(string name)
        {
            if (_itemProperties == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            return _itemProperties.Find(name, false) ?? _itemProperties.Find(name, true);
        }

        private static object ReadProperty(PropertyDescriptor property, object item)
        {
            try
            {
                var value = property.GetValue(item);
                return value is DBNull ? null : value;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void WriteProperty(PropertyDescriptor property, object item, object value)
        {
            if (item is DataRowView rowView)
            {
                property.SetValue(item, value == null ? DBNull.Value : ConvertValue(value, property.PropertyType));
                rowView.EndEdit();
                return;
            }

            property.SetValue(item, ConvertValue(value, property.PropertyType));
        }

        private void Bind()
        {
            DetachList();
            RemoveGeneratedColumns();
            _list = ResolveList(_dataSource, _dataMember, out _itemType, out _itemProperties);
            _rowsReordered = false;
            if (_list != null && AutoGenerateColumns && _itemProperties != null)
            {
                GenerateColumns();
            }

            if (_list == null && _rows.Items.Count > 0 && _rows.Items.Any(row => row.DataBoundItem != null))
            {
                var removed = _rows.Items.ToList();
                _rows.Items.Clear();
                OnRowsRemoved(removed);
            }

            if (_list != null)
            {
                SyncRows();
            }
            else
            {
                OnRowSetChanged();
            }

            _bindingList = _list as IBindingList;
            if (_bindingList != null)
            {
                _bindingList.ListChanged += OnListChanged;
            }

            if (Parent == null)
            {
                GenerateHierarchy();
            }

            _owner?.OnDataBindingComplete(this, ListChangedType.Reset);
        }

        private void DetachList()
        {
            if (_bindingList != null)
            {
                _bindingList.ListChanged -= OnListChanged;
                _bindingList = null;
            }
        }

        private void RemoveGeneratedColumns()
        {
            var generated = _columns.Where(column => column.IsAutoGenerated).ToList();
            foreach (var column in generated)
            {
                _columns.Remove(column);
            }
        }

        private void GenerateColumns()
        {
            foreach (PropertyDescriptor property in _itemProperties)
            {
                if (!property.IsBrowsable || (typeof(IList).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(string)))
                {
                    continue;
                }

                if (_columns.Any(column => column.Name == property.Name || column.FieldName == property.Name))
                {
                    continue;
                }

                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                GridViewDataColumn column;
                if (type == typeof(bool))
                {
                    column = new GridViewCheckBoxColumn(property.Name);
                }
                else if (typeof(Image).IsAssignableFrom(type))
                {
                    column = new GridViewImageColumn(property.Name);
                }
                else
                {
                    column = new GridViewTextBoxColumn(property.Name) { DataType = type };
                }

                column.HeaderText = property.DisplayName;
                column.IsAutoGenerated = true;
                column.ReadOnly = property.IsReadOnly && !(column is GridViewImageColumn);
                _columns.Add(column);
            }
        }

        private static IList ResolveList(object dataSource, string dataMember, out Type itemType, out PropertyDescriptorCollection properties)
        {
            itemType = null;
            properties = null;
            var source = dataSource;
            if (source is DataSet dataSet)
            {
                var table = string.IsNullOrEmpty(dataMember) ? (dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null) : dataSet.Tables[dataMember];
                source = table?.DefaultView;
            }
            else if (source is DataTable dataTable)
            {
                source = dataTable.DefaultView;
            }
            else if (source is IListSource listSource && !(source is IList))
            {
                source = listSource.GetList();
            }

            if (source == null || source is string)
            {
                return null;
            }

            IList list;
            if (source is IList sourceList)
            {
                list = sourceList;
            }
            else if (source is IEnumerable sequence)
            {
                list = sequence.Cast<object>().ToList();
            }
            else
            {
                return null;
            }

            if (source is ITypedList typed)
            {
                properties = typed.GetItemProperties(null);
                itemType = source is DataView ? typeof(DataRowView) : null;
                return list;
            }

            itemType = ElementTypeOf(source.GetType());
            if ((itemType == null || itemType == typeof(object)) && list.Count > 0 && list[0] != null)
            {
                itemType = list[0].GetType();
            }

            properties = itemType == null ? new PropertyDescriptorCollection(new PropertyDescriptor[0]) : TypeDescriptor.GetProperties(itemType);
            return list;
        }

        private static Type ElementTypeOf(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }

            foreach (var candidate in new[] { typeof(IList<>), typeof(IEnumerable<>) })
            {
                var match = type.IsGenericType && type.GetGenericTypeDefinition() == candidate
                    ? type
                    : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == candidate);
                if (match != null)
                {
                    return match.GetGenericArguments()[0];
                }
            }

            return null;
        }

        private static object KeyOf(object item)
        {
            return item is DataRowView rowView ? rowView.Row : item;
        }

        private IEnumerable<object> CurrentItems()
        {
            var items = new List<object>(_list.Count);
            for (var i = 0; i < _list.Count; i++)
            {
                items.Add(_list[i]);
            }

            return items;
        }

        /// <summary>
        /// Brings the rows in line with the data source: rows of objects still there are kept (with their
        /// state), rows of removed objects go, new objects get rows. The rows follow the source's order unless
        /// a sort reordered them, when new rows come last.
        /// </summary>
        private void SyncRows()
        {
            var items = CurrentItems().ToList();
            var existing = new Dictionary<object, GridViewRowInfo>(GridViewItemKeyComparer.Instance);
            foreach (var row in _rows.Items)
            {
                if (row.DataBoundItem != null)
                {
                    var key = KeyOf(row.DataBoundItem);
                    if (!existing.ContainsKey(key))
                    {
                        existing.Add(key, row);
                    }
                }
            }

            var used = new HashSet<GridViewRowInfo>();
            var fresh = new List<GridViewRowInfo>(items.Count);
            foreach (var item in items)
            {
                if (item == null)
                {
                    continue;
                }

                if (existing.TryGetValue(KeyOf(item), out var row) && used.Add(row))
                {
                    row.DataBoundItem = item;
                }
                else
                {
                    row = new GridViewDataRowInfo(this) { DataBoundItem = item };
                    used.Add(row);
                }

                fresh.Add(row);
            }

            List<GridViewRowInfo> ordered;
            if (_rowsReordered)
            {
                var freshSet = new HashSet<GridViewRowInfo>(fresh);
                var kept = _rows.Items.Where(freshSet.Contains).ToList();
                var keptSet = new HashSet<GridViewRowInfo>(kept);
                ordered = kept.Concat(fresh.Where(row => !keptSet.Contains(row))).ToList();
            }
            else
            {
                ordered = fresh;
            }

            var removed = _rows.Items.Where(row => !used.Contains(row)).ToList();
            _rows.Items.Clear();
            _rows.Items.AddRange(ordered);
            if (removed.Count > 0)
            {
                OnRowsRemoved(removed);
            }

            OnRowSetChanged();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            var grid = _owner;
            if (grid != null && !grid.IsDisposed && grid.IsHandleCreated && grid.InvokeRequired)
            {
                if (_syncPosted)
                {
                    return;
                }

                _syncPosted = true;
                try
                {
                    grid.BeginInvoke((MethodInvoker)(() =>
                    {
                        _syncPosted = false;
                        ApplyListChange(new ListChangedEventArgs(ListChangedType.Reset, -1));
                    }));
                }
                catch (InvalidOperationException)
                {
                    _syncPosted = false;
                }

                return;
            }

            ApplyListChange(e);
        }

        private void ApplyListChange(ListChangedEventArgs e)
        {
            if (_list == null)
            {
                return;
            }

            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (_sortDescriptors.Count > 0 || (_enableFiltering && _filterDescriptors.Count > 0) || _owner?.Relations.Count > 0)
                {
                    Version++;
                    OnRowsViewChanged();
                }
                else
                {
                    _owner?.Presenter.Invalidate();
                }

                return;
            }

            try
            {
                SyncRows();
            }
            catch (Exception)
            {
                // The source is being changed elsewhere; read it again once that is done.
                _owner?.Presenter.Post(() => ApplyListChange(new ListChangedEventArgs(ListChangedType.Reset, -1)));
                return;
            }

            if (e.ListChangedType == ListChangedType.Reset)
            {
                _owner?.OnDataBindingComplete(this, ListChangedType.Reset);
            }
        }
    }
}
