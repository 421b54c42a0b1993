using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    /// <summary>
    /// Tree of the collections of a blueprint, each under its parent when the parent is in the
    /// blueprint too, under a "Collections" caption. Each node's Tag is its
    /// <see cref="UiCollection"/>.
    /// </summary>
    public class UiCollectionTreeView : UserControl
    {
        private IContainer components;
        private RadLabel labelCollections;
        private RadTreeView treeViewCollections;

        public UiCollectionTreeView()
        {
            InitializeComponent();
            labelCollections.Text = WizardMessages.BpUiCollectionTreeView_TreeViewCollectionsText;
        }

        #region Properties

        /// <summary>
        /// The collections to show; read by <see cref="LoadData"/>.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<UiCollection> Collections { get; set; }

        /// <summary>
        /// The tree control, for its events.
        /// </summary>
        [Browsable(false)]
        public RadTreeView TreeView => treeViewCollections;

        /// <summary>
        /// The top-level nodes: the collections whose parent is not in the blueprint.
        /// </summary>
        [Browsable(false)]
        public RadTreeNodeCollection Nodes => treeViewCollections.Nodes;

        [Browsable(false)]
        public RadTreeNode SelectedNode => treeViewCollections.SelectedNode;

        /// <summary>
        /// The collection of the selected node, or null when nothing is selected.
        /// </summary>
        [Browsable(false)]
        public UiCollection SelectedCollection => treeViewCollections.SelectedNode?.Tag as UiCollection;

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the tree from <see cref="Collections"/>, in their order, and expands it. A
        /// collection whose parent is not among them is shown at the top.
        /// </summary>
        public async Task LoadData()
        {
            treeViewCollections.Nodes.Clear();

            var collections = Collections?.Where(c => c != null).ToList();
            if (collections == null || collections.Count == 0)
            {
                return;
            }

            // Only the grouping runs off the UI thread; the nodes are made and added on it.
            var childrenByParent = await Task.Run(() =>
            {
                var ids = new HashSet<Guid>(collections.Select(c => c.Id));
                return collections.ToLookup(c => ids.Contains(c.Collection.ParentId) ? c.Collection.ParentId : Guid.Empty);
            });

            treeViewCollections.Nodes.AddRange(CreateNodes(Guid.Empty, childrenByParent));
            treeViewCollections.ExpandAll();
        }

        /// <summary>
        /// The nodes of the collections under one parent (Guid.Empty for the top), each with its
        /// own children.
        /// </summary>
        private static List<RadTreeNode> CreateNodes(Guid parentId, ILookup<Guid, UiCollection> childrenByParent)
        {
            var nodes = new List<RadTreeNode>();
            foreach (var collection in childrenByParent[parentId])
            {
                var node = new RadTreeNode(collection.Name)
                {
                    Tag = collection,
                    Image = Resources.collection
                };
                node.Nodes.AddRange(CreateNodes(collection.Id, childrenByParent));
                nodes.Add(node);
            }

            return nodes;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelCollections = new RadLabel();
            this.treeViewCollections = new RadTreeView();
            ((ISupportInitialize)(this.labelCollections)).BeginInit();
            ((ISupportInitialize)(this.treeViewCollections)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCollections
            // 
            this.labelCollections.AutoSize = false;
            this.labelCollections.Dock = DockStyle.Top;
            this.labelCollections.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.labelCollections.ForeColor = Color.FromArgb(43, 87, 154);
            this.labelCollections.Location = new Point(0, 0);
            this.labelCollections.Name = "labelCollections";
            this.labelCollections.Size = new Size(155, 22);
            this.labelCollections.TabIndex = 0;
            this.labelCollections.Text = "Collections";
            this.labelCollections.TextAlignment = ContentAlignment.MiddleLeft;
            // 
            // treeViewCollections
            // 
            this.treeViewCollections.Dock = DockStyle.Fill;
            this.treeViewCollections.Font = new Font("Segoe UI", 9F);
            this.treeViewCollections.HideSelection = false;
            this.treeViewCollections.Location = new Point(0, 22);
            this.treeViewCollections.Name = "treeViewCollections";
            this.treeViewCollections.ShowLines = true;
            this.treeViewCollections.Size = new Size(155, 258);
            this.treeViewCollections.SpacingBetweenNodes = -1;
            this.treeViewCollections.TabIndex = 1;
            // 
            // UiCollectionTreeView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.treeViewCollections);
            this.Controls.Add(this.labelCollections);
            this.Name = "UiCollectionTreeView";
            this.Size = new Size(155, 280);
            ((ISupportInitialize)(this.labelCollections)).EndInit();
            ((ISupportInitialize)(this.treeViewCollections)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
