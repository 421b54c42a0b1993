// Stand-in for Telerik UI for WinForms: the owner-drawn surface a list view shows its items on.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Lays out the shown items of a <see cref="RadListView"/> (list rows, icon tiles or detail rows under
    /// column headers, in groups), has their elements take the items' values and paint themselves, draws
    /// selection, check boxes and group headers, and turns mouse and keys into selecting, checking, editing,
    /// removing, sorting, column resizing, lasso selection and item drags.
    /// </summary>
    internal class ListViewCanvas : ScrollableCanvas
    {
        private const int CheckColumnWidth = 22;
        private const int CheckSize = 13;
        private const int ResizeMargin = 4;

        private static readonly Color GroupFill = Color.FromArgb(240, 240, 240);

        private readonly RadListView _owner;
        private readonly List<Entry> _entries = new List<Entry>();
        private readonly Dictionary<ListViewDataItem, Entry> _entryOfItem = new Dictionary<ListViewDataItem, Entry>();
        private int _laidOutWidth = -1;
        private ListViewDataItem _hoverItem;
        private ListViewDataItem _pressedItem;
        private Point _pressPoint;
        private ListViewDetailColumn _resizeColumn;
        private int _resizeStartX;
        private float _resizeStartWidth;
        private ListViewDetailColumn _pressedHeader;
        private bool _lasso;
        private Rectangle _lassoRect;
        private List<ListViewDataItem> _lassoBase;
        private ListViewDataItem _editItem;
        private ListViewDetailColumn _editColumn;

        /// <summary>
        /// Creates the surface of the given list view.
        /// </summary>
        public ListViewCanvas(RadListView owner)
        {
            _owner = owner;
            HorizontalScrollEnabled = true;
        }

        /// <summary>Whether the surface is painting or placing elements (element changes then need no repaint).</summary>
        public bool IsBusy { get; private set; }

        private RadListViewElement List => _owner.ListViewElement;

        private bool IsDetails => List.ViewType == ListViewType.DetailsView;

        /// <inheritdoc />
        protected override int HeaderHeight => IsDetails && List.ShowColumnHeaders ? List.HeaderHeight : 0;

        /// <inheritdoc />
        protected override RadDragDropService DragService => List.DragDropService;

        /// <summary>
        /// Scrolls a shown item into view.
        /// </summary>
        public void EnsureItemVisible(ListViewDataItem item)
        {
            if (item == null)
            {
                return;
            }

            EnsureLayout();
            if (_entryOfItem.TryGetValue(item, out var entry))
            {
                EnsureVisible(entry.Bounds);
            }
        }

        /// <summary>
        /// The element under a point of the surface: the deepest element of the item there (placed where the
        /// item shows), a column header cell, or the layout element over empty space and group headers; null
        /// outside the items' area.
        /// </summary>
        public override RadElement ElementAt(Point point)
        {
            if (!ViewRectangle.Contains(point))
            {
                return null;
            }

            if (point.Y < HeaderHeight)
            {
                var column = ColumnAt(point.X, out _);
                return column != null ? PlaceHeaderCell(column) : List.ViewElement;
            }

            var entry = EntryAt(point);
            if (entry?.Item == null)
            {
                return List.ViewElement;
            }

            var visualItem = PlaceItem(entry);
            return visualItem.HitTestTree(ToControl(point)) ?? visualItem;
        }

        /// <summary>
        /// Starts editing the current item's value (its first visible column in the details view).
        /// </summary>
        public void BeginEdit()
        {
            var item = List.CurrentItem;
            if (!List.AllowEdit || item == null || Editor != null)
            {
                return;
            }

            EnsureLayout();
            if (!_entryOfItem.TryGetValue(item, out var entry))
            {
                return;
            }

            EnsureItemVisible(item);
            var rect = ToView(entry.Bounds);
            _editColumn = IsDetails ? List.Columns.FirstOrDefault(c => c.Visible) : null;
            var text = item.Text;
            if (_editColumn != null)
            {
                rect = new Rectangle(rect.X + CheckWidth, rect.Y, (int)_editColumn.Width, rect.Height);
                text = Convert.ToString(item[_editColumn]);
            }

            _editItem = item;
            ShowEditor(new TextBox { Text = text ?? string.Empty, Bounds = rect, Font = item.Font ?? Font });
        }

        /// <inheritdoc />
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutDirty = true;
        }

        /// <inheritdoc />
        protected override void OnPaint(PaintEventArgs e)
        {
            IsBusy = true;
            try
            {
                EnsureLayout();
                var g = e.Graphics;
                var list = List;
                PaintBackground(g, list.BackColor);
                var view = ViewRectangle;
                var headerHeight = HeaderHeight;
                var itemsArea = new Rectangle(0, headerHeight, view.Width, Math.Max(0, view.Height - headerHeight));

                var state = g.Save();
                g.SetClip(itemsArea);
                var shownItems = 0;
                foreach (var entry in _entries)
                {
                    var rect = ToView(entry.Bounds);
                    if (rect.Bottom < itemsArea.Top || rect.Top > itemsArea.Bottom)
                    {
                        if (entry.Item != null)
                        {
                            shownItems++;
                            Hide(entry.Item);
                        }

                        continue;
                    }

                    if (entry.Item != null)
                    {
                        shownItems++;
                        PaintItem(g, entry, rect);
                    }
                    else
                    {
                        PaintGroupHeader(g, entry.Group, rect);
                    }
                }

                g.Restore(state);

                if (headerHeight > 0)
                {
                    PaintHeaders(g, view, headerHeight);
                }

                if (shownItems == 0 && !string.IsNullOrEmpty(list.Text))
                {
                    TextRenderer.DrawText(g, list.Text, Font, itemsArea, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
                }

                if (_lasso)
                {
                    var rect = ToView(_lassoRect);
                    using (var brush = new SolidBrush(Color.FromArgb(60, SelectionBorder)))
                    using (var pen = new Pen(SelectionBorder))
                    {
                        g.FillRectangle(brush, rect);
                        g.DrawRectangle(pen, rect);
                    }
                }

                if (IsDragging && ListViewDragDropService.ItemOf(DropTarget) is ListViewDataItem target && _entryOfItem.TryGetValue(target, out var targetEntry))
                {
                    var rect = ToView(targetEntry.Bounds);
                    using (var pen = new Pen(CanDrop ? SelectionBorder : Color.IndianRed, 2))
                    {
                        g.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Top);
                    }
                }

                PaintBorder(g, list);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <inheritdoc />
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Editor != null)
            {
                EndEdit(true);
            }

            Focus();
            base.OnMouseDown(e);
            var list = List;
            if (e.Y < HeaderHeight && ViewRectangle.Contains(e.Location))
            {
                var column = ColumnAt(e.X, out var onEdge);
                if (onEdge != null && list.AllowColumnResize && e.Button == MouseButtons.Left)
                {
                    _resizeColumn = onEdge;
                    _resizeStartX = e.X;
                    _resizeStartWidth = onEdge.Width;
                    Capture = true;
                }
                else
                {
                    _pressedHeader = column;
                }

                return;
            }

            var entry = EntryAt(e.Location);
            if (entry == null)
            {
                if (e.Button == MouseButtons.Left && list.EnableLassoSelection && list.MultiSelect && ViewRectangle.Contains(e.Location))
                {
                    _lasso = true;
                    _pressPoint = e.Location;
                    _lassoBase = (ModifierKeys & Keys.Control) != 0 ? list.SelectedItems.ToList() : new List<ListViewDataItem>();
                    _lassoRect = Rectangle.Empty;
                    Capture = true;
                }

                return;
            }

            if (entry.Item == null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    entry.Group.Expanded = !entry.Group.Expanded;
                }

                return;
            }

            var item = entry.Item;
            if (!item.Enabled)
            {
                return;
            }

            var rect = ToView(entry.Bounds);
            if (e.Button == MouseButtons.Left && list.ShowCheckBoxes && e.X >= rect.X && e.X < rect.X + CheckColumnWidth)
            {
                item.CheckState = item.CheckState == ToggleState.On ? ToggleState.Off : ToggleState.On;
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                var control = (ModifierKeys & Keys.Control) != 0;
                var shift = (ModifierKeys & Keys.Shift) != 0;
                list.ProcessSelection(item, control, shift ? RangeTo(item) : null);
                _pressedItem = item;
                _pressPoint = e.Location;
            }
            else if (e.Button == MouseButtons.Right && !item.Selected)
            {
                list.ProcessSelection(item, false, null);
            }
        }

        /// <inheritdoc />
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_resizeColumn != null)
            {
                _resizeColumn.Width = Math.Max(1, _resizeStartWidth + e.X - _resizeStartX);
                return;
            }

            if (_lasso)
            {
                UpdateLasso(e.Location);
                return;
            }

            if (IsDragging)
            {
                UpdateDrag(e.Location);
                return;
            }

            UpdateHover(EntryAt(e.Location)?.Item);
            if (e.Y < HeaderHeight && List.AllowColumnResize)
            {
                ColumnAt(e.X, out var edge);
                Cursor = edge != null ? Cursors.VSplit : Cursors.Default;
            }
            else if (Cursor == Cursors.VSplit)
            {
                Cursor = Cursors.Default;
            }

            if (_pressedItem == null || e.Button != MouseButtons.Left || !List.AllowDragDrop || !IsDragMove(_pressPoint, e.Location))
            {
                return;
            }

            var item = _pressedItem;
            _pressedItem = null;
            if (_entryOfItem.TryGetValue(item, out var entry))
            {
                StartDrag(PlaceItem(entry), e.Location);
            }
        }

        /// <inheritdoc />
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _pressedItem = null;
            if (_resizeColumn != null)
            {
                _resizeColumn = null;
                Capture = false;
                return;
            }

            if (_lasso)
            {
                _lasso = false;
                Capture = false;
                Invalidate();
                return;
            }

            if (IsDragging)
            {
                FinishDrag(true);
                return;
            }

            if (_pressedHeader != null && e.Y < HeaderHeight && ColumnAt(e.X, out _) == _pressedHeader)
            {
                SortBy(_pressedHeader);
            }

            _pressedHeader = null;
        }

        /// <inheritdoc />
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var entry = e.Y >= HeaderHeight ? EntryAt(e.Location) : null;
            if (entry?.Item != null)
            {
                _owner.RaiseItemMouseClick(new ListViewItemEventArgs(entry.Item));
            }
        }

        /// <inheritdoc />
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UpdateHover(null);
        }

        /// <inheritdoc />
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }

            EnsureLayout();
            var list = List;
            var items = _entries.Where(entry => entry.Item != null).Select(entry => entry.Item).ToList();
            var index = list.CurrentItem != null ? items.IndexOf(list.CurrentItem) : -1;
            var page = Math.Max(1, ViewRectangle.Height / Math.Max(1, list.ItemSize.Height));
            int target;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    target = list.ViewType == ListViewType.IconsView ? RowNeighbour(items, index, -1) : index - 1;
                    break;
                case Keys.Down:
                    target = list.ViewType == ListViewType.IconsView ? RowNeighbour(items, index, 1) : index + 1;
                    break;
                case Keys.Left:
                    target = list.ViewType == ListViewType.IconsView ? index - 1 : -2;
                    break;
                case Keys.Right:
                    target = list.ViewType == ListViewType.IconsView ? index + 1 : -2;
                    break;
                case Keys.Home:
                    target = 0;
                    break;
                case Keys.End:
                    target = items.Count - 1;
                    break;
                case Keys.PageUp:
                    target = index - page;
                    break;
                case Keys.PageDown:
                    target = index + page;
                    break;
                case Keys.Space:
                    if (list.ShowCheckBoxes && list.CurrentItem != null && list.CurrentItem.Enabled)
                    {
                        var item = list.CurrentItem;
                        item.CheckState = item.CheckState == ToggleState.On ? ToggleState.Off : ToggleState.On;
                        e.Handled = true;
                    }

                    return;
                case Keys.Delete:
                    if (list.AllowRemove)
                    {
                        RemoveSelected();
                        e.Handled = true;
                    }

                    return;
                case Keys.F2:
                    BeginEdit();
                    e.Handled = true;
                    return;
                default:
                    return;
            }

            e.Handled = true;
            if (target == -2 || items.Count == 0)
            {
                return;
            }

            target = Math.Max(0, Math.Min(items.Count - 1, target));
            var shift = (e.Modifiers & Keys.Shift) != 0 && list.MultiSelect;
            list.ProcessSelection(items[target], false, shift ? RangeTo(items[target]) : null);
        }

        private int CheckWidth => List.ShowCheckBoxes ? CheckColumnWidth : 0;

        private Rectangle ToView(Rectangle content)
        {
            var offset = ScrollOffset;
            return new Rectangle(content.X - offset.X, content.Y - offset.Y + HeaderHeight, content.Width, content.Height);
        }

        private Point ToControl(Point point)
        {
            return new Point(point.X + Left, point.Y + Top);
        }

        private void EnsureLayout()
        {
            var width = ViewRectangle.Width;
            if (!LayoutDirty && width == _laidOutWidth)
            {
                return;
            }

            for (var pass = 0; pass < 3; pass++)
            {
                LayoutDirty = false;
                _laidOutWidth = width;
                LayoutEntries(width);
                width = ViewRectangle.Width;
                if (width == _laidOutWidth)
                {
                    break;
                }
            }
        }

        private void LayoutEntries(int viewWidth)
        {
            _entries.Clear();
            _entryOfItem.Clear();
            var list = List;
            var viewType = list.ViewType;
            var spacing = list.ItemSpacing;
            var checkWidth = CheckWidth;
            var columnsWidth = viewType == ListViewType.DetailsView
                ? (int)Math.Ceiling(list.Columns.Where(c => c.Visible).Sum(c => c.Width))
                : 0;
            var groupsIndent = list.IsGrouping ? list.GroupIndent : 0;
            var rowWidth = viewType == ListViewType.DetailsView
                ? Math.Max(viewWidth, groupsIndent + checkWidth + columnsWidth)
                : viewWidth;
            var y = 0;
            IsBusy = true;
            try
            {
                foreach (var pair in list.GetShownGroups())
                {
                    var group = pair.Key;
                    var indent = group != null ? list.GroupIndent : 0;
                    if (group != null)
                    {
                        var font = group.Font ?? Font;
                        var height = Math.Max(list.GroupItemSize.Height, font.Height + 6);
                        _entries.Add(new Entry { Group = group, Bounds = new Rectangle(0, y, rowWidth, height) });
                        y += height;
                        if (!group.Expanded)
                        {
                            continue;
                        }
                    }

                    if (viewType == ListViewType.IconsView)
                    {
                        y = LayoutIcons(pair.Value, indent, viewWidth, y);
                        continue;
                    }

                    foreach (var item in pair.Value)
                    {
                        var width = rowWidth - indent;
                        var height = list.AllowArbitraryItemHeight
                            ? Math.Max(1, MeasureItem(item, new SizeF(width - checkWidth, float.PositiveInfinity)).Height)
                            : list.ItemSize.Height;
                        AddItem(item, new Rectangle(indent, y, width, height));
                        y += Math.Max(1, height + spacing);
                    }
                }
            }
            finally
            {
                IsBusy = false;
            }

            SetContentSize(new Size(viewType == ListViewType.DetailsView ? rowWidth : 0, Math.Max(0, y)), HeaderHeight);
        }

        private int LayoutIcons(List<ListViewDataItem> items, int indent, int viewWidth, int y)
        {
            var list = List;
            var spacing = list.ItemSpacing;
            var vertical = list.ViewElement.Orientation == Orientation.Vertical;
            var x = indent;
            var rowHeight = 0;
            foreach (var item in items)
            {
                var size = list.ItemSize;
                if (list.AllowArbitraryItemHeight || list.AllowArbitraryItemWidth)
                {
                    var measured = MeasureItem(item, new SizeF(list.AllowArbitraryItemWidth ? float.PositiveInfinity : size.Width - CheckWidth, float.PositiveInfinity));
                    size = new Size(
                        list.AllowArbitraryItemWidth ? measured.Width + CheckWidth : size.Width,
                        list.AllowArbitraryItemHeight ? measured.Height : size.Height);
                }

                if (x > indent && (vertical || x + size.Width > viewWidth))
                {
                    y += rowHeight + spacing;
                    x = indent;
                    rowHeight = 0;
                }

                AddItem(item, new Rectangle(x, y, size.Width, Math.Max(1, size.Height)));
                x += size.Width + spacing;
                rowHeight = Math.Max(rowHeight, size.Height);
            }

            return rowHeight > 0 ? y + rowHeight + spacing : y;
        }

        private void AddItem(ListViewDataItem item, Rectangle bounds)
        {
            var entry = new Entry { Item = item, Bounds = bounds };
            _entries.Add(entry);
            _entryOfItem[item] = entry;
        }

        private Size MeasureItem(ListViewDataItem item, SizeF available)
        {
            var visualItem = List.GetVisualItem(item);
            List.EnsureSynchronized(visualItem);
            visualItem.Measure(available);
            return Size.Ceiling(visualItem.DesiredSize);
        }

        private BaseListViewVisualItem PlaceItem(Entry entry)
        {
            var wasBusy = IsBusy;
            IsBusy = true;
            try
            {
                var visualItem = List.GetVisualItem(entry.Item);
                List.EnsureSynchronized(visualItem);
                var rect = ToView(entry.Bounds);
                var checkWidth = CheckWidth;
                var origin = List.ViewElement.ViewElement.ControlBoundingRectangle.Location;
                var bounds = new RectangleF(rect.X + checkWidth + Left - origin.X, rect.Y + Top - origin.Y, Math.Max(0, rect.Width - checkWidth), rect.Height);
                visualItem.Measure(bounds.Size);
                visualItem.Arrange(bounds);
                return visualItem;
            }
            finally
            {
                IsBusy = wasBusy;
            }
        }

        private void Hide(ListViewDataItem item)
        {
            if (item.VisualItem != null && item.VisualItem.Size != Size.Empty)
            {
                item.VisualItem.Arrange(RectangleF.Empty);
            }
        }

        private DetailListViewCellElement PlaceHeaderCell(ListViewDetailColumn column)
        {
            if (!(List.ViewElement is DetailListViewElement details))
            {
                return null;
            }

            var wasBusy = IsBusy;
            IsBusy = true;
            try
            {
                var cell = details.GetHeaderCell(column);
                cell.Synchronize();
                var x = HeaderX(column);
                var origin = details.ViewElement.ControlBoundingRectangle.Location;
                cell.Arrange(new RectangleF(x + Left - origin.X, Top - origin.Y, column.Width, HeaderHeight));
                return cell;
            }
            finally
            {
                IsBusy = wasBusy;
            }
        }

        private int HeaderX(ListViewDetailColumn column)
        {
            var x = (List.IsGrouping ? List.GroupIndent : 0) + CheckWidth - ScrollOffset.X;
            foreach (var c in List.Columns)
            {
                if (c == column)
                {
                    break;
                }

                if (c.Visible)
                {
                    x += (int)c.Width;
                }
            }

            return x;
        }

        private ListViewDetailColumn ColumnAt(int x, out ListViewDetailColumn edgeOf)
        {
            edgeOf = null;
            if (!IsDetails)
            {
                return null;
            }

            ListViewDetailColumn found = null;
            foreach (var column in List.Columns.Where(c => c.Visible))
            {
                var left = HeaderX(column);
                var right = left + (int)column.Width;
                if (Math.Abs(x - right) <= ResizeMargin)
                {
                    edgeOf = column;
                }

                if (x >= left && x < right)
                {
                    found = column;
                }
            }

            return found;
        }

        private Entry EntryAt(Point point)
        {
            EnsureLayout();
            var view = ViewRectangle;
            if (!view.Contains(point) || point.Y < HeaderHeight)
            {
                return null;
            }

            var offset = ScrollOffset;
            var content = new Point(point.X + offset.X, point.Y - HeaderHeight + offset.Y);
            if (List.ViewType != ListViewType.IconsView)
            {
                var low = 0;
                var high = _entries.Count - 1;
                while (low <= high)
                {
                    var mid = (low + high) / 2;
                    var bounds = _entries[mid].Bounds;
                    if (content.Y < bounds.Top)
                    {
                        high = mid - 1;
                    }
                    else if (content.Y >= bounds.Bottom)
                    {
                        low = mid + 1;
                    }
                    else
                    {
                        return _entries[mid].Item == null || content.X >= bounds.Left ? _entries[mid] : null;
                    }
                }

                return null;
            }

            return _entries.FirstOrDefault(entry => entry.Bounds.Contains(content) || (entry.Item == null && content.Y >= entry.Bounds.Top && content.Y < entry.Bounds.Bottom));
        }

        private List<ListViewDataItem> RangeTo(ListViewDataItem item)
        {
            var anchor = List.AnchorItem;
            var items = _entries.Where(entry => entry.Item != null).Select(entry => entry.Item).ToList();
            var from = anchor != null ? items.IndexOf(anchor) : -1;
            var to = items.IndexOf(item);
            if (from < 0 || to < 0)
            {
                return null;
            }

            return items.GetRange(Math.Min(from, to), Math.Abs(to - from) + 1);
        }

        private int RowNeighbour(List<ListViewDataItem> items, int index, int direction)
        {
            if (index < 0 || !_entryOfItem.TryGetValue(items[index], out var current))
            {
                return 0;
            }

            var candidates = _entries.Where(entry => entry.Item != null &&
                                                     (direction > 0 ? entry.Bounds.Top > current.Bounds.Top : entry.Bounds.Top < current.Bounds.Top))
                .OrderBy(entry => Math.Abs(entry.Bounds.Top - current.Bounds.Top))
                .ThenBy(entry => Math.Abs(entry.Bounds.Left - current.Bounds.Left))
                .FirstOrDefault();
            return candidates != null ? items.IndexOf(candidates.Item) : index;
        }

        private void SortBy(ListViewDetailColumn column)
        {
            var list = List;
            // A header click sorts here when either EnableColumnSort or EnableSorting is set, and
            // the click then turns EnableSorting on itself. In Telerik, header clicks sort only
            // when EnableColumnSort is set.
            if (!list.EnableColumnSort && !list.EnableSorting)
            {
                return;
            }

            var sorts = list.SortDescriptors;
            var index = sorts.IndexOf(column.Name);
            var direction = index >= 0 && sorts[index].Direction == ListSortDirection.Ascending
                ? ListSortDirection.Descending
                : ListSortDirection.Ascending;
            var wasNone = index >= 0 && sorts[index].Direction == ListSortDirection.Descending;
            sorts.Clear();
            if (!wasNone)
            {
                sorts.Add(column.Name, direction);
            }

            list.EnableSorting = true;
        }

        private void RemoveSelected()
        {
            var list = List;
            foreach (var item in list.SelectedItems.ToList())
            {
                var args = new ListViewItemCancelEventArgs(item);
                _owner.RaiseItemRemoving(args);
                if (args.Cancel)
                {
                    continue;
                }

                var boundList = list.DataSource as System.Collections.IList;
                if (item.DataBoundItem != null && boundList != null && !boundList.IsReadOnly && !boundList.IsFixedSize)
                {
                    boundList.Remove(item.DataBoundItem);
                }

                if (item.Owner == list)
                {
                    list.Items.Remove(item);
                }

                _owner.RaiseItemRemoved(new ListViewItemEventArgs(item));
            }
        }

        private void UpdateHover(ListViewDataItem item)
        {
            if (item == _hoverItem)
            {
                return;
            }

            var old = _hoverItem;
            _hoverItem = item;
            if (old != null)
            {
                _owner.RaiseItemMouseLeave(new ListViewItemEventArgs(old));
            }

            if (item != null)
            {
                _owner.RaiseItemMouseEnter(new ListViewItemEventArgs(item));
            }
        }

        private void UpdateLasso(Point location)
        {
            var offset = ScrollOffset;
            var header = HeaderHeight;
            var start = new Point(_pressPoint.X + offset.X, _pressPoint.Y - header + offset.Y);
            var end = new Point(location.X + offset.X, location.Y - header + offset.Y);
            _lassoRect = Rectangle.FromLTRB(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Max(start.X, end.X), Math.Max(start.Y, end.Y));
            var hits = _entries.Where(entry => entry.Item != null && entry.Item.Enabled && entry.Bounds.IntersectsWith(_lassoRect)).Select(entry => entry.Item);
            List.SetSelection(_lassoBase.Union(hits).ToList());
            Invalidate();
        }

        /// <inheritdoc />
        protected override void OnEditEnded(string text, bool commit)
        {
            var item = _editItem;
            _editItem = null;
            if (commit && item != null && item.Owner == List)
            {
                List.SetEditedValue(item, _editColumn, text);
                _owner.RaiseItemEdited(new ListViewItemEditedEventArgs(item, text));
            }
        }

        /// <summary>
        /// The item element or details cell under the point, or the view element over empty space.
        /// </summary>
        protected override object DropTargetAt(Point location)
        {
            var element = ElementAt(location);
            while (element != null && !(element is DetailListViewCellElement) && !(element is BaseListViewVisualItem) && !(element is BaseListViewElement))
            {
                element = element.Parent;
            }

            return element ?? List.ViewElement;
        }

        /// <inheritdoc />
        protected override bool CanDropOn(object target)
        {
            return List.DragDropService.CanDropOn(target);
        }

        /// <inheritdoc />
        protected override void DropOn(object target)
        {
            List.DragDropService.DropOn(target);
        }

        private void PaintItem(Graphics g, Entry entry, Rectangle rect)
        {
            var list = List;
            var item = entry.Item;
            var checkWidth = CheckWidth;
            if (list.ShowCheckBoxes)
            {
                var check = new Rectangle(rect.X + (CheckColumnWidth - CheckSize) / 2, rect.Y + (rect.Height - CheckSize) / 2, CheckSize, CheckSize);
                DrawCheckBox(g, check, item.CheckState, item.Enabled);
            }

            var itemRect = new Rectangle(rect.X + checkWidth, rect.Y, Math.Max(0, rect.Width - checkWidth), rect.Height);
            var selected = item.Selected;
            var selectionRect = itemRect;
            if (IsDetails && !list.FullRowSelect)
            {
                var first = list.Columns.FirstOrDefault(c => c.Visible);
                selectionRect.Width = first != null ? (int)first.Width : selectionRect.Width;
            }
            else if (IsDetails)
            {
                selectionRect.Width = Math.Max(selectionRect.Width, ViewRectangle.Width - selectionRect.X);
            }

            if (selected)
            {
                using (var brush = new SolidBrush(Focused ? SelectionFill : InactiveSelectionFill))
                {
                    g.FillRectangle(brush, selectionRect);
                }
            }

            var visualItem = PlaceItem(entry);
            var state = g.Save();
            g.TranslateTransform(-Left, -Top);
            visualItem.PaintTree(g);
            g.Restore(state);

            if (selected)
            {
                using (var pen = new Pen(Focused ? SelectionBorder : Color.Silver))
                {
                    g.DrawRectangle(pen, selectionRect.X, selectionRect.Y, selectionRect.Width - 1, selectionRect.Height - 1);
                }
            }
            else if (item == list.CurrentItem && Focused)
            {
                using (var pen = new Pen(SelectionBorder) { DashStyle = DashStyle.Dot })
                {
                    g.DrawRectangle(pen, selectionRect.X, selectionRect.Y, selectionRect.Width - 1, selectionRect.Height - 1);
                }
            }
        }

        private void PaintGroupHeader(Graphics g, ListViewDataItemGroup group, Rectangle rect)
        {
            using (var brush = new SolidBrush(group.BackColor.IsEmpty ? GroupFill : group.BackColor))
            {
                g.FillRectangle(brush, rect);
            }

            var midY = rect.Y + rect.Height / 2;
            var glyph = group.Expanded
                ? new[] { new Point(rect.X + 6, midY - 2), new Point(rect.X + 14, midY - 2), new Point(rect.X + 10, midY + 3) }
                : new[] { new Point(rect.X + 8, midY - 4), new Point(rect.X + 8, midY + 4), new Point(rect.X + 13, midY) };
            using (var brush = new SolidBrush(Color.FromArgb(90, 90, 90)))
            {
                g.FillPolygon(brush, glyph);
            }

            var font = group.Font;
            var ownFont = font == null;
            if (ownFont)
            {
                font = new Font(Font, FontStyle.Bold);
            }

            try
            {
                var color = group.ForeColor.IsEmpty ? List.ForeColor : group.ForeColor;
                var textRect = new Rectangle(rect.X + 20, rect.Y, Math.Max(1, rect.Width - 22), rect.Height);
                TextRenderer.DrawText(g, group.Text, font, textRect, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
            finally
            {
                if (ownFont)
                {
                    font.Dispose();
                }
            }

            using (var pen = new Pen(Color.FromArgb(200, 200, 200)))
            {
                g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            }
        }

        private void PaintHeaders(Graphics g, Rectangle view, int headerHeight)
        {
            var band = new Rectangle(0, 0, view.Width, headerHeight);
            using (var brush = new SolidBrush(Color.FromArgb(244, 244, 244)))
            {
                g.FillRectangle(brush, band);
            }

            var state = g.Save();
            g.SetClip(band);
            var list = List;
            var sorts = list.EnableSorting ? list.SortDescriptors : null;
            foreach (var column in list.Columns.Where(c => c.Visible))
            {
                var cell = PlaceHeaderCell(column);
                if (cell == null)
                {
                    continue;
                }

                var inner = g.Save();
                g.TranslateTransform(-Left, -Top);
                cell.PaintTree(g);
                g.Restore(inner);

                var sortIndex = sorts?.IndexOf(column.Name) ?? -1;
                if (sortIndex >= 0)
                {
                    var x = HeaderX(column) + (int)column.Width - 12;
                    var midY = headerHeight / 2;
                    var glyph = sorts[sortIndex].Direction == ListSortDirection.Ascending
                        ? new[] { new Point(x, midY + 2), new Point(x + 8, midY + 2), new Point(x + 4, midY - 2) }
                        : new[] { new Point(x, midY - 2), new Point(x + 8, midY - 2), new Point(x + 4, midY + 2) };
                    g.FillPolygon(Brushes.DimGray, glyph);
                }
            }

            g.Restore(state);
            using (var pen = new Pen(Color.FromArgb(210, 210, 210)))
            {
                g.DrawLine(pen, 0, headerHeight - 1, view.Width, headerHeight - 1);
            }
        }

        private sealed class Entry
        {
            public ListViewDataItem Item;
            public ListViewDataItemGroup Group;
            public Rectangle Bounds;
        }
    }
}
