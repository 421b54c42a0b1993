// Stand-in for Telerik UI for WinForms: the child nodes of a tree node or the top-level nodes of a tree.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The nodes under a node. Adding a node that sits elsewhere moves it here; a change shows in the tree at once.
    /// </summary>
    public class RadTreeNodeCollection : Collection<RadTreeNode>
    {
        private readonly RadTreeNode _owner;

        /// <summary>
        /// Creates the collection of the given node's children.
        /// </summary>
        internal RadTreeNodeCollection(RadTreeNode owner)
        {
            _owner = owner;
        }

        /// <summary>The node whose children these are (a tree's hidden root for top-level nodes).</summary>
        internal RadTreeNode Owner => _owner;

        /// <summary>
        /// Adds a node with the given text.
        /// </summary>
        public RadTreeNode Add(string text)
        {
            var node = new RadTreeNode(text);
            Add(node);
            return node;
        }

        /// <summary>
        /// Adds a node with the given text and image key.
        /// </summary>
        public RadTreeNode Add(string text, string imageKey)
        {
            var node = new RadTreeNode(text) { ImageKey = imageKey };
            Add(node);
            return node;
        }

        /// <summary>
        /// Adds a node with the given name (key), text and image key.
        /// </summary>
        public RadTreeNode Add(string key, string text, string imageKey)
        {
            var node = new RadTreeNode(text) { Name = key, ImageKey = imageKey };
            Add(node);
            return node;
        }

        /// <summary>
        /// Adds several nodes in order; nodes taken from another collection (even the one being enumerated)
        /// are moved.
        /// </summary>
        public void AddRange(IEnumerable<RadTreeNode> nodes)
        {
            var list = nodes.ToList();
            var tree = _owner.TreeViewElement;
            tree?.BeginUpdate();
            try
            {
                foreach (var node in list)
                {
                    Add(node);
                }
            }
            finally
            {
                tree?.EndUpdate();
            }
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, RadTreeNode item)
        {
            if (item.Owner != null)
            {
                var old = item.Owner.Nodes;
                var oldIndex = old.IndexOf(item);
                if (old == this && oldIndex < index)
                {
                    index--;
                }

                old.Remove(item);
            }

            base.InsertItem(Math.Min(index, Count), item);
            item.SetOwner(_owner);
            _owner.TreeViewElement?.OnNodesChanged(item, true);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, RadTreeNode item)
        {
            RemoveAt(index);
            Insert(index, item);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            var item = this[index];
            var tree = _owner.TreeViewElement;
            base.RemoveItem(index);
            item.SetOwner(null);
            tree?.OnNodeRemoved(item);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            var tree = _owner.TreeViewElement;
            var old = this.ToList();
            base.ClearItems();
            foreach (var item in old)
            {
                item.SetOwner(null);
            }

            if (tree != null)
            {
                foreach (var item in old)
                {
                    tree.OnNodeRemoved(item);
                }
            }
        }
    }
}
