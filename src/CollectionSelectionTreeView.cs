using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using BraviDor.Data;
using BraviDor.UI.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Data.Blueprints;
using BraviDor.UI.Controls.Utilities;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Collection tree view with checkboxes used for selection of collections
    /// </summary>
    public class CollectionSelectionTreeView : CollectionTreeView
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        #region Public properties
        /// <summary>
        /// Selected collections
        /// </summary>
        public List<Collection> SelectedCollections
        {
            // Recomputed on every read by walking the whole tree, so the list is never cached and
            // reflects the current check states.
            get { return GetCheckedNodes(); }
        }
        #endregion

        #region Custom events
        [Category("Action")]
        [Browsable(true)]
        public event TreeNodeCheckedEventHandler NodeCheckedChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Collection tree view with checkboxes
        /// </summary>
        public CollectionSelectionTreeView()
        {
            // Required to initialize variables
            InitializeComponent();

            // Tri-state and automatic child checking are off so that parent and child propagation
            // is done only by the handler below, which decides when a parent becomes partial.
            treeViewCollections.CheckBoxes = true;
            treeViewCollections.ShowLines = true;
            treeViewCollections.TriStateMode = false;
            treeViewCollections.AutoCheckChildNodes = false;

            treeViewCollections.NodeCheckedChanged += TreeViewCollectionsOnNodeCheckedChanged;
        }
        #endregion

        #region Public methods
        public void SelectCollections(List<UiCollection> blueprintCollections)
        {
            foreach (var c in blueprintCollections)
            {
                var collectionId = c.Id;
                // Matches by Id rather than by reference, so UiCollection instances need not be
                // the same objects as the Collection tags. Ids with no node in the tree are
                // skipped silently.
                var matchingNode = treeViewCollections.FindNodes(n => ((Collection) n.Tag).Id == collectionId).FirstOrDefault();
                if (matchingNode != null)
                {
                    matchingNode.Checked = true;
                }
            }
        }

        #endregion

        #region Private methods
        private void TreeViewCollectionsOnNodeCheckedChanged(object sender, TreeNodeCheckedEventArgs e)
        {
            var selectedNode = treeViewCollections.SelectedNode;

            // Propagation runs only when the changed node is the selected node, i.e. a user click.
            // Changes made by code, such as SelectCollections, set only that one node and do not
            // touch parents or children.
            if (selectedNode != null && e.Node != null && e.Node == selectedNode)
            {
                // Unsubscribed while parents and children are changed, so those assignments do not
                // re-enter this handler. It is resubscribed after CheckNode.
                treeViewCollections.NodeCheckedChanged -= TreeViewCollectionsOnNodeCheckedChanged;

                // Walks from the immediate parent up to the root. A parent becomes On only when
                // every child is On, Indeterminate when some child is not Off, and Off otherwise.
                // Unchecking the last child therefore leaves the parents unchecked.
                for (var parent = e.Node.Parent; parent != null; parent = parent.Parent)
                {
                    parent.CheckState =
                        parent.Nodes.All(n => n.CheckState == Telerik.WinControls.Enumerations.ToggleState.On)
                            ? Telerik.WinControls.Enumerations.ToggleState.On
                            : parent.Nodes.Any(n => n.CheckState != Telerik.WinControls.Enumerations.ToggleState.Off)
                                ? Telerik.WinControls.Enumerations.ToggleState.Indeterminate
                                : Telerik.WinControls.Enumerations.ToggleState.Off;
                }

                // An Indeterminate node counts as checked, so it and all of its descendants are
                // forced fully On or fully Off.
                CheckNode(e.Node, e.Node.CheckState != Telerik.WinControls.Enumerations.ToggleState.Off);

                treeViewCollections.NodeCheckedChanged += TreeViewCollectionsOnNodeCheckedChanged;
            }

            // Forwarded for every change, including ones made by code and ones that skipped
            // propagation.
            NodeCheckedChanged?.Invoke(sender, e);
        }

        private void CheckNode(RadTreeNode node, bool check)
        {
            if (node == null)
                return;

            node.CheckState = check ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            foreach (var subNode in node.Nodes)
            {
                CheckNode(subNode, check);
            }
        }

        private List<Collection> GetCheckedNodes()
        {
            var collections = new List<Collection>();
            foreach (var node in treeViewCollections.Nodes)
            {
                GetCheckedNodes(node, collections);
            }

            return collections;
        }

        private void GetCheckedNodes(RadTreeNode node, List<Collection> collections)
        {
            // An Indeterminate node is returned as selected too, so a parent follows its checked
            // children. Descent continues below an Off node, so checked nodes below an unchecked
            // parent are reported too.
            if (node.CheckState == Telerik.WinControls.Enumerations.ToggleState.On || node.CheckState == Telerik.WinControls.Enumerations.ToggleState.Indeterminate)
            {
                collections.Add((Collection)node.Tag);
            }

            foreach (var subNode in node.Nodes)
            {
                GetCheckedNodes(subNode, collections);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // collectionSelectionTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CollectionSelectionTreeView";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
