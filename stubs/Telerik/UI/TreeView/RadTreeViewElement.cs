// Stand-in for Telerik UI for WinForms: the main element of a tree view, which holds its nodes, selection and settings.
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element at the top of a <see cref="RadTreeView"/> (its GetChildAt(0)). It holds the nodes, the
    /// selection, the check and display settings, sorting, filtering and the drag-and-drop service; the control
    /// paints what it says. Children: 0 the element that holds the node elements, 1 the horizontal and 2 the
    /// vertical scroll bar element (collapsing one turns that scrolling off).
    /// </summary>
    public class RadTreeViewElement : LightVisualElement
    {
        private readonly List<RadTreeNode> _selectedNodes = new List<RadTreeNode>();
        private RadTreeNode _root;
        private ItemsContainerElement _nodesContainer;
        private RadScrollBarElement _hScrollBar;
        private RadScrollBarElement _vScrollBar;
        private RadTreeNode _selectedNode;
        private TreeViewDragDropService _dragDropService;
        private TreeNodeComparer _comparer;
        private Dictionary<RadTreeNode, bool> _filterCache;
        private object _filter;
        private SortOrder _sortOrder = SortOrder.None;
        private bool _checkBoxes;
        private bool _showLines;
        private bool _showRootLines = true;
        private Color _lineColor = Color.Gray;
        private TreeLineStyle _lineStyle = TreeLineStyle.Solid;
        private int _nodeSpacing;
        private int _itemHeight = 20;
        private bool _hideSelection = true;
        private ImageList _imageList;
        private int _imageIndex = -1;
        private int _updateCount;

        /// <summary>The top-level nodes.</summary>
        public RadTreeNodeCollection Nodes => _root.Nodes;

        /// <summary>The element that holds the node elements.</summary>
        public RadElement ViewElement => _nodesContainer;

        /// <summary>The horizontal scroll bar element.</summary>
        public RadScrollBarElement HScrollBar => _hScrollBar;

        /// <summary>The vertical scroll bar element; setting its Value scrolls the tree.</summary>
        public RadScrollBarElement VScrollBar => _vScrollBar;

        /// <summary>The selected node (the current one when several are selected).</summary>
        public RadTreeNode SelectedNode
        {
            get => _selectedNode;
            set => SelectNode(value, false);
        }

        /// <summary>The selected nodes.</summary>
        public IReadOnlyList<RadTreeNode> SelectedNodes => _selectedNodes;

        /// <summary>The nodes whose check box is checked, in tree order.</summary>
        public IReadOnlyList<RadTreeNode> CheckedNodes => GetNodes().Where(node => node.CheckState == ToggleState.On).ToList();

        /// <summary>Whether nodes show check boxes (nodes with their own CheckType follow that instead).</summary>
        public bool CheckBoxes
        {
            get => _checkBoxes;
            set
            {
                _checkBoxes = value;
                Refresh(true);
            }
        }

        /// <summary>Whether checking a node checks its children and sets its parents to checked, unchecked or mixed.</summary>
        public bool TriStateMode { get; set; }

        /// <summary>Whether checking a node checks all its children.</summary>
        public bool AutoCheckChildNodes { get; set; }

        /// <summary>Whether lines join the nodes.</summary>
        public bool ShowLines
        {
            get => _showLines;
            set
            {
                _showLines = value;
                Refresh(false);
            }
        }

        /// <summary>Whether lines join the top-level nodes too.</summary>
        public bool ShowRootLines
        {
            get => _showRootLines;
            set
            {
                _showRootLines = value;
                Refresh(false);
            }
        }

        /// <summary>The colour of the lines.</summary>
        public Color LineColor
        {
            get => _lineColor;
            set
            {
                _lineColor = value;
                Refresh(false);
            }
        }

        /// <summary>How the lines are dashed.</summary>
        public TreeLineStyle LineStyle
        {
            get => _lineStyle;
            set
            {
                _lineStyle = value;
                Refresh(false);
            }
        }

        /// <summary>The space between nodes (may be negative, so borders overlap).</summary>
        public int NodeSpacing
        {
            get => _nodeSpacing;
            set
            {
                _nodeSpacing = value;
                Refresh(true);
            }
        }

        /// <summary>The smallest height of a node.</summary>
        public int ItemHeight
        {
            get => _itemHeight;
            set
            {
                _itemHeight = value;
                Refresh(true);
            }
        }

        /// <summary>Whether the selection stops showing when the tree loses focus.</summary>
        public bool HideSelection
        {
            get => _hideSelection;
            set
            {
                _hideSelection = value;
                Refresh(false);
            }
        }

        /// <summary>Whether several nodes may be selected (Ctrl and Shift clicks).</summary>
        public bool MultiSelect { get; set; }

        /// <summary>Whether node texts can be edited (F2, or BeginEdit).</summary>
        public bool AllowEdit { get; set; }

        /// <summary>Whether nodes can be dragged to other places in the tree.</summary>
        public bool AllowDragDrop { get; set; }

        /// <summary>Whether a right click on a node opens the default context menu (see ContextMenuOpening).</summary>
        public bool AllowDefaultContextMenu { get; set; }

        /// <summary>The images nodes refer to by ImageIndex or ImageKey.</summary>
        public ImageList ImageList
        {
            get => _imageList;
            set
            {
                _imageList = value;
                Refresh(true);
            }
        }

        /// <summary>The image list index of the image of nodes that have none of their own; -1 for none.</summary>
        public new int ImageIndex
        {
            get => _imageIndex;
            set
            {
                _imageIndex = value;
                Refresh(true);
            }
        }

        /// <summary>The text shown nodes must contain (case-insensitive); their ancestors show with them.</summary>
        public object Filter
        {
            get => _filter;
            set
            {
                _filter = value;
                Refresh(true);
            }
        }

        /// <summary>How sibling nodes are ordered on screen (by <see cref="Comparer"/>).</summary>
        public SortOrder SortOrder
        {
            get => _sortOrder;
            set
            {
                _sortOrder = value;
                Refresh(true);
            }
        }

        /// <summary>Orders sibling nodes when <see cref="SortOrder"/> is set.</summary>
        public TreeNodeComparer Comparer
        {
            get => _comparer ??= new TreeNodeComparer(this);
            set
            {
                _comparer = value;
                Refresh(true);
            }
        }

        /// <summary>The separator FullPath puts between node texts.</summary>
        public string PathSeparator { get; set; } = "\\";

        /// <summary>The data member that gives node texts (kept; the tree is filled in code).</summary>
        public string DisplayMember { get; set; }

        /// <summary>The data member that gives node values (kept; the tree is filled in code).</summary>
        public string ValueMember { get; set; }

        /// <summary>The service that runs node drags.</summary>
        public TreeViewDragDropService DragDropService => _dragDropService ??= CreateDragDropService();

        /// <summary>Whether BeginUpdate was called without its EndUpdate.</summary>
        public bool IsUpdating => _updateCount > 0;

        /// <summary>The control the element belongs to.</summary>
        internal RadTreeView TreeViewControl { get; set; }

        /// <summary>Whether a filter is set.</summary>
        internal bool IsFiltering => !string.IsNullOrEmpty(Convert.ToString(_filter));

        /// <summary>The hidden node that holds the top-level nodes.</summary>
        internal RadTreeNode Root => _root;

        /// <summary>
        /// Stops repainting until <see cref="EndUpdate"/>.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCount++;
        }

        /// <summary>
        /// Ends a batch of changes and shows the tree as it now is.
        /// </summary>
        public void EndUpdate()
        {
            if (_updateCount > 0)
            {
                _updateCount--;
            }

            if (_updateCount == 0)
            {
                Refresh(true);
            }
        }

        /// <summary>
        /// Expands every node.
        /// </summary>
        public void ExpandAll()
        {
            BeginUpdate();
            try
            {
                foreach (var node in GetNodes())
                {
                    node.Expanded = true;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Collapses every node.
        /// </summary>
        public void CollapseAll()
        {
            BeginUpdate();
            try
            {
                foreach (var node in GetNodes())
                {
                    node.Expanded = false;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// All nodes of the tree, each parent before its children.
        /// </summary>
        public IEnumerable<RadTreeNode> GetNodes()
        {
            var stack = new Stack<RadTreeNode>(_root.Nodes.Reverse());
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                yield return node;
                for (var i = node.Nodes.Count - 1; i >= 0; i--)
                {
                    stack.Push(node.Nodes[i]);
                }
            }
        }

        /// <summary>
        /// The nodes that match the condition, in tree order.
        /// </summary>
        public RadTreeNode[] FindNodes(Predicate<RadTreeNode> match)
        {
            return GetNodes().Where(node => match(node)).ToArray();
        }

        /// <summary>
        /// The nodes with the given name, in tree order.
        /// </summary>
        public RadTreeNode[] FindNodes(string name)
        {
            return FindNodes(node => node.Name == name);
        }

        /// <summary>
        /// The first node that matches the condition, or null.
        /// </summary>
        public RadTreeNode Find(Predicate<RadTreeNode> match)
        {
            return GetNodes().FirstOrDefault(node => match(node));
        }

        /// <summary>
        /// The first node with the given text, or null.
        /// </summary>
        public RadTreeNode Find(string text)
        {
            return Find(node => node.Text == text);
        }

        /// <summary>
        /// The first node with the given name, or null.
        /// </summary>
        public RadTreeNode GetNodeByName(string name)
        {
            return Find(node => node.Name == name);
        }

        /// <summary>
        /// Creates the service that runs node drags; subclasses give their own rules.
        /// </summary>
        protected virtual TreeViewDragDropService CreateDragDropService()
        {
            return new TreeViewDragDropService(this);
        }

        /// <inheritdoc />
        protected override void InitializeFields()
        {
            base.InitializeFields();
            _root = new RadTreeNode();
            _root.SetRootOf(this);
            _root.Expanded = true;
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _nodesContainer = new ItemsContainerElement();
            _hScrollBar = new RadScrollBarElement { ScrollType = ScrollType.Horizontal };
            _vScrollBar = new RadScrollBarElement { ScrollType = ScrollType.Vertical };
            Children.Add(_nodesContainer);
            Children.Add(_hScrollBar);
            Children.Add(_vScrollBar);
            DrawFill = true;
            DrawBorder = true;
            BackColor = Color.White;
        }

        /// <summary>
        /// Places the node holder at the top left of the client area (its nodes are placed by the control as
        /// they scroll into view); the scroll bar elements mirror the control's scroll bars and take no space.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            var client = GetClientRectangle(finalSize);
            _nodesContainer.Arrange(new RectangleF(client.Location, SizeF.Empty));
            _hScrollBar.Arrange(RectangleF.Empty);
            _vScrollBar.Arrange(RectangleF.Empty);
            return finalSize;
        }

        /// <inheritdoc />
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return SizeF.Empty;
        }

        /// <summary>
        /// The children of a node as the tree shows them: visible, passing the filter and sorted.
        /// </summary>
        internal List<RadTreeNode> GetShownChildren(RadTreeNode node)
        {
            IEnumerable<RadTreeNode> children = node.Nodes.Where(child => child.Visible && PassesFilter(child));
            if (_sortOrder == SortOrder.Ascending)
            {
                children = children.OrderBy(child => child, Comparer);
            }
            else if (_sortOrder == SortOrder.Descending)
            {
                children = children.OrderByDescending(child => child, Comparer);
            }

            return children.ToList();
        }

        /// <summary>
        /// Whether a node's children show: it is expanded, or a filter is set and one of its descendants matches.
        /// </summary>
        internal bool IsShownExpanded(RadTreeNode node)
        {
            if (node.Expanded)
            {
                return true;
            }

            return IsFiltering && node.Nodes.Any(child => child.Visible && PassesFilter(child));
        }

        /// <summary>
        /// The image a node shows: its own, else the image list's by key or index, else the tree's default.
        /// </summary>
        internal Image GetNodeImage(RadTreeNode node)
        {
            if (node.Image != null)
            {
                return node.Image;
            }

            if (_imageList == null)
            {
                return null;
            }

            var images = _imageList.Images;
            if (!string.IsNullOrEmpty(node.ImageKey) && images.ContainsKey(node.ImageKey))
            {
                return images[node.ImageKey];
            }

            if (node.ImageIndex >= 0 && node.ImageIndex < images.Count)
            {
                return images[node.ImageIndex];
            }

            return _imageIndex >= 0 && _imageIndex < images.Count ? images[_imageIndex] : null;
        }

        /// <summary>
        /// The element that stands for a node, created (and put under the node holder) when first needed.
        /// </summary>
        internal TreeNodeElement GetNodeElement(RadTreeNode node)
        {
            if (node.Element == null)
            {
                node.Element = new TreeNodeElement(node);
                _nodesContainer.Children.Add(node.Element);
            }

            return node.Element;
        }

        /// <summary>
        /// Selects a node, asking SelectedNodeChanging first; returns whether the selection is now that node.
        /// With <paramref name="extend"/> (a Ctrl click in multi-select mode) the node is added to or taken
        /// from the selected nodes instead.
        /// </summary>
        internal bool SelectNode(RadTreeNode node, bool extend)
        {
            if (node != null && node.TreeViewElement != this)
            {
                return false;
            }

            if (extend && MultiSelect && node != null && _selectedNodes.Contains(node) && node != _selectedNode)
            {
                _selectedNodes.Remove(node);
                Refresh(false);
                return true;
            }

            if (node == _selectedNode)
            {
                if (!extend)
                {
                    _selectedNodes.Clear();
                    if (node != null)
                    {
                        _selectedNodes.Add(node);
                    }
                }

                Refresh(false);
                return true;
            }

            var changing = new RadTreeViewCancelEventArgs(node);
            TreeViewControl?.RaiseSelectedNodeChanging(changing);
            if (changing.Cancel)
            {
                return false;
            }

            _selectedNode = node;
            if (!extend || !MultiSelect)
            {
                _selectedNodes.Clear();
            }

            if (node != null && !_selectedNodes.Contains(node))
            {
                _selectedNodes.Add(node);
            }

            Refresh(false);
            TreeViewControl?.EnsureNodeVisible(node);
            TreeViewControl?.RaiseSelectedNodeChanged(new RadTreeViewEventArgs(node));
            return true;
        }

        /// <summary>
        /// Reports a changed node value: the tree is laid out again or repainted.
        /// </summary>
        internal void OnNodeChanged(RadTreeNode node, bool layout)
        {
            if (layout)
            {
                _filterCache = null;
            }

            Refresh(layout);
        }

        /// <summary>
        /// Reports a node added to the tree.
        /// </summary>
        internal void OnNodesChanged(RadTreeNode node, bool layout)
        {
            _filterCache = null;
            Refresh(layout);
        }

        /// <summary>
        /// Reports a node taken out of the tree: its elements go, and a selection inside it is cleared
        /// (SelectedNodeChanged is raised; nothing asks first).
        /// </summary>
        internal void OnNodeRemoved(RadTreeNode node)
        {
            _filterCache = null;
            DropElements(node);
            var selectionLost = _selectedNode != null && IsSelfOrDescendant(_selectedNode, node);
            _selectedNodes.RemoveAll(selected => IsSelfOrDescendant(selected, node));
            if (selectionLost)
            {
                _selectedNode = null;
                TreeViewControl?.RaiseSelectedNodeChanged(new RadTreeViewEventArgs(null));
            }

            Refresh(true);
        }

        /// <summary>
        /// Reports a node whose check state changed: NodeCheckedChanged is raised and, in tri-state mode or
        /// with AutoCheckChildNodes, the change is carried to the children (and in tri-state mode to the
        /// parents), each of which raises the event too.
        /// </summary>
        internal void OnNodeCheckStateChanged(RadTreeNode node, bool propagate)
        {
            TreeViewControl?.RaiseNodeCheckedChanged(new TreeNodeCheckedEventArgs(node));
            if (propagate && (TriStateMode || AutoCheckChildNodes))
            {
                if (node.CheckState != ToggleState.Indeterminate)
                {
                    SetDescendantsCheckState(node, node.CheckState);
                }

                if (TriStateMode)
                {
                    for (var parent = node.Parent; parent != null; parent = parent.Parent)
                    {
                        var states = parent.Nodes.Select(child => child.CheckState).Distinct().ToList();
                        var state = states.Count == 1 ? states[0] : ToggleState.Indeterminate;
                        parent.SetCheckState(state, false);
                    }
                }
            }

            Refresh(false);
        }

        /// <summary>
        /// Lays out and repaints the tree (unless an update batch runs).
        /// </summary>
        internal void Refresh(bool layout)
        {
            if (layout)
            {
                _filterCache = null;
            }

            if (_updateCount > 0)
            {
                TreeViewControl?.MarkLayoutDirty();
                return;
            }

            TreeViewControl?.RefreshView(layout);
        }

        private static bool IsSelfOrDescendant(RadTreeNode node, RadTreeNode ancestor)
        {
            for (var n = node; n != null; n = n.Owner)
            {
                if (n == ancestor)
                {
                    return true;
                }
            }

            return false;
        }

        private void SetDescendantsCheckState(RadTreeNode node, ToggleState state)
        {
            foreach (var child in node.Nodes)
            {
                child.SetCheckState(state, false);
                SetDescendantsCheckState(child, state);
            }
        }

        private void DropElements(RadTreeNode node)
        {
            if (node.Element != null)
            {
                _nodesContainer.Children.Remove(node.Element);
                node.Element = null;
            }

            foreach (var child in node.Nodes)
            {
                DropElements(child);
            }
        }

        private bool PassesFilter(RadTreeNode node)
        {
            if (!IsFiltering)
            {
                return true;
            }

            _filterCache ??= new Dictionary<RadTreeNode, bool>();
            if (_filterCache.TryGetValue(node, out var passes))
            {
                return passes;
            }

            var filter = Convert.ToString(_filter);
            passes = node.Text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0
                     || node.Nodes.Any(child => child.Visible && PassesFilter(child));
            _filterCache[node] = passes;
            return passes;
        }
    }
}
