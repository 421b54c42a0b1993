// Stand-in for Telerik UI for WinForms: a node of a tree view.
using System.Drawing;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A node of a <see cref="RadTreeView"/>: text, child nodes, check state, expansion and look. A node
    /// may be built and filled before it joins a tree; changes to a node in a tree show at once.
    /// </summary>
    public class RadTreeNode
    {
        private readonly RadTreeNodeCollection _nodes;
        private RadTreeNode _owner;
        private RadTreeViewElement _rootOf;
        private string _text = string.Empty;
        private string _name;
        private ToggleState _checkState;
        private CheckType? _checkType;
        private bool _enabled = true;
        private bool _expanded;
        private bool _visible = true;
        private Font _font;
        private Color _foreColor = Color.Empty;
        private Color _backColor = Color.Empty;
        private Image _image;
        private int _imageIndex = -1;
        private string _imageKey = string.Empty;

        /// <summary>
        /// Creates a node without text.
        /// </summary>
        public RadTreeNode()
        {
            _nodes = new RadTreeNodeCollection(this);
        }

        /// <summary>
        /// Creates a node with the given text.
        /// </summary>
        public RadTreeNode(string text)
            : this()
        {
            _text = text ?? string.Empty;
        }

        /// <summary>The text shown.</summary>
        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? string.Empty;
                OnChanged(true);
            }
        }

        /// <summary>The node's name; the text when no name was given.</summary>
        public string Name
        {
            get => _name ?? _text;
            set => _name = value;
        }

        /// <summary>Data the caller attaches.</summary>
        public object Tag { get; set; }

        /// <summary>The value the node stands for.</summary>
        public object Value { get; set; }

        /// <summary>The child nodes.</summary>
        public RadTreeNodeCollection Nodes => _nodes;

        /// <summary>The parent node; null for a top-level node or a node outside a tree.</summary>
        public RadTreeNode Parent => _owner != null && _owner._rootOf == null ? _owner : null;

        /// <summary>The depth of the node: 0 for a top-level node.</summary>
        public int Level
        {
            get
            {
                var level = 0;
                for (var p = Parent; p != null; p = p.Parent)
                {
                    level++;
                }

                return level;
            }
        }

        /// <summary>The tree element the node belongs to, or null.</summary>
        public RadTreeViewElement TreeViewElement
        {
            get
            {
                var node = this;
                while (node._owner != null)
                {
                    node = node._owner;
                }

                return node._rootOf;
            }
        }

        /// <summary>The tree view the node belongs to, or null.</summary>
        public RadTreeView TreeView => TreeViewElement?.TreeViewControl;

        /// <summary>The node's position among its parent's nodes, or -1.</summary>
        public int Index => _owner != null ? _owner._nodes.IndexOf(this) : -1;

        /// <summary>The texts of the node and its ancestors, from the top, joined with the tree's separator.</summary>
        public string FullPath
        {
            get
            {
                var separator = TreeViewElement?.PathSeparator ?? "\\";
                var path = _text;
                for (var p = Parent; p != null; p = p.Parent)
                {
                    path = p._text + separator + path;
                }

                return path;
            }
        }

        /// <summary>The next sibling as the tree shows it (sorted and filtered), or null.</summary>
        public RadTreeNode NextNode => Sibling(1);

        /// <summary>The previous sibling as the tree shows it (sorted and filtered), or null.</summary>
        public RadTreeNode PrevNode => Sibling(-1);

        /// <summary>Whether the check box is checked (fully or, in tri-state mode, partly).</summary>
        public bool Checked
        {
            get => _checkState != ToggleState.Off;
            set => CheckState = value ? ToggleState.On : ToggleState.Off;
        }

        /// <summary>The state of the check box.</summary>
        public ToggleState CheckState
        {
            get => _checkState;
            set => SetCheckState(value, true);
        }

        /// <summary>
        /// Which check mark the node shows; unless set, a check box when the tree shows check boxes, else none.
        /// </summary>
        public CheckType CheckType
        {
            get => _checkType ?? (TreeViewElement?.CheckBoxes == true ? CheckType.CheckBox : CheckType.None);
            set
            {
                _checkType = value;
                OnChanged(true);
            }
        }

        /// <summary>Whether the node can be selected and checked by the user.</summary>
        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                OnChanged(false);
            }
        }

        /// <summary>Whether the child nodes show.</summary>
        public bool Expanded
        {
            get => _expanded;
            set
            {
                if (_expanded == value)
                {
                    return;
                }

                _expanded = value;
                OnChanged(true);
            }
        }

        /// <summary>Whether the node shows at all.</summary>
        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                OnChanged(true);
            }
        }

        /// <summary>Whether other nodes may be dropped on this one.</summary>
        public bool AllowDrop { get; set; } = true;

        /// <summary>Whether the node is the tree's selected node (or one of its selected nodes).</summary>
        public bool Selected
        {
            get
            {
                var tree = TreeViewElement;
                return tree != null && (tree.SelectedNode == this || tree.SelectedNodes.Contains(this));
            }

            set
            {
                var tree = TreeViewElement;
                if (tree == null)
                {
                    return;
                }

                if (value)
                {
                    tree.SelectedNode = this;
                }
                else if (tree.SelectedNode == this)
                {
                    tree.SelectedNode = null;
                }
            }
        }

        /// <summary>The font of the text; null takes the tree's font.</summary>
        public Font Font
        {
            get => _font;
            set
            {
                _font = value;
                OnChanged(true);
            }
        }

        /// <summary>The colour of the text; empty takes the tree's colour.</summary>
        public Color ForeColor
        {
            get => _foreColor;
            set
            {
                _foreColor = value;
                OnChanged(false);
            }
        }

        /// <summary>The background colour of the node; empty draws none.</summary>
        public Color BackColor
        {
            get => _backColor;
            set
            {
                _backColor = value;
                OnChanged(false);
            }
        }

        /// <summary>The image shown before the text.</summary>
        public Image Image
        {
            get => _image;
            set
            {
                _image = value;
                OnChanged(true);
            }
        }

        /// <summary>The index of the image in the tree's image list; -1 for none.</summary>
        public int ImageIndex
        {
            get => _imageIndex;
            set
            {
                _imageIndex = value;
                OnChanged(true);
            }
        }

        /// <summary>The key of the image in the tree's image list.</summary>
        public string ImageKey
        {
            get => _imageKey;
            set
            {
                _imageKey = value ?? string.Empty;
                OnChanged(true);
            }
        }

        /// <summary>The element that stands for the node in the tree (created when first needed).</summary>
        internal TreeNodeElement Element { get; set; }

        /// <summary>The node that holds this one in its Nodes (the tree's hidden root for top-level nodes).</summary>
        internal RadTreeNode Owner => _owner;

        /// <summary>
        /// Shows the child nodes.
        /// </summary>
        public void Expand()
        {
            Expanded = true;
        }

        /// <summary>
        /// Hides the child nodes.
        /// </summary>
        public void Collapse()
        {
            Collapse(true);
        }

        /// <summary>
        /// Hides the child nodes; unless <paramref name="ignoreChildren"/>, all descendants collapse too.
        /// </summary>
        public void Collapse(bool ignoreChildren)
        {
            var tree = TreeViewElement;
            tree?.BeginUpdate();
            try
            {
                Expanded = false;
                if (!ignoreChildren)
                {
                    foreach (var child in _nodes)
                    {
                        child.Collapse(false);
                    }
                }
            }
            finally
            {
                tree?.EndUpdate();
            }
        }

        /// <summary>
        /// Expands the node and all its descendants.
        /// </summary>
        public void ExpandAll()
        {
            var tree = TreeViewElement;
            tree?.BeginUpdate();
            try
            {
                Expanded = true;
                foreach (var child in _nodes)
                {
                    child.ExpandAll();
                }
            }
            finally
            {
                tree?.EndUpdate();
            }
        }

        /// <summary>
        /// Takes the node out of its parent (or out of the tree).
        /// </summary>
        public void Remove()
        {
            _owner?._nodes.Remove(this);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return _text;
        }

        /// <summary>Makes this node the hidden root that holds a tree's top-level nodes.</summary>
        internal void SetRootOf(RadTreeViewElement tree)
        {
            _rootOf = tree;
        }

        /// <summary>Links the node to the node whose Nodes hold it.</summary>
        internal void SetOwner(RadTreeNode owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Sets the check state; in a tree this raises NodeCheckedChanged and, when asked, lets the tree
        /// carry the change to children and parents.
        /// </summary>
        internal void SetCheckState(ToggleState value, bool propagate)
        {
            if (_checkState == value)
            {
                return;
            }

            _checkState = value;
            var tree = TreeViewElement;
            if (tree != null)
            {
                tree.OnNodeCheckStateChanged(this, propagate);
            }
        }

        private RadTreeNode Sibling(int step)
        {
            if (_owner == null)
            {
                return null;
            }

            var tree = TreeViewElement;
            var siblings = tree != null ? tree.GetShownChildren(_owner) : _owner._nodes.ToList();
            var index = siblings.IndexOf(this);
            if (index < 0)
            {
                return null;
            }

            index += step;
            return index >= 0 && index < siblings.Count ? siblings[index] : null;
        }

        private void OnChanged(bool layout)
        {
            TreeViewElement?.OnNodeChanged(this, layout);
        }
    }
}
