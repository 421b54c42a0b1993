// Stand-in for Telerik UI for WinForms: the tree view control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A tree of <see cref="RadTreeNode"/>s drawn on a hosted owner-drawn surface: nodes expand and collapse,
    /// show check boxes (two- or three-state), images, fonts and colours, are selected with mouse and keys
    /// (SelectedNodeChanging can refuse a change), filtered, sorted, edited, dragged to other places (with
    /// AllowDragDrop, through the <see cref="TreeViewDragDropService"/>) and offer a context menu. The state lives
    /// in <see cref="TreeViewElement"/> (GetChildAt(0)), which a subclass may replace through
    /// <see cref="CreateTreeViewElement"/>.
    /// </summary>
    public class RadTreeView : RadControl
    {
        private readonly TreeViewCanvas _canvas;
        private RadTreeViewElement _treeViewElement;

        /// <summary>
        /// Creates an empty tree.
        /// </summary>
        public RadTreeView()
        {
            _canvas = new TreeViewCanvas(this) { BackColor = Color.White };
            HostControl(_canvas);
            _canvas.PreviewKeyDown += (sender, e) => OnPreviewKeyDown(e);
            _canvas.Scrolled += (sender, e) => _canvas.MirrorVerticalBar(_treeViewElement.VScrollBar, null);
            _treeViewElement.VScrollBar.ValueChanged += (sender, e) => _canvas.ScrollFromBar(_treeViewElement.VScrollBar);
        }

        /// <summary>Handles an event about a node.</summary>
        public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);

        /// <summary>Handles an event about a node that can be cancelled.</summary>
        public delegate void RadTreeViewCancelEventHandler(object sender, RadTreeViewCancelEventArgs e);

        /// <summary>Raised before the selected node changes; set Cancel to keep the old one.</summary>
        public event RadTreeViewCancelEventHandler SelectedNodeChanging;

        /// <summary>Raised after the selected node changed (Node is null when nothing is selected).</summary>
        public event RadTreeViewEventHandler SelectedNodeChanged;

        /// <summary>Raised when a node's check state changed, by the user or by code.</summary>
        public event TreeNodeCheckedEventHandler NodeCheckedChanged;

        /// <summary>Raised when a mouse button is released over a node.</summary>
        public event EventHandler<RadTreeViewMouseEventArgs> NodeMouseUp;

        /// <summary>Raised before the default context menu opens over a node.</summary>
        public event EventHandler<TreeViewContextMenuOpeningEventArgs> ContextMenuOpening;

        /// <summary>The element that holds the nodes and settings.</summary>
        [Browsable(false)]
        public RadTreeViewElement TreeViewElement => _treeViewElement;

        /// <summary>The top-level nodes.</summary>
        [Browsable(false)]
        public RadTreeNodeCollection Nodes => _treeViewElement.Nodes;

        /// <summary>The selected node.</summary>
        [Browsable(false)]
        public RadTreeNode SelectedNode
        {
            get => _treeViewElement.SelectedNode;
            set => _treeViewElement.SelectedNode = value;
        }

        /// <summary>The selected nodes.</summary>
        [Browsable(false)]
        public IReadOnlyList<RadTreeNode> SelectedNodes => _treeViewElement.SelectedNodes;

        /// <summary>The checked nodes, in tree order.</summary>
        [Browsable(false)]
        public IReadOnlyList<RadTreeNode> CheckedNodes => _treeViewElement.CheckedNodes;

        /// <summary>Whether nodes show check boxes (nodes with their own CheckType follow that instead).</summary>
        public bool CheckBoxes
        {
            get => _treeViewElement.CheckBoxes;
            set => _treeViewElement.CheckBoxes = value;
        }

        /// <summary>Whether checks carry to children and parents (checked, unchecked or mixed).</summary>
        public bool TriStateMode
        {
            get => _treeViewElement.TriStateMode;
            set => _treeViewElement.TriStateMode = value;
        }

        /// <summary>Whether checking a node checks its children.</summary>
        public bool AutoCheckChildNodes
        {
            get => _treeViewElement.AutoCheckChildNodes;
            set => _treeViewElement.AutoCheckChildNodes = value;
        }

        /// <summary>Whether lines join the nodes.</summary>
        public bool ShowLines
        {
            get => _treeViewElement.ShowLines;
            set => _treeViewElement.ShowLines = value;
        }

        /// <summary>Whether lines join the top-level nodes.</summary>
        public bool ShowRootLines
        {
            get => _treeViewElement.ShowRootLines;
            set => _treeViewElement.ShowRootLines = value;
        }

        /// <summary>The colour of the lines.</summary>
        public Color LineColor
        {
            get => _treeViewElement.LineColor;
            set => _treeViewElement.LineColor = value;
        }

        /// <summary>How the lines are dashed.</summary>
        public TreeLineStyle LineStyle
        {
            get => _treeViewElement.LineStyle;
            set => _treeViewElement.LineStyle = value;
        }

        /// <summary>The space between nodes.</summary>
        public int SpacingBetweenNodes
        {
            get => _treeViewElement.NodeSpacing;
            set => _treeViewElement.NodeSpacing = value;
        }

        /// <summary>The smallest height of a node.</summary>
        public int ItemHeight
        {
            get => _treeViewElement.ItemHeight;
            set => _treeViewElement.ItemHeight = value;
        }

        /// <summary>Whether the selection stops showing when the tree loses focus.</summary>
        public bool HideSelection
        {
            get => _treeViewElement.HideSelection;
            set => _treeViewElement.HideSelection = value;
        }

        /// <summary>Whether several nodes may be selected.</summary>
        public bool MultiSelect
        {
            get => _treeViewElement.MultiSelect;
            set => _treeViewElement.MultiSelect = value;
        }

        /// <summary>Whether node texts can be edited.</summary>
        public bool AllowEdit
        {
            get => _treeViewElement.AllowEdit;
            set => _treeViewElement.AllowEdit = value;
        }

        /// <summary>Whether nodes can be dragged within the tree.</summary>
        public bool AllowDragDrop
        {
            get => _treeViewElement.AllowDragDrop;
            set => _treeViewElement.AllowDragDrop = value;
        }

        /// <summary>Whether a right click on a node opens the default context menu.</summary>
        public bool AllowDefaultContextMenu
        {
            get => _treeViewElement.AllowDefaultContextMenu;
            set => _treeViewElement.AllowDefaultContextMenu = value;
        }

        /// <summary>The menu a right click opens instead of the default one.</summary>
        public RadContextMenu RadContextMenu { get; set; }

        /// <summary>The images nodes refer to by index or key.</summary>
        public ImageList ImageList
        {
            get => _treeViewElement.ImageList;
            set => _treeViewElement.ImageList = value;
        }

        /// <summary>The image list index of the image of nodes without one.</summary>
        public int ImageIndex
        {
            get => _treeViewElement.ImageIndex;
            set => _treeViewElement.ImageIndex = value;
        }

        /// <summary>The text shown nodes must contain; null or empty shows all.</summary>
        public object Filter
        {
            get => _treeViewElement.Filter;
            set => _treeViewElement.Filter = value;
        }

        /// <summary>How sibling nodes are ordered on screen.</summary>
        public SortOrder SortOrder
        {
            get => _treeViewElement.SortOrder;
            set => _treeViewElement.SortOrder = value;
        }

        /// <summary>The data member for node texts (kept).</summary>
        public string DisplayMember
        {
            get => _treeViewElement.DisplayMember;
            set => _treeViewElement.DisplayMember = value;
        }

        /// <summary>The data member for node values (kept).</summary>
        public string ValueMember
        {
            get => _treeViewElement.ValueMember;
            set => _treeViewElement.ValueMember = value;
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(150, 250);

        /// <summary>The owner-drawn surface.</summary>
        internal TreeViewCanvas Canvas => _canvas;

        /// <summary>
        /// Starts editing the selected node's text (when AllowEdit is on).
        /// </summary>
        public void BeginEdit()
        {
            _canvas?.BeginEdit();
        }

        /// <summary>
        /// Ends editing a node's text, keeping the edit.
        /// </summary>
        public void EndEdit()
        {
            _canvas?.EndEdit(true);
        }

        /// <summary>
        /// Stops repainting until <see cref="EndUpdate"/>.
        /// </summary>
        public void BeginUpdate()
        {
            _treeViewElement.BeginUpdate();
        }

        /// <summary>
        /// Ends a batch of changes and shows the tree.
        /// </summary>
        public void EndUpdate()
        {
            _treeViewElement.EndUpdate();
        }

        /// <summary>
        /// Expands every node.
        /// </summary>
        public void ExpandAll()
        {
            _treeViewElement.ExpandAll();
        }

        /// <summary>
        /// Collapses every node.
        /// </summary>
        public void CollapseAll()
        {
            _treeViewElement.CollapseAll();
        }

        /// <summary>
        /// The first node that matches the condition, or null.
        /// </summary>
        public RadTreeNode Find(Predicate<RadTreeNode> match)
        {
            return _treeViewElement.Find(match);
        }

        /// <summary>
        /// The first node with the given text, or null.
        /// </summary>
        public RadTreeNode Find(string text)
        {
            return _treeViewElement.Find(text);
        }

        /// <summary>
        /// The nodes that match the condition, in tree order.
        /// </summary>
        public RadTreeNode[] FindNodes(Predicate<RadTreeNode> match)
        {
            return _treeViewElement.FindNodes(match);
        }

        /// <summary>
        /// The nodes with the given name, in tree order.
        /// </summary>
        public RadTreeNode[] FindNodes(string name)
        {
            return _treeViewElement.FindNodes(name);
        }

        /// <summary>
        /// The first node with the given name, or null.
        /// </summary>
        public RadTreeNode GetNodeByName(string name)
        {
            return _treeViewElement.GetNodeByName(name);
        }

        /// <summary>
        /// Creates the element that holds the nodes; subclasses give their own (for example with another
        /// drag-and-drop service).
        /// </summary>
        protected virtual RadTreeViewElement CreateTreeViewElement()
        {
            return new RadTreeViewElement();
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _treeViewElement = CreateTreeViewElement();
            _treeViewElement.TreeViewControl = this;
            parent.Children.Add(_treeViewElement);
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
            if (_canvas == null)
            {
                return;
            }

            if (e.Property == RadElement.VisibilityProperty && (element == _treeViewElement.HScrollBar || element == _treeViewElement.VScrollBar))
            {
                _canvas.HorizontalScrollEnabled = _treeViewElement.HScrollBar.Visibility == ElementVisibility.Visible;
                _canvas.VerticalScrollEnabled = _treeViewElement.VScrollBar.Visibility == ElementVisibility.Visible;
                _canvas.RefreshView(true);
                return;
            }

            if (element == _treeViewElement && e.Property == VisualElement.BackColorProperty)
            {
                _canvas.BackColor = _treeViewElement.BackColor;
            }

            _canvas.RefreshView(e.Property == VisualElement.FontProperty);
        }

        /// <inheritdoc />
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _canvas?.RefreshView(true);
        }

        /// <inheritdoc />
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (_canvas != null && e.Control != _canvas)
            {
                // Controls put inside the tree show over its nodes.
                _canvas.SendToBack();
            }
        }

        /// <summary>Lays out and repaints the nodes.</summary>
        internal void RefreshView(bool layout)
        {
            _canvas?.RefreshView(layout);
        }

        /// <summary>Marks the node layout stale without repainting (during an update batch).</summary>
        internal void MarkLayoutDirty()
        {
            _canvas?.MarkLayoutDirty();
        }

        /// <summary>Scrolls a node into view.</summary>
        internal void EnsureNodeVisible(RadTreeNode node)
        {
            if (!_treeViewElement.IsUpdating)
            {
                _canvas?.EnsureNodeVisible(node);
            }
        }

        internal void RaiseSelectedNodeChanging(RadTreeViewCancelEventArgs e)
        {
            SelectedNodeChanging?.Invoke(this, e);
        }

        internal void RaiseSelectedNodeChanged(RadTreeViewEventArgs e)
        {
            SelectedNodeChanged?.Invoke(this, e);
        }

        internal void RaiseNodeCheckedChanged(TreeNodeCheckedEventArgs e)
        {
            NodeCheckedChanged?.Invoke(this, e);
        }

        internal void RaiseNodeMouseUp(RadTreeViewMouseEventArgs e)
        {
            NodeMouseUp?.Invoke(this, e);
        }

        internal void RaiseContextMenuOpening(TreeViewContextMenuOpeningEventArgs e)
        {
            ContextMenuOpening?.Invoke(this, e);
        }
    }
}
