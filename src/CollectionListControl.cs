/*
 * Shows collection types in a drop-down and the collection hierarchy in a tree, and lets the host
 * read or set the chosen type and collection by Id. Nothing is loaded until the Load event. At
 * that point SetData binds the drop-down, then FillTreeView rebuilds the tree from the
 * environment's collections, with each node carrying its Collection in Tag. InitialCollectionId
 * and InitialCollectionTypeId therefore affect the first selection only if they are set before the
 * control loads. Tree selection changes are passed on to the host through SelectedNodeChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public partial class CollectionListControl : UserControl
    {
      #region properties

        [Browsable(true)]
        public string CollectionLabel {
            get { return labelCollection.Text; }
            set { labelCollection.Text = value; }
        }

        [Browsable(true)]
        public string CollectionTypeLabel {
            get { return labelCollectionType.Text; }
            set { labelCollectionType.Text = value; }
        }
        [Browsable(true)]
        public string RootNodeName { get; set; }

        [Browsable(false)]
        public Guid InitialCollectionId { get; set; }
        [Browsable(false)]
        public Guid InitialCollectionTypeId { get; set; }
        public Collection SelectedCollection {
            // The root node has a null Tag, so selecting it gives null here and Guid.Empty from
            // SelectedCollectionId.
            get { return treeViewCollections.SelectedNode == null ? null : (Collection)treeViewCollections.SelectedNode.Tag; }
        }
        
        public Guid SelectedCollectionId
        {
            get
            {
                return SelectedCollection == null ? Guid.Empty : SelectedCollection.Id;
            }
            set
            {
                // Matches by Id, then finds the node whose Tag is that collection, so collections
                // sharing a name are told apart.
                Collection collection = UIDataController.Controller.Environment.Collections.FirstOrDefault(lay => lay.Id == value);
                // An Id with no matching collection, including Guid.Empty, selects the root node
                // by its name instead.
                if (collection != null)
                {
                    RadTreeNode node = treeViewCollections.FindNodes(n => n.Tag == collection).FirstOrDefault();
                    if (node != null)
                        treeViewCollections.SelectedNode = node;
                }
                else
                    treeViewCollections.SelectedNode = treeViewCollections.FindNodes(RootNodeName).FirstOrDefault();
            }
        }

        public Guid SelectedCollectionTypeId {
            // SelectedValue is read as a Guid because SetData binds ValueMember to Id; with
            // nothing selected the result is Guid.Empty.
            get { return comboBoxEventMap.SelectedValue == null ? Guid.Empty : (Guid)comboBoxEventMap.SelectedValue; }
            set { comboBoxEventMap.SelectedValue = value; }
        }

      #endregion

      #region events

        [Browsable(true)]
        [Category("Action")]
        public event EventHandler SelectedNodeChanged;

      #endregion
        
        public CollectionListControl() {
            InitializeComponent();
            radPanel1.PanelElement.PanelBorder.Visibility = ElementVisibility.Collapsed;
            
            RootNodeName = "/Root";

            // The environment must already be reachable when the control is constructed. An empty
            // event map leaves the initial type as Guid.Empty, which SetData then skips.
            EventMap map = UIDataController.Controller.Environment.EventMap.FirstOrDefault();
            InitialCollectionTypeId = map == null ? Guid.Empty : map.Id;
        }

      #region private methods
        private void SetData() {
            comboBoxEventMap.DataSource = UIDataController.Controller.Environment.EventMap;
            comboBoxEventMap.DisplayMember = "Name";
            comboBoxEventMap.ValueMember = "Id";
            if (InitialCollectionTypeId != Guid.Empty)
                comboBoxEventMap.SelectedValue = InitialCollectionTypeId;
            FillTreeView();
        }

        private void FillTreeView() {
            treeViewCollections.BeginUpdate();

            treeViewCollections.Nodes.Clear();
            // The root carries a null Tag so that FindChilds, which matches each collection's
            // Parent against the node's Tag, picks the top-level collections whose Parent is null.
            RadTreeNode root = new RadTreeNode(RootNodeName) { Tag = null };
            treeViewCollections.Nodes.Add(FindChilds(root));
            treeViewCollections.EndUpdate();
            treeViewCollections.ExpandAll();
        }

        /// <summary>
        /// Builds depth-first: each matching collection becomes a child node and gets its own
        /// children before it is attached, so the returned node holds its whole subtree.
        /// </summary>
        private RadTreeNode FindChilds(RadTreeNode node) {
            foreach (Collection col in UIDataController.Controller.Environment.Collections.Where(col => (col.Parent == (Collection)node.Tag))) {
                RadTreeNode n = new RadTreeNode(col.Name) { Tag = col };
                // Selects the node for InitialCollectionId while the tree is being built; when
                // that Id is Guid.Empty, no node is selected here.
                if (InitialCollectionId != Guid.Empty && col.Id == InitialCollectionId)
                    treeViewCollections.SelectedNode = n;
                node.Nodes.Add(FindChilds(n));
            }
            return node;
        }

      #endregion

      #region private events

        private void CollectionListControlLoad(object sender, EventArgs e) {
            SetData();
        }

        private void TreeViewCollectionsSelectedNodeChanged(object sender, RadTreeViewEventArgs e) {
            if (SelectedNodeChanged != null)
                SelectedNodeChanged(this, e);
        }

      #endregion

    }
}
