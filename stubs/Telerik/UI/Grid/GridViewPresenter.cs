// Stand-in for Telerik UI for WinForms: shows a grid's templates in the hosted DataGridView.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The engine of <see cref="RadGridView"/>: it lays the rows of the templates out as rows of a
    /// <see cref="DataGridView"/> (the master template's rows, and under each expanded row the header, new row
    /// and rows of its child views), paints every cell from its element after the formatting events, and
    /// turns the user's clicks, keys and edits into the grid's model changes and events.
    /// </summary>
    /// <remarks>
    /// The DataGridView's columns are slots: slot i shows the i-th visible column of the master template; a
    /// child template's columns take the slot of the master column with the same name, else the next free
    /// slot. A hierarchical grid has an expander column before the slots.
    /// </remarks>
    internal sealed class GridViewPresenter : IDisposable
    {
        private const int ExpanderWidth = 20;
        private const int IndentWidth = 16;

        private readonly RadGridView _grid;
        private readonly GridViewNativeGrid _view;
        private readonly List<GridViewRowInfo> _displayRows = new List<GridViewRowInfo>();
        private readonly Dictionary<GridViewRowInfo, int> _displayIndex = new Dictionary<GridViewRowInfo, int>();
        private readonly Dictionary<GridViewTemplate, GridViewDataColumn[]> _slotMaps = new Dictionary<GridViewTemplate, GridViewDataColumn[]>();
        private readonly HashSet<GridViewRowInfo> _pendingHeights = new HashSet<GridViewRowInfo>();
        private readonly Dictionary<GridViewRowInfo, int> _autoHeights = new Dictionary<GridViewRowInfo, int>();
        private readonly System.Windows.Forms.Timer _retryTimer;
        private int _slotCount;
        private bool _hasExpanderSlot;
        private bool _viewDirty = true;
        private bool _rebuildPosted;
        private bool _layoutPosted;
        private bool _heightsPosted;
        private bool _headerInvalidatePosted;
        private int _headerRepaintPass = -1;
        private bool _scrollToCurrent;
        private int _updateCount;
        private int _syncing;
        private int _eventDepth;
        private bool _formatting;
        private int _lastFormattedRow = -1;
        private int _lastFormattedPass = -1;
        private Control _editingControl;
        private string _editStartText;

        /// <summary>
        /// Creates the engine of a grid and its hosted DataGridView.
        /// </summary>
        public GridViewPresenter(RadGridView grid)
        {
            _grid = grid;
            _view = new GridViewNativeGrid(this);
            _retryTimer = new System.Windows.Forms.Timer { Interval = 60 };
            _retryTimer.Tick += (sender, e) =>
            {
                _retryTimer.Stop();
                RunPostedRebuild();
            };

            _view.CellPainting += OnCellPainting;
            _view.CellMouseDown += OnCellMouseDown;
            _view.CellMouseClick += OnCellMouseClick;
            _view.CellMouseDoubleClick += OnCellMouseDoubleClick;
            _view.ColumnHeaderMouseClick += (sender, e) => OnHeaderMouseClick(e, false);
            _view.ColumnHeaderMouseDoubleClick += (sender, e) => OnHeaderMouseClick(e, true);
            _view.MouseMove += OnViewMouseMove;
            _view.CurrentCellChanged += OnCurrentCellChanged;
            _view.SelectionChanged += OnViewSelectionChanged;
            _view.RowValidating += OnRowValidating;
            _view.CellBeginEdit += OnCellBeginEdit;
            _view.EditingControlShowing += OnEditingControlShowing;
            _view.CellValidating += OnCellValidating;
            _view.CellEndEdit += OnCellEndEdit;
            _view.ColumnWidthChanged += OnColumnWidthChanged;
            _view.KeyDown += OnViewKeyDown;
            _view.DataError += (sender, e) => e.ThrowException = false;
            _view.Resize += (sender, e) => InvalidateLayout();
            _view.HandleCreated += (sender, e) =>
            {
                if (_viewDirty)
                {
                    PostRebuild();
                }
                else
                {
                    InvalidateLayout();
                }
            };
        }

        /// <summary>The hosted DataGridView.</summary>
        public DataGridView View => _view;

        /// <summary>The open text editor, or null.</summary>
        public Control EditingControl => _view.IsCurrentCellInEditMode ? _view.EditingControl : null;

        /// <summary>Whether the grid ignores mouse presses.</summary>
        public bool MouseDisabled => _grid.Behavior?.DisableMouseEvents ?? false;

        /// <summary>Suspends refreshing.</summary>
        public void BeginUpdate()
        {
            _updateCount++;
        }

        /// <summary>Resumes refreshing; refreshes when asked or when something changed meanwhile.</summary>
        public void EndUpdate(bool notify)
        {
            if (_updateCount > 0)
            {
                _updateCount--;
            }

            if (notify)
            {
                _viewDirty = true;
            }

            if (_updateCount == 0)
            {
                if (_viewDirty)
                {
                    PostRebuild();
                }
                else
                {
                    _view.Invalidate();
                }
            }
        }

        /// <summary>Marks the rows for laying out again (done once, after the current work).</summary>
        public void InvalidateView()
        {
            _viewDirty = true;
            if (_updateCount == 0)
            {
                PostRebuild();
            }
        }

        /// <summary>Marks the column widths for laying out again.</summary>
        public void InvalidateLayout()
        {
            if (_viewDirty || _layoutPosted || !_view.IsHandleCreated || _view.IsDisposed)
            {
                return;
            }

            _layoutPosted = true;
            _view.BeginInvoke((MethodInvoker)(() =>
            {
                _layoutPosted = false;
                if (!_viewDirty)
                {
                    LayoutColumns();
                }
            }));
        }

        /// <summary>Repaints the grid.</summary>
        public void Invalidate()
        {
            if (!_view.IsDisposed)
            {
                _view.Invalidate();
            }
        }

        /// <summary>Repaints a row.</summary>
        public void InvalidateRow(GridViewRowInfo row)
        {
            if (_displayIndex.TryGetValue(row, out var index) && index < _view.Rows.Count)
            {
                _view.InvalidateRow(index);
            }
        }

        /// <summary>Runs an action after the current work.</summary>
        public void Post(Action action)
        {
            if (_view.IsHandleCreated && !_view.IsDisposed)
            {
                _view.BeginInvoke(action);
            }
        }

        /// <summary>Applies a row's new height.</summary>
        public void OnRowHeightChanged(GridViewRowInfo row)
        {
            _pendingHeights.Add(row);
            PostHeights();
        }

        /// <summary>Drops the cell elements of removed columns and shows the new columns.</summary>
        public void OnColumnsChanged(GridViewTemplate template)
        {
            foreach (var rowElement in _grid.TableElement.Children.OfType<GridRowElement>().ToList())
            {
                var rowTemplate = rowElement.ViewTemplate;
                rowElement.ReleaseCells(column => column.OwnerTemplate != rowTemplate || !column.IsVisible);
            }

            InvalidateView();
        }

        /// <summary>Repaints after an element value changed outside painting.</summary>
        public void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            if (_view.IsDisposed)
            {
                return;
            }

            if (!_formatting)
            {
                if (element is GridTableElement && e.Property == LightVisualElement.DrawBorderProperty)
                {
                    _view.BorderStyle = (bool)e.NewValue ? BorderStyle.FixedSingle : BorderStyle.None;
                }

                _view.Invalidate();
                return;
            }

            // A change made while the paint that the last posted repaint caused formats its rows
            // is already on the header (painted first): posting again would repaint for ever.
            if (element is GridHeaderIndentCellElement && !_headerInvalidatePosted && _view.PaintPass != _headerRepaintPass && _view.IsHandleCreated && _view.ColumnHeadersVisible)
            {
                _headerInvalidatePosted = true;
                _view.BeginInvoke((MethodInvoker)(() =>
                {
                    _headerInvalidatePosted = false;
                    _headerRepaintPass = _view.PaintPass + 1;
                    _view.Invalidate(new Rectangle(0, 0, _view.Width, _view.ColumnHeadersHeight));
                }));
            }
        }

        /// <summary>Shows the grid's current row (and selection) and scrolls to it.</summary>
        public void ShowCurrentRow()
        {
            _scrollToCurrent = true;
            if (CanTouchView)
            {
                EnsureView();
                if (!_viewDirty)
                {
                    ApplyCurrentAndSelection();
                }
            }
            else
            {
                PostApply();
            }

            Invalidate();
        }

        /// <summary>Shows the grid's selection.</summary>
        public void ShowSelection()
        {
            if (CanTouchView && !_viewDirty)
            {
                ApplySelection();
            }
            else if (!_viewDirty)
            {
                PostApply();
            }

            Invalidate();
        }

        /// <summary>Scrolls a row into view.</summary>
        public void ScrollToRow(GridViewRowInfo row)
        {
            if (row == null)
            {
                return;
            }

            EnsureView();
            if (_displayIndex.TryGetValue(row, out var index))
            {
                try
                {
                    _view.FirstDisplayedScrollingRowIndex = index;
                }
                catch (Exception)
                {
                    // Not scrollable yet (no handle or no room); nothing to scroll.
                }
            }
        }

        /// <summary>Opens the editor of a cell (later, when called from inside the grid's own events).</summary>
        public void BeginEdit(GridViewRowInfo row, GridViewColumn column)
        {
            if (!CanTouchView)
            {
                Post(() =>
                {
                    if (CanTouchView)
                    {
                        BeginEdit(row, column);
                    }
                });
                return;
            }

            EnsureView();
            var columnIndex = ViewColumnOf(row.ViewTemplate, column);
            if (columnIndex < 0 || !_displayIndex.TryGetValue(row, out var rowIndex))
            {
                return;
            }

            try
            {
                _view.CurrentCell = _view[columnIndex, rowIndex];
                _view.BeginEdit(true);
            }
            catch (InvalidOperationException)
            {
                // The grid refused to move (a handler kept the user in another cell).
            }
        }

        /// <summary>Opens the editor of the current cell.</summary>
        public bool BeginEditCurrentCell()
        {
            return _view.CurrentCell != null && _view.BeginEdit(true);
        }

        /// <summary>Closes the text editor and writes its value.</summary>
        public bool EndEdit()
        {
            return !_view.IsCurrentCellInEditMode || _view.EndEdit();
        }

        /// <summary>Closes the text editor without writing its value.</summary>
        public bool CancelEdit()
        {
            if (!_view.IsCurrentCellInEditMode)
            {
                return false;
            }

            _view.CancelEdit();
            return _view.EndEdit();
        }

        /// <summary>Ends the editing of a new row and adds it.</summary>
        public void EndAddNewRow(GridViewNewRowInfo newRow)
        {
            if (_view.IsCurrentCellInEditMode)
            {
                _view.EndEdit();
            }

            CommitNewRow(newRow);
        }

        /// <summary>The element under a point of the grid (cell, header, row or the table).</summary>
        public RadElement HitTest(Point location)
        {
            var point = new Point(location.X - _view.Left, location.Y - _view.Top);
            if (!_view.ClientRectangle.Contains(point))
            {
                return null;
            }

            DataGridView.HitTestInfo hit;
            try
            {
                hit = _view.HitTest(point.X, point.Y);
            }
            catch (Exception)
            {
                return _grid.TableElement;
            }

            switch (hit.Type)
            {
                case DataGridViewHitTestType.ColumnHeader:
                    return HeaderElementAt(MasterHeaderRow, hit.ColumnIndex);
                case DataGridViewHitTestType.Cell:
                    return CellElementAt(hit.RowIndex, hit.ColumnIndex);
                case DataGridViewHitTestType.RowHeader:
                    return hit.RowIndex >= 0 && hit.RowIndex < _displayRows.Count ? _displayRows[hit.RowIndex].EnsureRowElement(_grid.TableElement) : (RadElement)_grid.TableElement;
                default:
                    return _grid.TableElement;
            }
        }

        /// <summary>The row element under a point of the grid, or null.</summary>
        public GridRowElement GetRowElementAt(Point location)
        {
            var point = new Point(location.X - _view.Left, location.Y - _view.Top);
            var hit = _view.HitTest(point.X, point.Y);
            return hit.RowIndex >= 0 && hit.RowIndex < _displayRows.Count ? _displayRows[hit.RowIndex].EnsureRowElement(_grid.TableElement) : null;
        }

        /// <summary>Called by the hosted grid before it handles a mouse press; true stops its handling.</summary>
        public bool OnPreviewMouseDown(MouseEventArgs e)
        {
            var hit = _view.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.Cell && hit.RowIndex < _displayRows.Count && _displayRows[hit.RowIndex] is GridViewDataRowInfo)
            {
                var location = new MouseEventArgs(e.Button, e.Clicks, e.X + _view.Left, e.Y + _view.Top, e.Delta);
                return _grid.Behavior.DataRowBehavior.HandleMouseDown(location);
            }

            return false;
        }

        /// <summary>Called by the hosted grid for Enter; true when the new row took it.</summary>
        public bool OnEnterKey()
        {
            if (!(_grid.CurrentRow is GridViewNewRowInfo newRow) || _grid.NewRowEnterKeyMode == RadGridViewNewRowEnterKeyMode.None)
            {
                return false;
            }

            if (_view.IsCurrentCellInEditMode)
            {
                _view.EndEdit();
            }

            CommitNewRow(newRow);
            return true;
        }

        /// <summary>
        /// Runs work of the hosted grid that moves its current cell on its own (handle creation, binding context)
        /// without taking that as the user's choice, then shows the grid's own current row and selection again.
        /// </summary>
        public void RunWithoutSync(Action action)
        {
            _syncing++;
            try
            {
                action();
            }
            finally
            {
                _syncing--;
            }

            if (!_viewDirty && _syncing == 0)
            {
                _syncing++;
                try
                {
                    ApplyCurrentAndSelectionCore();
                }
                finally
                {
                    _syncing--;
                }
            }
        }

        /// <summary>Called for Escape outside an editor; true when it emptied the new row.</summary>
        public bool OnEscapeKey()
        {
            if (_view.IsCurrentCellInEditMode || !(_grid.CurrentRow is GridViewNewRowInfo newRow) || !newRow.HasLocalValues)
            {
                return false;
            }

            newRow.ClearLocalValues();
            InvalidateRow(newRow);
            return true;
        }

        /// <summary>Paints the message of an empty grid over the hosted grid.</summary>
        public void PaintOverlay(Graphics graphics)
        {
            if (_displayRows.Count > 0)
            {
                return;
            }

            var text = _grid.TableElement.Text;
            if (string.IsNullOrEmpty(text) && _grid.ShowNoDataText)
            {
                text = RadGridLocalizationProvider.CurrentProvider.GetLocalizedString("NoDataText");
            }

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var top = _view.ColumnHeadersVisible ? _view.ColumnHeadersHeight : 0;
            var rect = new Rectangle(0, top, _view.ClientSize.Width, Math.Max(0, _view.ClientSize.Height - top));
            TextRenderer.DrawText(graphics, text, _grid.Font, rect, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _retryTimer.Dispose();
        }

        private GridViewTableHeaderRowInfo MasterHeaderRow => _grid.MasterTemplate.TemplateViewInfo.TableHeaderRow;

        private bool CanTouchView => _eventDepth == 0 && _syncing == 0 && _updateCount == 0 && !_view.IsDisposed;

        private void PostApply()
        {
            Post(() =>
            {
                if (CanTouchView)
                {
                    EnsureView();
                    if (!_viewDirty)
                    {
                        ApplyCurrentAndSelection();
                    }
                }
            });
        }

        private void PostRebuild()
        {
            if (_rebuildPosted || _view.IsDisposed || !_view.IsHandleCreated)
            {
                return;
            }

            _rebuildPosted = true;
            try
            {
                _view.BeginInvoke((MethodInvoker)RunPostedRebuild);
            }
            catch (InvalidOperationException)
            {
                _rebuildPosted = false;
            }
        }

        private void RunPostedRebuild()
        {
            _rebuildPosted = false;
            if (!_viewDirty || _updateCount > 0 || _view.IsDisposed)
            {
                return;
            }

            if (_eventDepth > 0 || _syncing > 0)
            {
                _retryTimer.Start();
                return;
            }

            Rebuild();
        }

        private void PostHeights()
        {
            if (_heightsPosted || !_view.IsHandleCreated || _view.IsDisposed)
            {
                return;
            }

            _heightsPosted = true;
            _view.BeginInvoke((MethodInvoker)(() =>
            {
                _heightsPosted = false;
                if (_viewDirty || !CanTouchView)
                {
                    _pendingHeights.Clear();
                    return;
                }

                _syncing++;
                try
                {
                    foreach (var row in _pendingHeights)
                    {
                        if (_displayIndex.TryGetValue(row, out var index) && index < _view.Rows.Count)
                        {
                            var height = HeightOf(row);
                            if (_view.Rows[index].Height != height)
                            {
                                _view.Rows[index].Height = height;
                            }
                        }
                    }
                }
                finally
                {
                    _syncing--;
                    _pendingHeights.Clear();
                }
            }));
        }

        private void EnsureView()
        {
            if (_viewDirty && CanTouchView)
            {
                Rebuild();
            }
        }

        /// <summary>
        /// Lays the rows out again: slots, display rows, heights, column widths, current row and selection.
        /// </summary>
        private void Rebuild()
        {
            if (_view.IsCurrentCellInEditMode)
            {
                try
                {
                    _view.EndEdit();
                }
                catch (Exception)
                {
                    // A value the cell refuses is dropped with the old layout.
                }
            }

            _viewDirty = false;
            _syncing++;
            try
            {
                var firstShown = FirstShownRow();
                ComputeSlots();
                EnsureViewColumns();
                BuildDisplayRows();
                ApplyGridSettings();
                _view.Rows.Clear();
                if (_displayRows.Count > 0)
                {
                    _view.Rows.Add(_displayRows.Count);
                }

                for (var i = 0; i < _displayRows.Count; i++)
                {
                    var height = HeightOf(_displayRows[i]);
                    if (height != _view.RowTemplate.Height)
                    {
                        _view.Rows[i].Height = height;
                    }
                }

                LayoutColumnsCore();
                ApplyCurrentAndSelectionCore();
                if (!_scrollToCurrent && firstShown != null && _displayIndex.TryGetValue(firstShown, out var first))
                {
                    try
                    {
                        _view.FirstDisplayedScrollingRowIndex = first;
                    }
                    catch (Exception)
                    {
                        // Nothing to scroll.
                    }
                }

                _scrollToCurrent = false;
            }
            finally
            {
                _syncing--;
            }

            _view.Invalidate();
        }

        private GridViewRowInfo FirstShownRow()
        {
            try
            {
                var index = _view.Rows.Count > 0 ? _view.FirstDisplayedScrollingRowIndex : -1;
                return index >= 0 && index < _displayRows.Count ? _displayRows[index] : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void ComputeSlots()
        {
            _slotMaps.Clear();
            var master = _grid.MasterTemplate;
            var masterColumns = master.Columns.Where(column => column.IsVisible).ToList();
            _slotCount = masterColumns.Count;
            var maps = new List<KeyValuePair<GridViewTemplate, List<GridViewDataColumn>>>
            {
                new KeyValuePair<GridViewTemplate, List<GridViewDataColumn>>(master, masterColumns.ToList())
            };

            foreach (var template in Descendants(master))
            {
                var map = new List<GridViewDataColumn>(new GridViewDataColumn[_slotCount]);
                var rest = new List<GridViewDataColumn>();
                foreach (var column in template.Columns.Where(column => column.IsVisible))
                {
                    var index = masterColumns.FindIndex(masterColumn => masterColumn.Name == column.Name);
                    if (index >= 0 && map[index] == null)
                    {
                        map[index] = column;
                    }
                    else
                    {
                        rest.Add(column);
                    }
                }

                foreach (var column in rest)
                {
                    var free = map.IndexOf(null);
                    if (free >= 0)
                    {
                        map[free] = column;
                    }
                    else
                    {
                        map.Add(column);
                    }
                }

                _slotCount = Math.Max(_slotCount, map.Count);
                maps.Add(new KeyValuePair<GridViewTemplate, List<GridViewDataColumn>>(template, map));
            }

            foreach (var pair in maps)
            {
                while (pair.Value.Count < _slotCount)
                {
                    pair.Value.Add(null);
                }

                _slotMaps[pair.Key] = pair.Value.ToArray();
            }

            _hasExpanderSlot = master.ChildRelation != null;
        }

        private IEnumerable<GridViewTemplate> Descendants(GridViewTemplate template)
        {
            foreach (var child in template.Templates)
            {
                if (child.ParentRelation?.ParentTemplate != template)
                {
                    continue;
                }

                yield return child;
                foreach (var grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }

        private void EnsureViewColumns()
        {
            var wanted = _slotCount + (_hasExpanderSlot ? 1 : 0);
            if (_view.Columns.Count != wanted)
            {
                _view.Columns.Clear();
                for (var i = 0; i < wanted; i++)
                {
                    _view.Columns.Add(new DataGridViewTextBoxColumn
                    {
                        SortMode = DataGridViewColumnSortMode.NotSortable,
                        MinimumWidth = 2,
                        HeaderText = string.Empty
                    });
                }
            }

            var offset = _hasExpanderSlot ? 1 : 0;
            if (_hasExpanderSlot)
            {
                _view.Columns[0].Resizable = DataGridViewTriState.False;
            }

            var master = _slotMaps[_grid.MasterTemplate];
            for (var slot = 0; slot < _slotCount; slot++)
            {
                var column = master[slot];
                _view.Columns[slot + offset].Resizable = column == null || column.AllowResize ? DataGridViewTriState.True : DataGridViewTriState.False;
            }
        }

        private void BuildDisplayRows()
        {
            _displayRows.Clear();
            _displayIndex.Clear();
            AddView(_grid.MasterTemplate.TemplateViewInfo, true);
        }

        private void AddView(GridViewInfo view, bool topLevel)
        {
            var template = view.ViewTemplate;
            if (!topLevel && template.ShowColumnHeaders)
            {
                AddDisplayRow(view.TableHeaderRow);
            }

            if (template.ShowsNewRow)
            {
                AddDisplayRow(view.TableAddNewRow);
            }

            foreach (var row in template.GetViewRows(view.ParentRow))
            {
                AddDisplayRow(row);
                if (!row.IsExpanded)
                {
                    continue;
                }

                foreach (var child in template.Templates)
                {
                    if (_slotMaps.ContainsKey(child) && child.ParentRelation?.ParentTemplate == template)
                    {
                        AddView(row.GetChildViewInfo(child), false);
                    }
                }
            }
        }

        private void AddDisplayRow(GridViewRowInfo row)
        {
            if (_displayIndex.ContainsKey(row))
            {
                return;
            }

            _displayIndex.Add(row, _displayRows.Count);
            _displayRows.Add(row);
        }

        private void ApplyGridSettings()
        {
            var master = _grid.MasterTemplate;
            _view.RowHeadersVisible = master.ShowRowHeaderColumn;
            _view.ColumnHeadersVisible = master.ShowColumnHeaders;
            _view.MultiSelect = master.MultiSelect;
            // Every begin-edit mode except BeginEditProgrammatically becomes keystroke-or-F2 here.
            // A grid set to begin editing only on F2, or only on a keystroke, therefore opens its
            // editor on both, unlike Telerik, which honours each of these modes separately.
            _view.EditMode = _grid.BeginEditMode == RadGridViewBeginEditMode.BeginEditProgrammatically ? DataGridViewEditMode.EditProgrammatically : DataGridViewEditMode.EditOnKeystrokeOrF2;
            _view.RowTemplate.Height = _grid.TableElement.RowHeight;
        }

        private int HeightOf(GridViewRowInfo row)
        {
            if (row is GridViewTableHeaderRowInfo)
            {
                return _view.ColumnHeadersHeight;
            }

            var height = row.Height > 0 ? row.Height : _grid.TableElement.RowHeight;
            if (_autoHeights.TryGetValue(row, out var auto))
            {
                height = Math.Max(height, auto);
            }

            return Math.Max(2, height);
        }

        private void LayoutColumns()
        {
            if (_view.IsDisposed || _syncing > 0)
            {
                return;
            }

            _syncing++;
            try
            {
                LayoutColumnsCore();
            }
            finally
            {
                _syncing--;
            }
        }

        private void LayoutColumnsCore()
        {
            var offset = _hasExpanderSlot ? 1 : 0;
            if (_view.Columns.Count != _slotCount + offset)
            {
                return;
            }

            if (_hasExpanderSlot)
            {
                _view.Columns[0].Width = ExpanderWidth;
            }

            var columns = new GridViewColumn[_slotCount];
            for (var slot = 0; slot < _slotCount; slot++)
            {
                columns[slot] = _slotMaps.Values.Select(map => map[slot]).FirstOrDefault(column => column != null);
                if (_slotMaps.TryGetValue(_grid.MasterTemplate, out var master) && master[slot] != null)
                {
                    columns[slot] = master[slot];
                }
            }

            int[] widths;
            var fill = _grid.MasterTemplate.AutoSizeColumnsMode == GridViewAutoSizeColumnsMode.Fill;
            if (fill && _view.ClientSize.Width <= 0)
            {
                return;
            }

            if (fill)
            {
                var available = _view.ClientSize.Width - (_view.RowHeadersVisible ? _view.RowHeadersWidth : 0) - _view.VerticalScrollBarWidth - (_hasExpanderSlot ? ExpanderWidth : 0) - 1;
                widths = FillWidths(columns, Math.Max(0, available));
                for (var slot = 0; slot < _slotCount; slot++)
                {
                    columns[slot]?.SetLaidOutWidth(widths[slot]);
                }
            }
            else
            {
                widths = columns.Select(column => column == null ? 100 : Clamp(column.Width, column)).ToArray();
            }

            for (var slot = 0; slot < _slotCount; slot++)
            {
                var width = Math.Max(2, widths[slot]);
                if (_view.Columns[slot + offset].Width != width)
                {
                    _view.Columns[slot + offset].Width = width;
                }
            }
        }

        private static int Clamp(int width, GridViewColumn column)
        {
            if (column.MaxWidth > 0)
            {
                width = Math.Min(width, column.MaxWidth);
            }

            return Math.Max(width, column.MinWidth);
        }

        private static int[] FillWidths(GridViewColumn[] columns, int available)
        {
            var widths = new int[columns.Length];
            var settled = new bool[columns.Length];
            double remaining = available;
            for (var pass = 0; pass <= columns.Length; pass++)
            {
                var free = Enumerable.Range(0, columns.Length).Where(i => !settled[i]).ToList();
                if (free.Count == 0)
                {
                    break;
                }

                var weights = free.ToDictionary(i => i, i => (double)Math.Max(1, columns[i]?.Width ?? 100));
                var total = weights.Values.Sum();
                var clamped = false;
                foreach (var i in free)
                {
                    var share = remaining * weights[i] / total;
                    var min = columns[i]?.MinWidth ?? 0;
                    var max = columns[i]?.MaxWidth ?? 0;
                    if (max > 0 && share > max)
                    {
                        widths[i] = max;
                    }
                    else if (share < min)
                    {
                        widths[i] = min;
                    }
                    else
                    {
                        continue;
                    }

                    settled[i] = true;
                    remaining -= widths[i];
                    clamped = true;
                }

                if (clamped)
                {
                    continue;
                }

                var used = 0;
                foreach (var i in free)
                {
                    widths[i] = (int)Math.Floor(remaining * weights[i] / total);
                    used += widths[i];
                }

                widths[free[free.Count - 1]] += Math.Max(0, (int)remaining - used);
                break;
            }

            return widths;
        }

        private void ApplyCurrentAndSelection()
        {
            _syncing++;
            try
            {
                ApplyCurrentAndSelectionCore();
            }
            finally
            {
                _syncing--;
            }

            _scrollToCurrent = false;
            _view.Invalidate();
        }

        private void ApplyCurrentAndSelectionCore()
        {
            try
            {
                var current = _grid.CurrentRow;
                if (current != null && _displayIndex.TryGetValue(current, out var index) && _view.Columns.Count > 0)
                {
                    var column = _view.CurrentCell?.ColumnIndex ?? (_hasExpanderSlot && _view.Columns.Count > 1 ? 1 : 0);
                    if (_view.CurrentCell == null || _view.CurrentCell.RowIndex != index)
                    {
                        _view.CurrentCell = _view[Math.Min(column, _view.Columns.Count - 1), index];
                    }
                }
                else if (_view.CurrentCell != null)
                {
                    _view.CurrentCell = null;
                }
            }
            catch (InvalidOperationException)
            {
                // The grid keeps its cell (an edit is being validated).
            }

            ApplySelectionCore();
        }

        private void ApplySelection()
        {
            _syncing++;
            try
            {
                ApplySelectionCore();
            }
            finally
            {
                _syncing--;
            }

            _view.Invalidate();
        }

        private void ApplySelectionCore()
        {
            _view.ClearSelection();
            foreach (var row in _grid.SelectedRowsInternal)
            {
                if (_displayIndex.TryGetValue(row, out var index) && index < _view.Rows.Count)
                {
                    _view.Rows[index].Selected = true;
                }
            }
        }

        private int SlotOf(int viewColumn)
        {
            return _hasExpanderSlot ? viewColumn - 1 : viewColumn;
        }

        private GridViewDataColumn ColumnAt(GridViewRowInfo row, int slot)
        {
            return slot >= 0 && _slotMaps.TryGetValue(row.ViewTemplate, out var map) && slot < map.Length ? map[slot] : null;
        }

        private int FirstSlot(GridViewTemplate template)
        {
            return _slotMaps.TryGetValue(template, out var map) ? Array.FindIndex(map, column => column != null) : -1;
        }

        /// <summary>
        /// The slot that takes a row's indent (and, below the top level, its expander): the first slot wide
        /// enough for it that shows text, else the first slot of the row's template.
        /// </summary>
        private int IndentSlot(GridViewRowInfo row, GridRowElement rowElement)
        {
            var first = FirstSlot(row.ViewTemplate);
            if (first < 0 || !_slotMaps.TryGetValue(row.ViewTemplate, out var map))
            {
                return first;
            }

            var needed = IndentOf(row, rowElement) + (ExpanderInFirstCell(row) ? ExpanderWidth : 0);
            if (needed == 0)
            {
                return first;
            }

            var offset = _hasExpanderSlot ? 1 : 0;
            for (var slot = first; slot < map.Length && slot + offset < _view.Columns.Count; slot++)
            {
                var column = map[slot];
                if (column == null || column is GridViewCheckBoxColumn || column is GridViewImageColumn || column is GridViewCommandColumn)
                {
                    continue;
                }

                if (_view.Columns[slot + offset].Width >= needed + 24)
                {
                    return slot;
                }
            }

            return first;
        }

        private int ViewColumnOf(GridViewTemplate template, GridViewColumn column)
        {
            if (!_slotMaps.TryGetValue(template, out var map))
            {
                return -1;
            }

            var slot = Array.IndexOf(map, column as GridViewDataColumn);
            return slot < 0 ? -1 : slot + (_hasExpanderSlot ? 1 : 0);
        }

        private bool ExpanderInFirstCell(GridViewRowInfo row)
        {
            return _hasExpanderSlot && row.HierarchyLevel > 0 && row.ViewTemplate.ChildRelation != null;
        }

        private static int IndentOf(GridViewRowInfo row, GridRowElement rowElement)
        {
            if (rowElement != null && rowElement.HasLocalValue(RadElement.MarginProperty))
            {
                return Math.Max(0, rowElement.Margin.Left);
            }

            return Math.Max(0, row.HierarchyLevel - 1) * IndentWidth;
        }

        private RadElement HeaderElementAt(GridViewTableHeaderRowInfo header, int viewColumn)
        {
            var rowElement = header.EnsureRowElement(_grid.TableElement);
            var slot = SlotOf(viewColumn);
            if (slot < 0)
            {
                return header.HierarchyLevel == 0 ? (RadElement)rowElement.GetIndentCell() : rowElement;
            }

            var column = ColumnAt(header, slot);
            return column == null ? (RadElement)rowElement : rowElement.GetCellElement(column);
        }

        private RadElement CellElementAt(int rowIndex, int viewColumn)
        {
            if (rowIndex < 0 || rowIndex >= _displayRows.Count)
            {
                return _grid.TableElement;
            }

            var row = _displayRows[rowIndex];
            if (row is GridViewTableHeaderRowInfo header)
            {
                return HeaderElementAt(header, viewColumn);
            }

            var rowElement = row.EnsureRowElement(_grid.TableElement);
            var slot = SlotOf(viewColumn);
            if (slot < 0)
            {
                return row.HierarchyLevel == 0 ? (RadElement)rowElement.GetExpanderCell() : rowElement;
            }

            var column = ColumnAt(row, slot);
            return column == null ? (RadElement)rowElement : rowElement.GetCellElement(column);
        }

        private static object SafeValue(GridViewRowInfo row, GridViewColumn column)
        {
            try
            {
                return row.GetValue(column);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private bool IsNewRowActive(GridViewNewRowInfo row)
        {
            return _grid.CurrentRow == row || row.HasLocalValues;
        }

        private bool CanEditText(GridViewRowInfo row, GridViewColumn column)
        {
            if (column == null || column is GridViewCheckBoxColumn || column is GridViewImageColumn || column is GridViewCommandColumn)
            {
                return false;
            }

            return CanChange(row, column);
        }

        private static bool CanChange(GridViewRowInfo row, GridViewColumn column)
        {
            if (row is GridViewTableHeaderRowInfo || column.ReadOnly)
            {
                return false;
            }

            var template = row.ViewTemplate;
            if (template.IsReadOnly || template.IsBoundReadOnly(column))
            {
                return false;
            }

            return row is GridViewNewRowInfo ? template.ShowsNewRow : template.AllowEditRow;
        }

        private static bool CanDelete(GridViewRowInfo row)
        {
            return row is GridViewDataRowInfo && !row.ViewTemplate.IsReadOnly && row.ViewTemplate.AllowDeleteRow;
        }

        /// <summary>Adds the new row's values as a row, after UserAddingRow; false when a handler cancelled.</summary>
        private bool CommitNewRow(GridViewNewRowInfo newRow)
        {
            if (!newRow.HasLocalValues)
            {
                return true;
            }

            var args = new GridViewRowCancelEventArgs(newRow);
            _grid.RaiseUserAddingRow(args);
            if (args.Cancel)
            {
                return false;
            }

            var added = newRow.ViewTemplate.AddRowFromNewRow(newRow);
            newRow.ClearLocalValues();
            newRow.ReleaseRowElement();
            InvalidateView();
            if (added != null)
            {
                _grid.RaiseUserAddedRow(new GridViewRowEventArgs(added));
            }

            return true;
        }

        private void ToggleCheckBox(GridViewRowInfo row, GridViewDataColumn column)
        {
            if (!CanChange(row, column))
            {
                return;
            }

            if (_grid.CurrentRow != row)
            {
                _grid.SetCurrentFromView(row);
            }

            var threeState = (column as GridViewCheckBoxColumn)?.ThreeState ?? false;
            var state = GridViewCellPainter.ToToggleState(row.GetValue(column), threeState);
            var next = state == ToggleState.Off ? ToggleState.On : state == ToggleState.On && threeState ? ToggleState.Indeterminate : ToggleState.Off;
            var editor = new RadCheckBoxEditor { Value = next, Row = row, Column = column };
            _grid.EditorManager.CheckBoxEditor = editor;
            try
            {
                _grid.RaiseValueChanged(editor);
            }
            finally
            {
                if (_grid.EditorManager.CheckBoxEditor == editor)
                {
                    _grid.EditorManager.EndEdit();
                }
            }
        }

        private void ToggleHeaderCheckBox(GridViewTableHeaderRowInfo header, GridViewCheckBoxColumn column)
        {
            var rows = header.ViewInfo.Rows.Where(row => CanChange(row, column)).ToList();
            var check = HeaderCheckState(header.ViewInfo, column) != ToggleState.On;
            foreach (var row in rows)
            {
                var cell = row.Cells.GetCell(column);
                cell.Value = check;
                _grid.RaiseValueChanged(cell);
            }

            Invalidate();
        }

        private static ToggleState HeaderCheckState(GridViewInfo view, GridViewColumn column)
        {
            var rows = view.Rows;
            return rows.Count > 0 && rows.All(row => row.GetValue(column) is bool value && value) ? ToggleState.On : ToggleState.Off;
        }

        private static RadCheckBoxElement FindCheckBox(RadElement element)
        {
            foreach (var child in element.Children)
            {
                if (child is RadCheckBoxElement checkBox)
                {
                    return checkBox;
                }

                var found = FindCheckBox(child);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private bool DeleteSelectedRows()
        {
            var rows = _grid.SelectedRowsInternal.ToList();
            if (rows.Count == 0 && _grid.CurrentRow is GridViewDataRowInfo current)
            {
                rows.Add(current);
            }

            rows = rows.Where(CanDelete).ToList();
            if (rows.Count == 0)
            {
                return false;
            }

            var args = new GridViewRowCancelEventArgs(rows.ToArray());
            _grid.RaiseUserDeletingRow(args);
            if (args.Cancel)
            {
                return true;
            }

            foreach (var row in rows)
            {
                row.ViewTemplate.Rows.Remove(row);
            }

            _grid.RaiseUserDeletedRow(new GridViewRowEventArgs(rows[0]));
            return true;
        }

        private void FormatViewCell(GridCellElement cell, bool dataCell)
        {
            var args = new CellFormattingEventArgs(cell);
            try
            {
                _grid.RaiseViewCellFormatting(cell, args);
                if (dataCell)
                {
                    _grid.RaiseCellFormatting(cell, args);
                }
            }
            catch (Exception)
            {
                // A failing handler leaves the cell as it was formatted so far.
            }
        }

        private GridRowElement FormatRow(GridViewRowInfo row, int displayIndex)
        {
            var element = row.EnsureRowElement(_grid.TableElement);
            if (_lastFormattedRow == displayIndex && _lastFormattedPass == _view.PaintPass)
            {
                return element;
            }

            _lastFormattedRow = displayIndex;
            _lastFormattedPass = _view.PaintPass;
            var args = new RowFormattingEventArgs(element);
            try
            {
                _grid.RaiseViewRowFormatting(element, args);
                if (row is GridViewDataRowInfo)
                {
                    _grid.RaiseRowFormatting(element, args);
                }
            }
            catch (Exception)
            {
                // A failing handler leaves the row as it was formatted so far.
            }

            return element;
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == -1 && e.RowIndex == -1)
            {
                GridViewCellPainter.DrawHeaderBackground(e.Graphics, e.CellBounds, Color.Empty);
                e.Handled = true;
                return;
            }

            if (e.ColumnIndex < 0 || e.RowIndex < -1)
            {
                return;
            }

            _formatting = true;
            try
            {
                if (e.RowIndex == -1)
                {
                    PaintHeaderCell(e.Graphics, e.CellBounds, MasterHeaderRow, SlotOf(e.ColumnIndex));
                }
                else if (e.RowIndex < _displayRows.Count)
                {
                    PaintRowCell(e, _displayRows[e.RowIndex]);
                }
                else
                {
                    GridViewCellPainter.FillBackground(e.Graphics, e.CellBounds, GridViewCellPainter.RowBackColor);
                }
            }
            catch (Exception)
            {
                GridViewCellPainter.FillBackground(e.Graphics, e.CellBounds, GridViewCellPainter.RowBackColor);
            }
            finally
            {
                _formatting = false;
            }

            e.Handled = true;
        }

        private void PaintHeaderCell(Graphics graphics, Rectangle bounds, GridViewTableHeaderRowInfo header, int slot)
        {
            var enabled = _grid.Enabled;
            var rowElement = header.EnsureRowElement(_grid.TableElement);
            if (slot < 0)
            {
                if (header.HierarchyLevel > 0)
                {
                    GridViewCellPainter.FillBackground(graphics, bounds, GridViewCellPainter.RowBackColor);
                    return;
                }

                var indent = rowElement.GetIndentCell();
                indent.PrepareForPaint(null);
                FormatViewCell(indent, false);
                GridViewCellPainter.DrawHeaderBackground(graphics, bounds, LocalBackColor(indent));
                GridViewCellPainter.DrawContent(graphics, Rectangle.Inflate(bounds, -1, -1), indent.Image, ContentAlignment.MiddleCenter, null, indent.Font, indent.ForeColor, ContentAlignment.MiddleCenter, TextImageRelation.Overlay, false, enabled);
                return;
            }

            var column = ColumnAt(header, slot);
            var face = bounds;
            if (header.HierarchyLevel > 0 && slot == IndentSlot(header, rowElement))
            {
                var offset = IndentOf(header, rowElement) + (ExpanderInFirstCell(header) ? ExpanderWidth : 0);
                GridViewCellPainter.FillBackground(graphics, new Rectangle(bounds.X, bounds.Y, Math.Min(offset, bounds.Width), bounds.Height), GridViewCellPainter.RowBackColor);
                face = new Rectangle(bounds.X + offset, bounds.Y, Math.Max(0, bounds.Width - offset), bounds.Height);
            }

            if (column == null)
            {
                GridViewCellPainter.DrawHeaderBackground(graphics, face, Color.Empty);
                return;
            }

            var cell = rowElement.GetCellElement(column);
            cell.PrepareForPaint(column.HeaderText);
            FormatViewCell(cell, false);
            GridViewCellPainter.DrawHeaderBackground(graphics, face, LocalBackColor(cell));
            var content = Rectangle.Inflate(face, -4, -1);
            var checkBox = FindCheckBox(cell);
            if (checkBox != null && checkBox.Visibility == ElementVisibility.Visible)
            {
                GridViewCellPainter.DrawCheckBox(graphics, face, checkBox.ToggleState, enabled);
            }
            else if (column is GridViewCheckBoxColumn checkColumn && checkColumn.EnableHeaderCheckBox)
            {
                GridViewCellPainter.DrawCheckBox(graphics, face, HeaderCheckState(header.ViewInfo, column), enabled);
            }
            else
            {
                var sortRoom = column.SortOrder != RadSortOrder.None ? 12 : 0;
                content.Width = Math.Max(0, content.Width - sortRoom);
                var alignment = cell.HasLocalValue(LightVisualElement.TextAlignmentProperty) ? cell.TextAlignment : ContentAlignment.MiddleCenter;
                var image = cell.Image ?? column.HeaderImage;
                GridViewCellPainter.DrawContent(graphics, content, image, alignment, GridViewCellPainter.PlainText(cell.Text, !cell.DisableHTMLRendering), cell.Font, cell.ForeColor, alignment, TextImageRelation.ImageBeforeText, false, enabled);
            }

            GridViewCellPainter.DrawSortGlyph(graphics, face, column.SortOrder);
        }

        private void PaintRowCell(DataGridViewCellPaintingEventArgs e, GridViewRowInfo row)
        {
            var graphics = e.Graphics;
            var bounds = e.CellBounds;
            var slot = SlotOf(e.ColumnIndex);
            var rowElement = FormatRow(row, e.RowIndex);
            if (row is GridViewTableHeaderRowInfo header)
            {
                PaintHeaderCell(graphics, bounds, header, slot);
                return;
            }

            var enabled = _grid.Enabled;
            var selected = _grid.IsRowSelected(row);
            var back = RowBackColor(row, rowElement, e.RowIndex, selected);
            if (slot < 0)
            {
                GridViewCellPainter.FillBackground(graphics, bounds, back);
                if (row.HierarchyLevel == 0 && !(row is GridViewNewRowInfo))
                {
                    PaintExpander(graphics, bounds, row, rowElement, enabled);
                }

                GridViewCellPainter.DrawGridLines(graphics, bounds, GridViewCellPainter.GridLineColor);
                return;
            }

            if (row is GridViewNewRowInfo newRow && !IsNewRowActive(newRow))
            {
                PaintNewRowText(graphics, bounds, newRow, rowElement, back, enabled);
                return;
            }

            var column = ColumnAt(row, slot);
            if (column == null)
            {
                GridViewCellPainter.FillBackground(graphics, bounds, back);
                GridViewCellPainter.DrawGridLines(graphics, bounds, GridViewCellPainter.GridLineColor);
                return;
            }

            var cell = rowElement.GetCellElement(column);
            cell.PrepareForPaint(SafeValue(row, column));
            FormatViewCell(cell, true);

            var cellBack = LocalBackColor(cell);
            GridViewCellPainter.FillBackground(graphics, bounds, selected || cellBack.IsEmpty ? back : cellBack);
            var content = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            if (slot == IndentSlot(row, rowElement))
            {
                var indent = IndentOf(row, rowElement);
                if (ExpanderInFirstCell(row))
                {
                    PaintExpander(graphics, new Rectangle(content.X + indent, content.Y, ExpanderWidth, content.Height), row, rowElement, enabled);
                    indent += ExpanderWidth;
                }

                content = new Rectangle(content.X + indent, content.Y, Math.Max(0, content.Width - indent), content.Height);
            }

            var padding = cell.HasLocalValue(RadElement.PaddingProperty) ? cell.Padding : new Padding(3, 0, 3, 0);
            content = new Rectangle(content.X + padding.Left, content.Y + padding.Top, Math.Max(0, content.Width - padding.Horizontal), Math.Max(0, content.Height - padding.Vertical));
            var font = CellFont(row, column, cell);
            var fore = cell.ForeColor;
            if (column is GridViewCheckBoxColumn checkColumn)
            {
                GridViewCellPainter.DrawCheckBox(graphics, content, GridViewCellPainter.ToToggleState(cell.Value, checkColumn.ThreeState), enabled && CanChange(row, column));
            }
            else if (cell is GridCommandCellElement command)
            {
                GridViewCellPainter.DrawButton(graphics, content, command.CommandButton, font, fore, enabled);
            }
            else
            {
                var text = GridViewCellPainter.PlainText(cell.Text, !cell.DisableHTMLRendering);
                var imageAlignment = column is GridViewImageColumn && !cell.HasLocalValue(LightVisualElement.ImageAlignmentProperty) ? cell.TextAlignment : cell.ImageAlignment;
                GridViewCellPainter.DrawContent(graphics, content, cell.Image, imageAlignment, text, font, fore, cell.TextAlignment, cell.TextImageRelation, cell.TextWrap, enabled);
                if (_grid.AutoSizeRows && cell.TextWrap && !string.IsNullOrEmpty(text))
                {
                    RequestRowHeight(row, text, font, content.Width, padding.Vertical, bounds.Height);
                }
            }

            if (!(cell.HasLocalValue(LightVisualElement.DrawBorderProperty) && !cell.DrawBorder))
            {
                GridViewCellPainter.DrawGridLines(graphics, bounds, GridViewCellPainter.GridLineColor);
            }
        }

        private void PaintExpander(Graphics graphics, Rectangle bounds, GridViewRowInfo row, GridRowElement rowElement, bool enabled)
        {
            var expander = rowElement.GetExpanderCell();
            expander.PrepareForPaint(null);
            FormatViewCell(expander, false);
            var back = LocalBackColor(expander);
            if (!back.IsEmpty)
            {
                GridViewCellPainter.FillBackground(graphics, bounds, back);
            }

            if (expander.Expander.Visibility == ElementVisibility.Visible && row.HasChildRows())
            {
                GridViewCellPainter.DrawExpander(graphics, bounds, row.IsExpanded, enabled);
            }
        }

        private void PaintNewRowText(Graphics graphics, Rectangle bounds, GridViewNewRowInfo row, GridRowElement rowElement, Color back, bool enabled)
        {
            GridViewCellPainter.FillBackground(graphics, bounds, back);
            var first = FirstSlot(row.ViewTemplate);
            var firstColumn = first + (_hasExpanderSlot ? 1 : 0);
            var lastColumn = _view.Columns.Count - 1;
            if (first < 0 || lastColumn < 0)
            {
                return;
            }

            var left = _view.GetColumnDisplayRectangle(firstColumn, false);
            var right = _view.GetColumnDisplayRectangle(lastColumn, false);
            var rowLeft = left.Width > 0 ? left.Left : bounds.Left;
            var rowRight = right.Width > 0 ? right.Right : bounds.Right;
            rowLeft += IndentOf(row, rowElement) + (ExpanderInFirstCell(row) ? ExpanderWidth : 0);
            var padding = rowElement.Padding;
            var textRect = new Rectangle(rowLeft + padding.Left + 3, bounds.Y + padding.Top, Math.Max(0, rowRight - rowLeft - padding.Horizontal - 6), Math.Max(0, bounds.Height - padding.Vertical - 1));
            var clip = graphics.Clip;
            graphics.SetClip(bounds);
            GridViewCellPainter.DrawContent(graphics, textRect, rowElement.Image, rowElement.ImageAlignment, row.ViewTemplate.NewRowText, rowElement.Font, SystemColors.GrayText, rowElement.TextAlignment, TextImageRelation.ImageBeforeText, false, enabled);
            graphics.Clip = clip;
            using (var pen = new Pen(GridViewCellPainter.GridLineColor))
            {
                graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            }
        }

        private Color RowBackColor(GridViewRowInfo row, GridRowElement rowElement, int displayIndex, bool selected)
        {
            if (selected)
            {
                return GridViewCellPainter.SelectedBackColor;
            }

            var local = LocalBackColor(rowElement);
            if (!local.IsEmpty)
            {
                return local;
            }

            return row.ViewTemplate.EnableAlternatingRowColor && displayIndex % 2 == 1 ? GridViewCellPainter.AlternatingRowBackColor : GridViewCellPainter.RowBackColor;
        }

        private static Color LocalBackColor(VisualElement element)
        {
            return element.HasLocalValue(VisualElement.BackColorProperty) ? element.BackColor : Color.Empty;
        }

        private static Font CellFont(GridViewRowInfo row, GridViewColumn column, GridCellElement cell)
        {
            if (cell.HasLocalValue(VisualElement.FontProperty))
            {
                return cell.Font;
            }

            var info = row.Cells.FindCell(column);
            return info != null && info.HasStyle && info.Style.Font != null ? info.Style.Font : cell.Font;
        }

        private void RequestRowHeight(GridViewRowInfo row, string text, Font font, int width, int verticalPadding, int currentHeight)
        {
            if (width <= 0)
            {
                return;
            }

            var needed = TextRenderer.MeasureText(text, font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix).Height + verticalPadding + 6;
            if (needed <= currentHeight || (_autoHeights.TryGetValue(row, out var known) && known >= needed))
            {
                return;
            }

            _autoHeights[row] = needed;
            _pendingHeights.Add(row);
            PostHeights();
        }

        private void OnCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.RowIndex < 0 || e.RowIndex >= _displayRows.Count)
            {
                return;
            }

            var row = _displayRows[e.RowIndex];
            if (row is GridViewDataRowInfo && !_grid.IsRowSelected(row))
            {
                _grid.CurrentRow = row;
            }
        }

        private void OnHeaderMouseClick(DataGridViewCellMouseEventArgs e, bool doubleClick)
        {
            if (e.ColumnIndex < 0)
            {
                return;
            }

            var bounds = _view.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
            var location = new Point(bounds.X + e.X, bounds.Y + e.Y);
            if (e.Button == MouseButtons.Right && !doubleClick)
            {
                ShowContextMenu(-1, e.ColumnIndex, location);
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            var column = ColumnAt(MasterHeaderRow, SlotOf(e.ColumnIndex));
            if (doubleClick)
            {
                if (column != null)
                {
                    var cell = MasterHeaderRow.EnsureRowElement(_grid.TableElement).GetCellElement(column);
                    _grid.RaiseCellDoubleClick(cell, new GridViewCellEventArgs(MasterHeaderRow, column, null));
                }

                return;
            }

            HeaderClicked(MasterHeaderRow, SlotOf(e.ColumnIndex), bounds, location);
        }

        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= _displayRows.Count)
            {
                return;
            }

            var bounds = _view.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            var location = new Point(bounds.X + e.X, bounds.Y + e.Y);
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(e.RowIndex, e.ColumnIndex, location);
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            var slot = SlotOf(e.ColumnIndex);
            var row = _displayRows[e.RowIndex];
            if (row is GridViewTableHeaderRowInfo header)
            {
                HeaderClicked(header, slot, bounds, location);
                return;
            }

            if (slot < 0)
            {
                if (row.HierarchyLevel == 0 && row.HasChildRows())
                {
                    row.IsExpanded = !row.IsExpanded;
                }

                return;
            }

            var rowElement = row.EnsureRowElement(_grid.TableElement);
            if (slot == IndentSlot(row, rowElement) && ExpanderInFirstCell(row))
            {
                var indent = IndentOf(row, rowElement);
                if (e.X >= indent && e.X < indent + ExpanderWidth)
                {
                    if (row.HasChildRows())
                    {
                        row.IsExpanded = !row.IsExpanded;
                    }

                    return;
                }
            }

            var column = ColumnAt(row, slot);
            if (column == null)
            {
                return;
            }

            var cell = rowElement.GetCellElement(column);
            if (column is GridViewCheckBoxColumn)
            {
                ToggleCheckBox(row, column);
            }

            var args = new GridViewCellEventArgs(row, column, _grid.EditorManager.ActiveEditor);
            _grid.RaiseCellClick(cell, args);
            if (column is GridViewCommandColumn)
            {
                _grid.RaiseCommandCellClick(cell, args);
                return;
            }

            if (row is GridViewNewRowInfo && !_view.IsCurrentCellInEditMode && CanEditText(row, column) && _displayIndex.TryGetValue(row, out var index) && _view.CurrentCell != null && _view.CurrentCell.RowIndex == index)
            {
                _view.BeginEdit(true);
            }
        }

        private void HeaderClicked(GridViewTableHeaderRowInfo header, int slot, Rectangle bounds, Point location)
        {
            var column = ColumnAt(header, slot);
            if (column == null)
            {
                return;
            }

            var cell = header.EnsureRowElement(_grid.TableElement).GetCellElement(column);
            _grid.RaiseCellClick(cell, new GridViewCellEventArgs(header, column, null));
            var inCheckBox = GridViewCellPainter.CheckBoxBounds(bounds).Contains(location);
            var checkBox = FindCheckBox(cell);
            if (checkBox != null && checkBox.Visibility == ElementVisibility.Visible)
            {
                if (inCheckBox)
                {
                    checkBox.DoClick(EventArgs.Empty);
                    Invalidate();
                }

                return;
            }

            if (column is GridViewCheckBoxColumn checkColumn && checkColumn.EnableHeaderCheckBox)
            {
                if (inCheckBox)
                {
                    ToggleHeaderCheckBox(header, checkColumn);
                }

                return;
            }

            var template = column.OwnerTemplate;
            if (template == null || !template.EnableSorting || !column.AllowSort)
            {
                return;
            }

            var order = column.SortOrder;
            var next = order == RadSortOrder.None ? RadSortOrder.Ascending : order == RadSortOrder.Ascending ? RadSortOrder.Descending : RadSortOrder.None;
            var index = template.SortDescriptors.IndexOf(column.Name);
            var oldValue = index >= 0 ? template.SortDescriptors[index] : null;
            var newValue = next == RadSortOrder.None ? null : new SortDescriptor(column.Name, next == RadSortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            if (_grid.RaiseSortChanging(template, oldValue, newValue))
            {
                return;
            }

            template.SortBy(column, next, false);
        }

        private void OnCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= _displayRows.Count)
            {
                return;
            }

            var row = _displayRows[e.RowIndex];
            var column = ColumnAt(row, SlotOf(e.ColumnIndex));
            if (column == null)
            {
                return;
            }

            var cell = row.EnsureRowElement(_grid.TableElement).GetCellElement(column);
            _grid.RaiseCellDoubleClick(cell, new GridViewCellEventArgs(row, column, _grid.EditorManager.ActiveEditor));
        }

        private void OnViewMouseMove(object sender, MouseEventArgs e)
        {
            var location = new Point(e.X + _view.Left, e.Y + _view.Top);
            if (HitTest(location) is GridCellElement cell)
            {
                _grid.RaiseCellMouseMove(cell, new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta));
            }
        }

        private void ShowContextMenu(int rowIndex, int viewColumn, Point location)
        {
            var header = rowIndex == -1;
            var row = header ? MasterHeaderRow : _displayRows[rowIndex];
            header |= row is GridViewTableHeaderRowInfo;
            var column = ColumnAt(row, SlotOf(viewColumn));
            var template = column?.OwnerTemplate ?? row.ViewTemplate;
            if (header ? !template.AllowColumnHeaderContextMenu : !template.AllowCellContextMenu)
            {
                return;
            }

            var localization = RadGridLocalizationProvider.CurrentProvider;
            var menu = new RadDropDownMenu();
            // The header menu built here holds only the sorting, hide and best-fit entries.
            // Telerik's default column header menu also offers further entries, such as the column
            // chooser and pinning.
            if (header && column != null)
            {
                if (template.EnableSorting && column.AllowSort)
                {
                    AddMenuItem(menu, localization.GetLocalizedString("SortAscendingMenuItem"), () => template.SortBy(column, RadSortOrder.Ascending, false));
                    AddMenuItem(menu, localization.GetLocalizedString("SortDescendingMenuItem"), () => template.SortBy(column, RadSortOrder.Descending, false));
                    AddMenuItem(menu, localization.GetLocalizedString("ClearSortingMenuItem"), () => template.SortBy(column, RadSortOrder.None, false));
                }

                AddMenuItem(menu, localization.GetLocalizedString("HideMenuItem"), () => column.IsVisible = false);
                AddMenuItem(menu, localization.GetLocalizedString("BestFitMenuItem"), column.BestFit);
            }
            else if (!header && column != null && !(row is GridViewNewRowInfo))
            {
                AddMenuItem(menu, localization.GetLocalizedString("CopyMenuItem"), () =>
                {
                    var text = GridViewTemplate.FormatValue(SafeValue(row, column));
                    if (text.Length > 0)
                    {
                        Clipboard.SetText(text);
                    }
                });
                if (CanEditText(row, column) && _grid.BeginEditMode != RadGridViewBeginEditMode.BeginEditProgrammatically)
                {
                    AddMenuItem(menu, localization.GetLocalizedString("EditMenuItem"), () => BeginEdit(row, column));
                }

                if (CanDelete(row))
                {
                    AddMenuItem(menu, localization.GetLocalizedString("DeleteRowMenuItem"), () => DeleteSelectedRows());
                }
            }

            var args = new ContextMenuOpeningEventArgs(menu);
            _grid.RaiseContextMenuOpening(args);
            if (!args.Cancel && args.ContextMenu != null && args.ContextMenu.Items.Count > 0)
            {
                args.ContextMenu.Show(_view, location);
            }
        }

        private static void AddMenuItem(RadDropDownMenu menu, string text, Action action)
        {
            var item = new RadMenuItem(text);
            item.Click += (sender, e) => action();
            menu.Items.Add(item);
        }

        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (_syncing > 0)
            {
                return;
            }

            var cell = _view.CurrentCell;
            var row = cell != null && cell.RowIndex >= 0 && cell.RowIndex < _displayRows.Count ? _displayRows[cell.RowIndex] : null;
            if (row is GridViewTableHeaderRowInfo)
            {
                // A header row of a child view is not a row the user can stand on: the grid's row stays.
                PostApply();
                return;
            }

            if (_grid.CurrentRow is GridViewNewRowInfo oldNewRow && oldNewRow != row)
            {
                InvalidateRow(oldNewRow);
            }

            _grid.SetCurrentFromView(row);
            _view.Invalidate();
        }

        private void OnViewSelectionChanged(object sender, EventArgs e)
        {
            if (_syncing > 0)
            {
                return;
            }

            var current = _view.CurrentCell;
            if (current != null && current.RowIndex >= 0 && current.RowIndex < _displayRows.Count && _displayRows[current.RowIndex] is GridViewTableHeaderRowInfo)
            {
                PostApply();
                return;
            }

            var rows = _view.SelectedRows.Cast<DataGridViewRow>()
                .Select(viewRow => viewRow.Index)
                .Where(index => index >= 0 && index < _displayRows.Count)
                .OrderBy(index => index)
                .Select(index => _displayRows[index])
                .Where(row => row is GridViewDataRowInfo)
                .ToList();
            _eventDepth++;
            try
            {
                _grid.SetSelectionFromView(rows);
            }
            finally
            {
                _eventDepth--;
            }

            _view.Invalidate();
        }

        private void OnRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (_syncing > 0 || e.RowIndex < 0 || e.RowIndex >= _displayRows.Count)
            {
                return;
            }

            if (_displayRows[e.RowIndex] is GridViewNewRowInfo newRow && newRow.HasLocalValues)
            {
                _eventDepth++;
                try
                {
                    if (!CommitNewRow(newRow))
                    {
                        e.Cancel = true;
                    }
                }
                finally
                {
                    _eventDepth--;
                }
            }
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _displayRows.Count)
            {
                e.Cancel = true;
                return;
            }

            var row = _displayRows[e.RowIndex];
            var column = ColumnAt(row, SlotOf(e.ColumnIndex));
            if (!CanEditText(row, column))
            {
                e.Cancel = true;
                return;
            }

            _editStartText = GridViewTemplate.FormatValue(SafeValue(row, column));
            _syncing++;
            try
            {
                _view[e.ColumnIndex, e.RowIndex].Value = _editStartText;
            }
            finally
            {
                _syncing--;
            }
        }

        private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (_editingControl != null)
            {
                _editingControl.TextChanged -= OnEditorTextChanged;
            }

            _editingControl = e.Control;
            _editingControl.TextChanged += OnEditorTextChanged;
        }

        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            if (_editingControl != null && _view.IsCurrentCellInEditMode && _editingControl.Text != _editStartText)
            {
                _grid.RaiseValueChanged(_editingControl);
            }
        }

        private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (_syncing > 0 || e.RowIndex < 0 || e.RowIndex >= _displayRows.Count)
            {
                return;
            }

            var row = _displayRows[e.RowIndex];
            var column = ColumnAt(row, SlotOf(e.ColumnIndex));
            if (column == null || row is GridViewTableHeaderRowInfo)
            {
                return;
            }

            var old = SafeValue(row, column);
            var editing = _view.IsCurrentCellInEditMode;
            var value = old;
            if (editing && TryParse(Convert.ToString(e.FormattedValue), row, column, out var parsed))
            {
                value = parsed;
            }

            var args = new CellValidatingEventArgs(row, column, value, old, editing ? _editingControl : null);
            _eventDepth++;
            try
            {
                _grid.RaiseCellValidating(args);
            }
            finally
            {
                _eventDepth--;
            }

            if (args.Cancel)
            {
                e.Cancel = true;
            }
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (_editingControl != null)
            {
                _editingControl.TextChanged -= OnEditorTextChanged;
                _editingControl = null;
            }

            var start = _editStartText;
            _editStartText = null;

            if (e.RowIndex < 0 || e.RowIndex >= _displayRows.Count || start == null)
            {
                return;
            }

            var row = _displayRows[e.RowIndex];
            var column = ColumnAt(row, SlotOf(e.ColumnIndex));
            var text = Convert.ToString(_view[e.ColumnIndex, e.RowIndex].Value);
            if (column == null || text == start || !TryParse(text, row, column, out var value))
            {
                return;
            }

            _eventDepth++;
            try
            {
                row.SetValue(column, value);
            }
            catch (Exception)
            {
                // The data refused the value; the cell keeps the old one.
            }
            finally
            {
                _eventDepth--;
            }

            InvalidateRow(row);
        }

        private static bool TryParse(string text, GridViewRowInfo row, GridViewColumn column, out object value)
        {
            try
            {
                value = GridViewTemplate.ConvertValue(text, row.ViewTemplate.GetValueType(column));
                return true;
            }
            catch (Exception)
            {
                value = null;
                return false;
            }
        }

        private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (_syncing > 0)
            {
                return;
            }

            var slot = SlotOf(e.Column.Index);
            if (slot < 0 || !_slotMaps.TryGetValue(_grid.MasterTemplate, out var map) || slot >= map.Length || map[slot] == null)
            {
                return;
            }

            map[slot].Width = e.Column.Width;
            _autoHeights.Clear();
        }

        private void OnViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled || _view.IsCurrentCellInEditMode || e.Modifiers != Keys.None)
            {
                return;
            }

            var cell = _view.CurrentCell;
            var row = cell != null && cell.RowIndex < _displayRows.Count ? _displayRows[cell.RowIndex] : null;
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    e.Handled = DeleteSelectedRows();
                    break;
                case Keys.Space:
                    if (row != null && ColumnAt(row, SlotOf(cell.ColumnIndex)) is GridViewCheckBoxColumn checkColumn)
                    {
                        ToggleCheckBox(row, checkColumn);
                        e.Handled = true;
                    }

                    break;
                case Keys.Escape:
                    e.Handled = OnEscapeKey();
                    break;
            }
        }
    }
}
