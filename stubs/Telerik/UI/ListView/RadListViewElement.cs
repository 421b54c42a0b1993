// Stand-in for Telerik UI for WinForms: the main element of a list view, which holds its items, columns, groups and selection.
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element at the top of a <see cref="RadListView"/> (its GetChildAt(0)). It holds the items (or binds
    /// them to a data source), the columns of the details view, the groups, the selection and current item,
    /// filtering, sorting and grouping descriptors and the settings; the control draws what it says. Its child 0
    /// is the element of the current layout (<see cref="ViewElement"/>).
    /// </summary>
    public class RadListViewElement : LightVisualElement
    {
        private readonly List<ListViewDataItem> _selection = new List<ListViewDataItem>();
        private readonly FilterDescriptorCollection _filterDescriptors = new FilterDescriptorCollection();
        private readonly GroupDescriptorCollection _groupDescriptors = new GroupDescriptorCollection();
        private readonly SortDescriptorCollection _sortDescriptors = new SortDescriptorCollection();
        private readonly Dictionary<string, ListViewDataItemGroup> _autoGroups = new Dictionary<string, ListViewDataItemGroup>();
        private ListViewDataItemCollection _items;
        private ListViewDataItemGroupCollection _groups;
        private ListViewColumnCollection _columns;
        private ListViewSelectedItemCollection _selectedItems;
        private BaseListViewElement _viewElement;
        private ListViewType _viewType = ListViewType.ListView;
        private ListViewDataItem _currentItem;
        private ListViewDataItem _anchorItem;
        private ListViewDragDropService _dragDropService;
        private object _dataSource;
        private IList _boundList;
        private IBindingList _bindingList;
        private string _displayMember;
        private bool _columnsGenerated;
        private int _updateCount;
        private long _stamp;
        private long _resetStamp;
        private SelectionSnapshot _pendingSnapshot;
        private Size _itemSize = new Size(200, 20);
        private Size _groupItemSize = new Size(200, 20);
        private int _itemSpacing;
        private int _groupIndent = 25;
        private int _headerHeight = 24;
        private bool _showCheckBoxes;
        private bool _showGroups;
        private bool _showColumnHeaders = true;
        private bool _enableCustomGrouping;
        private bool _enableGrouping;
        private bool _enableFiltering;
        private bool _enableSorting;
        private bool _allowArbitraryItemHeight;
        private bool _allowArbitraryItemWidth;
        private bool _fullRowSelect = true;

        /// <summary>The items.</summary>
        public ListViewDataItemCollection Items => _items;

        /// <summary>The groups (custom grouping).</summary>
        public ListViewDataItemGroupCollection Groups => _groups;

        /// <summary>The columns of the details view.</summary>
        public ListViewColumnCollection Columns => _columns;

        /// <summary>The element of the current layout.</summary>
        public BaseListViewElement ViewElement => _viewElement;

        /// <summary>The layout.</summary>
        public ListViewType ViewType
        {
            get => _viewType;
            set
            {
                if (_viewType == value)
                {
                    return;
                }

                _viewType = value;
                DropVisualItems();
                var old = _viewElement;
                _viewElement = CreateViewElement(value);
                if (old != null)
                {
                    var index = Children.IndexOf(old);
                    Children.Remove(old);
                    Children.Insert(Math.Max(0, index), _viewElement);
                    old.Dispose();
                }
                else
                {
                    Children.Insert(0, _viewElement);
                }

                Reset();
            }
        }

        /// <summary>The selected items.</summary>
        public ListViewSelectedItemCollection SelectedItems => _selectedItems;

        /// <summary>The selected item (the current one when it is selected); setting it selects only that item.</summary>
        public ListViewDataItem SelectedItem
        {
            get => _currentItem != null && _selection.Contains(_currentItem) ? _currentItem : _selection.FirstOrDefault();
            set => ProcessSelection(value, false, null);
        }

        /// <summary>The item with the keyboard focus; setting it selects only that item (null clears the selection).</summary>
        public ListViewDataItem CurrentItem
        {
            get => _currentItem;
            set => ProcessSelection(value, false, null);
        }

        /// <summary>The position of the selected item in Items; -1 clears the selection.</summary>
        public int SelectedIndex
        {
            get => SelectedItem == null ? -1 : _items.IndexOf(SelectedItem);
            set => ProcessSelection(value >= 0 && value < _items.Count ? _items[value] : null, false, null);
        }

        /// <summary>The data the items are made from (a list; a binding list keeps them in step), or null; binding makes the first item current.</summary>
        public object DataSource
        {
            get => _dataSource;
            set => Bind(value);
        }

        /// <summary>The member of the data objects that gives the item texts.</summary>
        public string DisplayMember
        {
            get => _displayMember;
            set
            {
                _displayMember = value;
                Reset();
            }
        }

        /// <summary>Filters that shown items must pass (when EnableFiltering is on).</summary>
        public FilterDescriptorCollection FilterDescriptors => _filterDescriptors;

        /// <summary>Groupings of the items by their values (when EnableGrouping and ShowGroups are on).</summary>
        public GroupDescriptorCollection GroupDescriptors => _groupDescriptors;

        /// <summary>Sort orders of the shown items (when EnableSorting is on).</summary>
        public SortDescriptorCollection SortDescriptors => _sortDescriptors;

        /// <summary>Whether items show check boxes.</summary>
        public bool ShowCheckBoxes
        {
            get => _showCheckBoxes;
            set => SetAndRefresh(ref _showCheckBoxes, value);
        }

        /// <summary>Whether items show under group headers.</summary>
        public bool ShowGroups
        {
            get => _showGroups;
            set => SetAndRefresh(ref _showGroups, value);
        }

        /// <summary>Whether the details view shows column headers.</summary>
        public bool ShowColumnHeaders
        {
            get => _showColumnHeaders;
            set => SetAndRefresh(ref _showColumnHeaders, value);
        }

        /// <summary>Whether items group by the groups they name (Groups).</summary>
        public bool EnableCustomGrouping
        {
            get => _enableCustomGrouping;
            set => SetAndRefresh(ref _enableCustomGrouping, value);
        }

        /// <summary>Whether items group by GroupDescriptors.</summary>
        public bool EnableGrouping
        {
            get => _enableGrouping;
            set => SetAndRefresh(ref _enableGrouping, value);
        }

        /// <summary>Whether FilterDescriptors apply.</summary>
        public bool EnableFiltering
        {
            get => _enableFiltering;
            set => SetAndRefresh(ref _enableFiltering, value);
        }

        /// <summary>Whether SortDescriptors apply.</summary>
        public bool EnableSorting
        {
            get => _enableSorting;
            set => SetAndRefresh(ref _enableSorting, value);
        }

        /// <summary>Whether clicking a column header sorts by that column.</summary>
        public bool EnableColumnSort { get; set; }

        /// <summary>Whether several items may be selected (Ctrl and Shift clicks, lasso).</summary>
        public bool MultiSelect { get; set; }

        /// <summary>Whether dragging over empty space selects the items in the rectangle.</summary>
        public bool EnableLassoSelection { get; set; }

        /// <summary>Whether the whole row shows selected in the details view.</summary>
        public bool FullRowSelect
        {
            get => _fullRowSelect;
            set => SetAndRefresh(ref _fullRowSelect, value);
        }

        /// <summary>Whether F2 edits the current item's value.</summary>
        public bool AllowEdit { get; set; } = true;

        /// <summary>Whether Delete removes the selected items.</summary>
        public bool AllowRemove { get; set; } = true;

        /// <summary>Whether items can be dragged to other places in the list.</summary>
        public bool AllowDragDrop { get; set; }

        /// <summary>Whether items may be dragged (kept; callers that drag do it themselves).</summary>
        public bool AllowDrag { get; set; }

        /// <summary>Whether columns can be resized by dragging their header edges.</summary>
        public bool AllowColumnResize { get; set; } = true;

        /// <summary>Whether columns may be reordered (kept).</summary>
        public bool AllowColumnReorder { get; set; } = true;

        /// <summary>Whether each item is as high as its element wants.</summary>
        public bool AllowArbitraryItemHeight
        {
            get => _allowArbitraryItemHeight;
            set => SetAndRefresh(ref _allowArbitraryItemHeight, value);
        }

        /// <summary>Whether each tile is as wide as its element wants (icons view).</summary>
        public bool AllowArbitraryItemWidth
        {
            get => _allowArbitraryItemWidth;
            set => SetAndRefresh(ref _allowArbitraryItemWidth, value);
        }

        /// <summary>The size of an item (the row height in list and details views).</summary>
        public Size ItemSize
        {
            get => _itemSize;
            set
            {
                _itemSize = value;
                Refresh(true);
            }
        }

        /// <summary>The size of a group header.</summary>
        public Size GroupItemSize
        {
            get => _groupItemSize;
            set
            {
                _groupItemSize = value;
                Refresh(true);
            }
        }

        /// <summary>The space between items (may be negative, so borders overlap).</summary>
        public int ItemSpacing
        {
            get => _itemSpacing;
            set
            {
                _itemSpacing = value;
                Refresh(true);
            }
        }

        /// <summary>How far items in groups are indented.</summary>
        public int GroupIndent
        {
            get => _groupIndent;
            set
            {
                _groupIndent = value;
                Refresh(true);
            }
        }

        /// <summary>The height of the column headers.</summary>
        public int HeaderHeight
        {
            get => _headerHeight;
            set
            {
                _headerHeight = value;
                Refresh(true);
            }
        }

        /// <summary>Whether the list scrolls by flicks (kept).</summary>
        public bool EnableKineticScrolling { get; set; }

        /// <summary>Whether touch gestures apply (kept).</summary>
        public bool EnableGestures { get; set; } = true;

        /// <summary>When the horizontal scroll bar shows.</summary>
        public ScrollState HorizontalScrollState { get; set; } = ScrollState.AutoHide;

        /// <summary>The service that runs item drags (with AllowDragDrop on).</summary>
        public ListViewDragDropService DragDropService => _dragDropService ??= new ListViewDragDropService(this);

        /// <summary>Whether BeginUpdate was called without its EndUpdate.</summary>
        public bool IsUpdating => _updateCount > 0;

        /// <summary>The control the element belongs to.</summary>
        internal RadListView ListViewControl { get; set; }

        /// <summary>Whether the shown items are grouped.</summary>
        internal bool IsGrouping => _showGroups &&
                                    ((_enableCustomGrouping && _groups.Count > 0) ||
                                     (_enableGrouping && _groupDescriptors.Count > 0));

        /// <summary>
        /// Stops repainting until <see cref="EndUpdate"/>.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCount++;
        }

        /// <summary>
        /// Ends a batch of changes: every item element takes its item's values again and the list repaints.
        /// </summary>
        public void EndUpdate()
        {
            if (_updateCount > 0)
            {
                _updateCount--;
            }

            if (_updateCount == 0)
            {
                Reset();
            }
        }

        /// <summary>
        /// Makes every item element take its item's values again and repaints.
        /// </summary>
        public void Reset()
        {
            _resetStamp = ++_stamp;
            Refresh(true);
        }

        /// <summary>
        /// The value of a field of an item: the value of the column of that name, else the member of that name
        /// of its data object (filters, sorting and grouping read fields this way).
        /// </summary>
        public object GetFieldValue(ListViewDataItem item, string name)
        {
            var column = _columns[name];
            if (column != null)
            {
                return item[column];
            }

            return item.DataBoundItem != null ? GetBoundValue(item, name) : null;
        }

        /// <inheritdoc />
        protected override void InitializeFields()
        {
            base.InitializeFields();
            _items = new ListViewDataItemCollection(this);
            _groups = new ListViewDataItemGroupCollection(this);
            _columns = new ListViewColumnCollection(this);
            _selectedItems = new ListViewSelectedItemCollection(this, _selection);
            _filterDescriptors.CollectionChanged += (sender, e) => Refresh(true);
            _groupDescriptors.CollectionChanged += (sender, e) => Refresh(true);
            _sortDescriptors.CollectionChanged += (sender, e) => Refresh(true);
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _viewElement = CreateViewElement(_viewType);
            Children.Add(_viewElement);
            DrawBorder = true;
            DrawFill = true;
            BackColor = Color.White;
        }

        /// <inheritdoc />
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return SizeF.Empty;
        }

        /// <summary>
        /// Creates the element of a layout.
        /// </summary>
        protected virtual BaseListViewElement CreateViewElement(ListViewType viewType)
        {
            return viewType == ListViewType.DetailsView ? new DetailListViewElement(this) : new BaseListViewElement(this);
        }

        /// <summary>
        /// The element that shows an item, created (raising VisualItemCreating) when the item first shows.
        /// </summary>
        internal BaseListViewVisualItem GetVisualItem(ListViewDataItem item)
        {
            var container = _viewElement.ViewElement;
            var visualItem = item.VisualItem;
            if (visualItem != null && visualItem.Parent == container)
            {
                return visualItem;
            }

            BaseListViewVisualItem created;
            switch (_viewType)
            {
                case ListViewType.DetailsView:
                    created = new DetailListViewVisualItem();
                    break;
                case ListViewType.IconsView:
                    created = new IconListViewVisualItem();
                    break;
                default:
                    created = new SimpleListViewVisualItem();
                    break;
            }

            var args = new ListViewVisualItemCreatingEventArgs(created, _viewType);
            ListViewControl?.RaiseVisualItemCreating(args);
            visualItem = args.VisualItem ?? created;
            visualItem.Attach(item, this);
            visualItem.SyncStamp = -1;
            container.Children.Add(visualItem);
            item.VisualItem = visualItem;
            return visualItem;
        }

        /// <summary>
        /// Makes an item's element take the item's values when the item or the list changed since it last did.
        /// </summary>
        internal void EnsureSynchronized(BaseListViewVisualItem visualItem)
        {
            var item = visualItem.Data;
            if (item == null || visualItem.SyncStamp >= Math.Max(item.ChangeStamp, _resetStamp))
            {
                return;
            }

            visualItem.Synchronize();
            visualItem.SyncStamp = _stamp;
        }

        /// <summary>
        /// The shown items, filtered and sorted, in groups (a null group holds the items shown without a header).
        /// </summary>
        internal List<KeyValuePair<ListViewDataItemGroup, List<ListViewDataItem>>> GetShownGroups()
        {
            IEnumerable<ListViewDataItem> items = _items;
            if (_enableFiltering && _filterDescriptors.Count > 0)
            {
                items = items.Where(item => _filterDescriptors.Evaluate(name => GetFieldValue(item, name)));
            }

            if (_enableSorting && _sortDescriptors.Count > 0)
            {
                items = items.OrderBy(item => item, Comparer<ListViewDataItem>.Create(
                    (x, y) => _sortDescriptors.Compare(name => GetFieldValue(x, name), name => GetFieldValue(y, name))));
            }

            var list = items.ToList();
            var result = new List<KeyValuePair<ListViewDataItemGroup, List<ListViewDataItem>>>();
            if (!IsGrouping)
            {
                result.Add(new KeyValuePair<ListViewDataItemGroup, List<ListViewDataItem>>(null, list));
                return result;
            }

            if (_enableCustomGrouping && _groups.Count > 0)
            {
                var ungrouped = list.Where(item => item.Group == null || !_groups.Contains(item.Group)).ToList();
                if (ungrouped.Count > 0)
                {
                    result.Add(new KeyValuePair<ListViewDataItemGroup, List<ListViewDataItem>>(null, ungrouped));
                }

                foreach (var group in _groups)
                {
                    var members = list.Where(item => item.Group == group).ToList();
                    if (members.Count > 0)
                    {
                        result.Add(new KeyValuePair<ListViewDataItemGroup, List<ListViewDataItem>>(group, members));
                    }
                }

                return result;
            }

            var descriptor = _groupDescriptors[0];
            var keyed = list.GroupBy(item => descriptor.GetGroupKey(name => GetFieldValue(item, name))).ToList();
            var descending = descriptor.GroupNames.Count > 0 && descriptor.GroupNames[0].Direction == ListSortDirection.Descending;
            keyed = (descending
                ? keyed.OrderByDescending(g => g.Key, StringComparer.CurrentCultureIgnoreCase)
                : keyed.OrderBy(g => g.Key, StringComparer.CurrentCultureIgnoreCase)).ToList();
            foreach (var group in keyed)
            {
                if (!_autoGroups.TryGetValue(group.Key, out var header))
                {
                    header = new ListViewDataItemGroup(group.Key) { Owner = this };
                    _autoGroups[group.Key] = header;
                }

                result.Add(new KeyValuePair<ListViewDataItemGroup, List<ListViewDataItem>>(header, group.ToList()));
            }

            return result;
        }

        /// <summary>
        /// The items that show in a group.
        /// </summary>
        internal IEnumerable<ListViewDataItem> GetGroupItems(ListViewDataItemGroup group)
        {
            return GetShownGroups().Where(pair => pair.Key == group).SelectMany(pair => pair.Value);
        }

        /// <summary>
        /// Changes the current item and the selection, asking CurrentItemChanging first: a plain click selects
        /// only the item, <paramref name="toggle"/> (Ctrl, multi-select) adds or removes it, <paramref name="range"/>
        /// (Shift, multi-select) selects those items. Returns whether the change happened.
        /// </summary>
        internal bool ProcessSelection(ListViewDataItem item, bool toggle, IList<ListViewDataItem> range)
        {
            if (item != null && item.Owner != this)
            {
                return false;
            }

            if (item != _currentItem)
            {
                var changing = new ListViewItemChangingEventArgs(_currentItem, item);
                ListViewControl?.RaiseCurrentItemChanging(changing);
                if (changing.Cancel)
                {
                    return false;
                }
            }

            var snapshot = new SelectionSnapshot(this);
            if (item == null)
            {
                _selection.Clear();
            }
            else if (MultiSelect && toggle)
            {
                if (!_selection.Remove(item))
                {
                    _selection.Add(item);
                }

                _anchorItem = item;
            }
            else if (MultiSelect && range != null)
            {
                _selection.Clear();
                _selection.AddRange(range);
            }
            else
            {
                _selection.Clear();
                _selection.Add(item);
                _anchorItem = item;
            }

            _currentItem = item;
            RaiseSelectionEvents(snapshot);
            Refresh(false);
            ListViewControl?.EnsureItemVisible(item);
            return true;
        }

        /// <summary>
        /// Selects exactly the given items (a lasso), without moving the current item.
        /// </summary>
        internal void SetSelection(IEnumerable<ListViewDataItem> items)
        {
            var snapshot = new SelectionSnapshot(this);
            _selection.Clear();
            _selection.AddRange(items);
            RaiseSelectionEvents(snapshot);
            Refresh(false);
        }

        /// <summary>The item a Shift click extends the selection from.</summary>
        internal ListViewDataItem AnchorItem => _anchorItem ?? _currentItem;

        /// <summary>
        /// Unselects every item.
        /// </summary>
        internal void ClearSelection()
        {
            if (_selection.Count == 0)
            {
                return;
            }

            var snapshot = new SelectionSnapshot(this);
            _selection.Clear();
            RaiseSelectionEvents(snapshot);
            Refresh(false);
        }

        /// <summary>Reports an item added to Items.</summary>
        internal void OnItemAdded(ListViewDataItem item)
        {
            item.Owner = this;
            item.ChangeStamp = ++_stamp;
            Refresh(true);
        }

        /// <summary>
        /// Reports an item taken out of Items: its element goes, and so does its selection (the selection
        /// events are raised now, or with <see cref="OnItemsReset"/> for a batch).
        /// </summary>
        internal void OnItemRemoved(ListViewDataItem item, bool raise)
        {
            if (!raise && _pendingSnapshot == null)
            {
                _pendingSnapshot = new SelectionSnapshot(this);
            }

            var snapshot = raise ? new SelectionSnapshot(this) : null;
            item.Owner = null;
            if (item.VisualItem != null)
            {
                item.VisualItem.Parent?.Children.Remove(item.VisualItem);
                item.VisualItem = null;
            }

            _selection.Remove(item);
            if (_currentItem == item)
            {
                _currentItem = null;
            }

            if (_anchorItem == item)
            {
                _anchorItem = null;
            }

            if (snapshot != null)
            {
                RaiseSelectionEvents(snapshot);
            }

            Refresh(true);
        }

        /// <summary>Ends a batch of removals and additions, raising the selection events it caused.</summary>
        internal void OnItemsReset()
        {
            var snapshot = _pendingSnapshot;
            _pendingSnapshot = null;
            if (snapshot != null)
            {
                RaiseSelectionEvents(snapshot);
            }

            Refresh(true);
        }

        /// <summary>Reports a changed item value.</summary>
        internal void OnItemChanged(ListViewDataItem item, bool layout)
        {
            item.ChangeStamp = ++_stamp;
            Refresh(true);
        }

        /// <summary>Reports a changed check state.</summary>
        internal void OnItemCheckedChanged(ListViewDataItem item)
        {
            ListViewControl?.RaiseItemCheckedChanged(new ListViewItemEventArgs(item));
        }

        /// <summary>Reports changed groups.</summary>
        internal void OnGroupsChanged()
        {
            Refresh(true);
        }

        /// <summary>Reports changed columns: cells and headers follow.</summary>
        internal void OnColumnsChanged()
        {
            (_viewElement as DetailListViewElement)?.PruneHeaderCells(_columns);
            Reset();
        }

        /// <summary>
        /// The width that fits a column's header and the texts of its values.
        /// </summary>
        internal float MeasureColumn(ListViewDetailColumn column)
        {
            var font = Font;
            var width = System.Windows.Forms.TextRenderer.MeasureText(column.HeaderText ?? string.Empty, font).Width + 16;
            foreach (var item in _items)
            {
                var text = Convert.ToString(item[column]);
                if (!string.IsNullOrEmpty(text))
                {
                    width = Math.Max(width, System.Windows.Forms.TextRenderer.MeasureText(text, item.Font ?? font).Width + 12);
                }
            }

            return width;
        }

        /// <summary>The text of a bound item: its display member, or its data object's text.</summary>
        internal string GetBoundText(ListViewDataItem item)
        {
            var data = item.DataBoundItem;
            if (!string.IsNullOrEmpty(_displayMember))
            {
                var property = TypeDescriptor.GetProperties(data).Find(_displayMember, true);
                if (property != null)
                {
                    return Convert.ToString(property.GetValue(data)) ?? string.Empty;
                }
            }

            return Convert.ToString(data) ?? string.Empty;
        }

        /// <summary>The value of a member of a bound item's data object, or null.</summary>
        internal object GetBoundValue(ListViewDataItem item, string name)
        {
            var data = item.DataBoundItem;
            if (data == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            var property = TypeDescriptor.GetProperties(data).Find(name, true);
            return property?.GetValue(data);
        }

        /// <summary>
        /// Writes an edited value: into the bound data object's member when it has one, else into the item.
        /// </summary>
        internal void SetEditedValue(ListViewDataItem item, ListViewDetailColumn column, string text)
        {
            var name = column?.Name ?? _displayMember;
            if (item.DataBoundItem != null && !string.IsNullOrEmpty(name))
            {
                var property = TypeDescriptor.GetProperties(item.DataBoundItem).Find(name, true);
                if (property != null && !property.IsReadOnly)
                {
                    var converter = property.Converter;
                    property.SetValue(item.DataBoundItem, converter != null && converter.CanConvertFrom(typeof(string)) ? converter.ConvertFromString(text) : text);
                    OnItemChanged(item, true);
                    return;
                }
            }

            if (column != null)
            {
                item[column] = text;
            }
            else
            {
                item.Text = text;
            }
        }

        /// <summary>Raises CellCreating.</summary>
        internal void RaiseCellCreating(ListViewCellElementCreatingEventArgs e)
        {
            ListViewControl?.RaiseCellCreating(e);
        }

        /// <summary>Raises CellFormatting for a data cell.</summary>
        internal void RaiseCellFormatting(DetailListViewCellElement cell)
        {
            ListViewControl?.RaiseCellFormatting(new ListViewCellFormattingEventArgs(cell));
        }

        /// <summary>Raises VisualItemFormatting.</summary>
        internal void RaiseVisualItemFormatting(BaseListViewVisualItem visualItem)
        {
            ListViewControl?.RaiseVisualItemFormatting(new ListViewVisualItemEventArgs(visualItem));
        }

        /// <summary>
        /// Lays out and repaints the list (unless an update batch runs).
        /// </summary>
        internal void Refresh(bool layout)
        {
            if (_updateCount > 0)
            {
                ListViewControl?.MarkLayoutDirty();
                return;
            }

            ListViewControl?.RefreshView(layout);
        }

        private void SetAndRefresh(ref bool field, bool value)
        {
            field = value;
            Refresh(true);
        }

        private void RaiseSelectionEvents(SelectionSnapshot snapshot)
        {
            var control = ListViewControl;
            if (control == null)
            {
                return;
            }

            if (!snapshot.Selection.SequenceEqual(_selection))
            {
                control.RaiseSelectedItemsChanged();
            }

            if (snapshot.SelectedItem != SelectedItem)
            {
                control.RaiseSelectedItemChanged();
            }

            if (snapshot.CurrentItem != _currentItem)
            {
                control.RaiseCurrentItemChanged(new ListViewItemEventArgs(_currentItem));
            }
        }

        private void DropVisualItems()
        {
            foreach (var item in _items)
            {
                if (item.VisualItem != null)
                {
                    item.VisualItem.Parent?.Children.Remove(item.VisualItem);
                    item.VisualItem = null;
                }
            }
        }

        private void Bind(object source)
        {
            if (_bindingList != null)
            {
                _bindingList.ListChanged -= OnListChanged;
            }

            _dataSource = source;
            _bindingList = null;
            _boundList = source is IListSource listSource ? listSource.GetList() : source as IList;
            if (_boundList == null && source is IEnumerable enumerable)
            {
                _boundList = enumerable.Cast<object>().ToList();
            }

            if (_boundList is IBindingList bindingList)
            {
                _bindingList = bindingList;
                bindingList.ListChanged += OnListChanged;
            }

            GenerateColumns();
            RebuildBoundItems();
        }

        private void GenerateColumns()
        {
            if (_boundList == null || (_columns.Count > 0 && !_columnsGenerated))
            {
                return;
            }

            PropertyDescriptorCollection properties = null;
            if (_boundList is ITypedList typedList)
            {
                properties = typedList.GetItemProperties(null);
            }
            else
            {
                var itemType = _boundList.GetType().GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                    .Select(i => i.GetGenericArguments()[0])
                    .FirstOrDefault() ?? (_boundList.Count > 0 ? _boundList[0]?.GetType() : null);
                if (itemType != null && !itemType.IsPrimitive && !itemType.IsEnum && itemType != typeof(string) &&
                    itemType != typeof(decimal) && itemType != typeof(DateTime) && itemType != typeof(object))
                {
                    properties = TypeDescriptor.GetProperties(itemType);
                }
            }

            if (properties == null || properties.Count == 0)
            {
                return;
            }

            BeginUpdate();
            try
            {
                _columns.Clear();
                foreach (PropertyDescriptor property in properties)
                {
                    if (property.IsBrowsable)
                    {
                        _columns.Add(new ListViewDetailColumn(property.Name, property.DisplayName));
                    }
                }

                _columnsGenerated = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        private void RebuildBoundItems()
        {
            BeginUpdate();
            List<ListViewDataItem> items;
            try
            {
                items = _boundList == null
                    ? new List<ListViewDataItem>()
                    : _boundList.Cast<object>().Select(data => new ListViewDataItem { DataBoundItem = data }).ToList();
                _items.ResetTo(items);
                foreach (var item in items)
                {
                    ListViewControl?.RaiseItemDataBound(new ListViewItemEventArgs(item));
                }
            }
            finally
            {
                EndUpdate();
            }

            // As the library's currency manager does, a bound list makes its first shown item current
            // (and selected) when no item is, raising the selection events.
            if (_currentItem == null)
            {
                var first = GetShownGroups().SelectMany(pair => pair.Value).FirstOrDefault();
                if (first != null)
                {
                    ProcessSelection(first, false, null);
                }
            }

            ListViewControl?.RaiseBindingCompleted();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded when e.NewIndex >= 0 && e.NewIndex < _boundList.Count:
                {
                    var item = new ListViewDataItem { DataBoundItem = _boundList[e.NewIndex] };
                    _items.Insert(Math.Min(e.NewIndex, _items.Count), item);
                    ListViewControl?.RaiseItemDataBound(new ListViewItemEventArgs(item));
                    break;
                }

                case ListChangedType.ItemDeleted when e.NewIndex >= 0 && e.NewIndex < _items.Count:
                    _items.RemoveAt(e.NewIndex);
                    break;
                case ListChangedType.ItemChanged when e.NewIndex >= 0 && e.NewIndex < _items.Count:
                    OnItemChanged(_items[e.NewIndex], true);
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    break;
                default:
                    RebuildBoundItems();
                    break;
            }
        }

        private sealed class SelectionSnapshot
        {
            public SelectionSnapshot(RadListViewElement owner)
            {
                Selection = owner._selection.ToList();
                SelectedItem = owner.SelectedItem;
                CurrentItem = owner._currentItem;
            }

            public List<ListViewDataItem> Selection { get; }

            public ListViewDataItem SelectedItem { get; }

            public ListViewDataItem CurrentItem { get; }
        }
    }
}
