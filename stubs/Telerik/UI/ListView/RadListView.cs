// Stand-in for Telerik UI for WinForms: the list view control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A list of <see cref="ListViewDataItem"/>s drawn on a hosted owner-drawn surface, as a list, as icon
    /// tiles or as detail rows under column headers, optionally in groups, with check boxes. Items are added
    /// in code or made from a data source; the user selects (one or several), checks, edits (F2), removes
    /// (Delete), sorts by column, resizes columns and drags items. Each shown item has an element
    /// (VisualItemCreating may supply a custom one) that takes the item's values and is then formatted by
    /// VisualItemFormatting and, per cell, CellFormatting. The state lives in <see cref="ListViewElement"/>
    /// (GetChildAt(0)).
    /// </summary>
    public class RadListView : RadControl
    {
        private readonly ListViewCanvas _canvas;
        private RadListViewElement _listViewElement;
        private RadScrollBarElement _hookedScrollBar;

        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public RadListView()
        {
            _canvas = new ListViewCanvas(this) { BackColor = Color.White };
            HostControl(_canvas);
            _canvas.PreviewKeyDown += (sender, e) => OnPreviewKeyDown(e);
            _canvas.Scrolled += (sender, e) => MirrorScrollBars();
            HookScrollBar();
        }

        /// <summary>Raised when the selected item changed.</summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>Raised when the set of selected items changed.</summary>
        public event EventHandler SelectedItemsChanged;

        /// <summary>Raised when the position of the selected item changed.</summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>Raised before the current item changes; set Cancel to keep the old one.</summary>
        public event EventHandler<ListViewItemChangingEventArgs> CurrentItemChanging;

        /// <summary>Raised after the current item changed.</summary>
        public event ListViewItemEventHandler CurrentItemChanged;

        /// <summary>Raised when an item's check state changed.</summary>
        public event ListViewItemEventHandler ItemCheckedChanged;

        /// <summary>Raised for each item made from the data source.</summary>
        public event ListViewItemEventHandler ItemDataBound;

        /// <summary>Raised when binding to the data source finished.</summary>
        public event EventHandler BindingCompleted;

        /// <summary>Raised when the designer's initialization ended.</summary>
        public event EventHandler Initialized;

        /// <summary>Raised when an item is clicked.</summary>
        public event ListViewItemEventHandler ItemMouseClick;

        /// <summary>Raised when the mouse enters an item.</summary>
        public event ListViewItemEventHandler ItemMouseEnter;

        /// <summary>Raised when the mouse leaves an item.</summary>
        public event ListViewItemEventHandler ItemMouseLeave;

        /// <summary>Raised before Delete removes an item; set Cancel to keep it.</summary>
        public event EventHandler<ListViewItemCancelEventArgs> ItemRemoving;

        /// <summary>Raised after Delete removed an item.</summary>
        public event ListViewItemEventHandler ItemRemoved;

        /// <summary>Raised after the user edited an item's value.</summary>
        public event EventHandler<ListViewItemEditedEventArgs> ItemEdited;

        /// <summary>Raised when the element of an item is about to be created.</summary>
        public event ListViewVisualItemCreatingEventHandler VisualItemCreating;

        /// <summary>Raised after an item's element took the item's values.</summary>
        public event EventHandler<ListViewVisualItemEventArgs> VisualItemFormatting;

        /// <summary>Raised when a details-view cell is about to be created.</summary>
        public event EventHandler<ListViewCellElementCreatingEventArgs> CellCreating;

        /// <summary>Raised after a details-view data cell took its value.</summary>
        public event ListViewCellFormattingEventHandler CellFormatting;

        /// <summary>The element that holds the items and settings.</summary>
        [Browsable(false)]
        public RadListViewElement ListViewElement => _listViewElement;

        /// <summary>The items.</summary>
        [Browsable(false)]
        public ListViewDataItemCollection Items => _listViewElement.Items;

        /// <summary>The groups.</summary>
        [Browsable(false)]
        public ListViewDataItemGroupCollection Groups => _listViewElement.Groups;

        /// <summary>The columns of the details view.</summary>
        [Browsable(false)]
        public ListViewColumnCollection Columns => _listViewElement.Columns;

        /// <summary>The selected items.</summary>
        [Browsable(false)]
        public ListViewSelectedItemCollection SelectedItems => _listViewElement.SelectedItems;

        /// <summary>The selected item.</summary>
        [Browsable(false)]
        public ListViewDataItem SelectedItem
        {
            get => _listViewElement.SelectedItem;
            set => _listViewElement.SelectedItem = value;
        }

        /// <summary>The current item.</summary>
        [Browsable(false)]
        public ListViewDataItem CurrentItem
        {
            get => _listViewElement.CurrentItem;
            set => _listViewElement.CurrentItem = value;
        }

        /// <summary>The position of the selected item in Items; -1 clears the selection.</summary>
        [Browsable(false)]
        public int SelectedIndex
        {
            get => _listViewElement.SelectedIndex;
            set => _listViewElement.SelectedIndex = value;
        }

        /// <summary>The data the items are made from.</summary>
        public object DataSource
        {
            get => _listViewElement.DataSource;
            set => _listViewElement.DataSource = value;
        }

        /// <summary>The member of the data objects that gives the item texts.</summary>
        public string DisplayMember
        {
            get => _listViewElement.DisplayMember;
            set => _listViewElement.DisplayMember = value;
        }

        /// <summary>The layout.</summary>
        public ListViewType ViewType
        {
            get => _listViewElement.ViewType;
            set
            {
                _listViewElement.ViewType = value;
                HookScrollBar();
            }
        }

        /// <summary>Filters that shown items must pass (with EnableFiltering).</summary>
        [Browsable(false)]
        public FilterDescriptorCollection FilterDescriptors => _listViewElement.FilterDescriptors;

        /// <summary>Groupings by item values (with EnableGrouping and ShowGroups).</summary>
        [Browsable(false)]
        public GroupDescriptorCollection GroupDescriptors => _listViewElement.GroupDescriptors;

        /// <summary>Whether items show check boxes.</summary>
        public bool ShowCheckBoxes
        {
            get => _listViewElement.ShowCheckBoxes;
            set => _listViewElement.ShowCheckBoxes = value;
        }

        /// <summary>Whether items show under group headers.</summary>
        public bool ShowGroups
        {
            get => _listViewElement.ShowGroups;
            set => _listViewElement.ShowGroups = value;
        }

        /// <summary>Whether the details view shows column headers.</summary>
        public bool ShowColumnHeaders
        {
            get => _listViewElement.ShowColumnHeaders;
            set => _listViewElement.ShowColumnHeaders = value;
        }

        /// <summary>Whether items group by the groups they name.</summary>
        public bool EnableCustomGrouping
        {
            get => _listViewElement.EnableCustomGrouping;
            set => _listViewElement.EnableCustomGrouping = value;
        }

        /// <summary>Whether items group by GroupDescriptors.</summary>
        public bool EnableGrouping
        {
            get => _listViewElement.EnableGrouping;
            set => _listViewElement.EnableGrouping = value;
        }

        /// <summary>Whether FilterDescriptors apply.</summary>
        public bool EnableFiltering
        {
            get => _listViewElement.EnableFiltering;
            set => _listViewElement.EnableFiltering = value;
        }

        /// <summary>Whether sorting applies.</summary>
        public bool EnableSorting
        {
            get => _listViewElement.EnableSorting;
            set => _listViewElement.EnableSorting = value;
        }

        /// <summary>Whether clicking a column header sorts by it.</summary>
        public bool EnableColumnSort
        {
            get => _listViewElement.EnableColumnSort;
            set => _listViewElement.EnableColumnSort = value;
        }

        /// <summary>Whether several items may be selected.</summary>
        public bool MultiSelect
        {
            get => _listViewElement.MultiSelect;
            set => _listViewElement.MultiSelect = value;
        }

        /// <summary>Whether dragging over empty space selects items.</summary>
        public bool EnableLassoSelection
        {
            get => _listViewElement.EnableLassoSelection;
            set => _listViewElement.EnableLassoSelection = value;
        }

        /// <summary>Whether the whole row shows selected in the details view.</summary>
        public bool FullRowSelect
        {
            get => _listViewElement.FullRowSelect;
            set => _listViewElement.FullRowSelect = value;
        }

        /// <summary>Whether F2 edits an item.</summary>
        public bool AllowEdit
        {
            get => _listViewElement.AllowEdit;
            set => _listViewElement.AllowEdit = value;
        }

        /// <summary>Whether Delete removes items.</summary>
        public bool AllowRemove
        {
            get => _listViewElement.AllowRemove;
            set => _listViewElement.AllowRemove = value;
        }

        /// <summary>Whether items can be dragged within the list.</summary>
        public bool AllowDragDrop
        {
            get => _listViewElement.AllowDragDrop;
            set => _listViewElement.AllowDragDrop = value;
        }

        /// <summary>Whether columns can be resized.</summary>
        public bool AllowColumnResize
        {
            get => _listViewElement.AllowColumnResize;
            set => _listViewElement.AllowColumnResize = value;
        }

        /// <summary>Whether columns may be reordered (kept).</summary>
        public bool AllowColumnReorder
        {
            get => _listViewElement.AllowColumnReorder;
            set => _listViewElement.AllowColumnReorder = value;
        }

        /// <summary>Whether each item is as high as its element wants.</summary>
        public bool AllowArbitraryItemHeight
        {
            get => _listViewElement.AllowArbitraryItemHeight;
            set => _listViewElement.AllowArbitraryItemHeight = value;
        }

        /// <summary>Whether each tile is as wide as its element wants.</summary>
        public bool AllowArbitraryItemWidth
        {
            get => _listViewElement.AllowArbitraryItemWidth;
            set => _listViewElement.AllowArbitraryItemWidth = value;
        }

        /// <summary>The size of an item.</summary>
        public Size ItemSize
        {
            get => _listViewElement.ItemSize;
            set => _listViewElement.ItemSize = value;
        }

        /// <summary>The size of a group header.</summary>
        public Size GroupItemSize
        {
            get => _listViewElement.GroupItemSize;
            set => _listViewElement.GroupItemSize = value;
        }

        /// <summary>The space between items.</summary>
        public int ItemSpacing
        {
            get => _listViewElement.ItemSpacing;
            set => _listViewElement.ItemSpacing = value;
        }

        /// <summary>How far items in groups are indented.</summary>
        public int GroupIndent
        {
            get => _listViewElement.GroupIndent;
            set => _listViewElement.GroupIndent = value;
        }

        /// <summary>The height of the column headers.</summary>
        public int HeaderHeight
        {
            get => _listViewElement.HeaderHeight;
            set => _listViewElement.HeaderHeight = value;
        }

        /// <summary>Whether the list scrolls by flicks (kept).</summary>
        public bool EnableKineticScrolling
        {
            get => _listViewElement.EnableKineticScrolling;
            set => _listViewElement.EnableKineticScrolling = value;
        }

        /// <summary>Whether touch gestures apply (kept).</summary>
        public bool EnableGestures
        {
            get => _listViewElement.EnableGestures;
            set => _listViewElement.EnableGestures = value;
        }

        /// <summary>When the horizontal scroll bar shows; AlwaysHide turns horizontal scrolling off.</summary>
        public ScrollState HorizontalScrollState
        {
            get => _listViewElement.HorizontalScrollState;
            set
            {
                _listViewElement.HorizontalScrollState = value;
                if (_canvas != null)
                {
                    _canvas.HorizontalScrollEnabled = value != ScrollState.AlwaysHide;
                    _canvas.RefreshView(true);
                }
            }
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(240, 150);

        /// <summary>
        /// Stops repainting until <see cref="EndUpdate"/>.
        /// </summary>
        public void BeginUpdate()
        {
            _listViewElement.BeginUpdate();
        }

        /// <summary>
        /// Ends a batch of changes: the items' elements take their values again and the list repaints.
        /// </summary>
        public void EndUpdate()
        {
            _listViewElement.EndUpdate();
        }

        /// <inheritdoc />
        public override void EndInit()
        {
            base.EndInit();
            if (!IsInitializing)
            {
                Initialized?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _listViewElement = new RadListViewElement { ListViewControl = this };
            parent.Children.Add(_listViewElement);
        }

        /// <inheritdoc />
        protected override RadElement HitTestElement(Point location)
        {
            return _canvas?.ElementAtControlPoint(location);
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(element, e);
            if (_canvas == null || _canvas.IsBusy)
            {
                return;
            }

            if (element == _listViewElement && e.Property == VisualElement.BackColorProperty)
            {
                _canvas.BackColor = _listViewElement.BackColor;
            }

            _canvas.RefreshView(e.Property == VisualElement.FontProperty || element == _listViewElement);
        }

        /// <inheritdoc />
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _listViewElement?.Reset();
        }

        /// <inheritdoc />
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (_canvas != null && e.Control != _canvas)
            {
                // Controls put inside the list show over its items; a see-through one goes behind
                // them, since it would show the list's background only, not the items.
                _canvas.SendToBack();
                e.Control.BackColorChanged += (sender, args) =>
                {
                    if (((Control)sender).BackColor.A < 255)
                    {
                        ((Control)sender).SendToBack();
                    }
                };
            }
        }

        /// <summary>Lays out and repaints the items.</summary>
        internal void RefreshView(bool layout)
        {
            HookScrollBar();
            _canvas?.RefreshView(layout);
        }

        /// <summary>Marks the layout stale without repainting (during an update batch).</summary>
        internal void MarkLayoutDirty()
        {
            _canvas?.MarkLayoutDirty();
        }

        /// <summary>Scrolls an item into view.</summary>
        internal void EnsureItemVisible(ListViewDataItem item)
        {
            if (!_listViewElement.IsUpdating)
            {
                _canvas?.EnsureItemVisible(item);
            }
        }

        internal void RaiseSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseSelectedItemsChanged()
        {
            SelectedItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseCurrentItemChanging(ListViewItemChangingEventArgs e)
        {
            CurrentItemChanging?.Invoke(this, e);
        }

        internal void RaiseCurrentItemChanged(ListViewItemEventArgs e)
        {
            CurrentItemChanged?.Invoke(this, e);
        }

        internal void RaiseItemCheckedChanged(ListViewItemEventArgs e)
        {
            ItemCheckedChanged?.Invoke(this, e);
        }

        internal void RaiseItemDataBound(ListViewItemEventArgs e)
        {
            ItemDataBound?.Invoke(this, e);
        }

        internal void RaiseBindingCompleted()
        {
            BindingCompleted?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseItemMouseClick(ListViewItemEventArgs e)
        {
            ItemMouseClick?.Invoke(this, e);
        }

        internal void RaiseItemMouseEnter(ListViewItemEventArgs e)
        {
            ItemMouseEnter?.Invoke(this, e);
        }

        internal void RaiseItemMouseLeave(ListViewItemEventArgs e)
        {
            ItemMouseLeave?.Invoke(this, e);
        }

        internal void RaiseItemRemoving(ListViewItemCancelEventArgs e)
        {
            ItemRemoving?.Invoke(this, e);
        }

        internal void RaiseItemRemoved(ListViewItemEventArgs e)
        {
            ItemRemoved?.Invoke(this, e);
        }

        internal void RaiseItemEdited(ListViewItemEditedEventArgs e)
        {
            ItemEdited?.Invoke(this, e);
        }

        internal void RaiseVisualItemCreating(ListViewVisualItemCreatingEventArgs e)
        {
            VisualItemCreating?.Invoke(this, e);
        }

        internal void RaiseVisualItemFormatting(ListViewVisualItemEventArgs e)
        {
            VisualItemFormatting?.Invoke(this, e);
        }

        internal void RaiseCellCreating(ListViewCellElementCreatingEventArgs e)
        {
            CellCreating?.Invoke(this, e);
        }

        internal void RaiseCellFormatting(ListViewCellFormattingEventArgs e)
        {
            CellFormatting?.Invoke(this, e);
        }

        private void HookScrollBar()
        {
            var bar = _listViewElement?.ViewElement?.VScrollBar;
            if (bar == _hookedScrollBar)
            {
                return;
            }

            if (_hookedScrollBar != null)
            {
                _hookedScrollBar.ValueChanged -= ScrollFromElement;
            }

            _hookedScrollBar = bar;
            if (bar != null)
            {
                bar.ValueChanged += ScrollFromElement;
                if (_canvas != null)
                {
                    MirrorScrollBars();
                }
            }
        }

        private void MirrorScrollBars()
        {
            if (_hookedScrollBar != null)
            {
                _canvas.MirrorVerticalBar(_hookedScrollBar, Math.Max(1, _listViewElement.ItemSize.Height));
            }
        }

        private void ScrollFromElement(object sender, EventArgs e)
        {
            _canvas?.ScrollFromBar(_hookedScrollBar);
        }
    }
}
