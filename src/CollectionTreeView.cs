/*
 * Builds a tree of collections from the environment's flat collection list and shows it fully
 * expanded when the control loads. OnLoad starts from an untagged placeholder node, and FindChilds
 * recursively attaches a node for each collection whose Parent matches the current node's Tag. The
 * placeholder's children are then moved into the protected tree view, which derived controls also
 * configure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using BraviDor.Data;
using BraviDor.UI.Data;
using System.Threading.Tasks;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Collection tree view
    /// </summary>
    public class CollectionTreeView : UserControl
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created in InitializeComponent; protected so derived views can set options such as
        /// checkboxes and hook its events.
        /// </summary>
        protected RadTreeView treeViewCollections;

        #region Constructor
        /// <summary>
        /// Collection tree view
        /// </summary>
        public CollectionTreeView()
        {
            // Required to initialize variables
            InitializeComponent();

            treeViewCollections.ShowLines = true;

            Load += OnLoad;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Virtual so a derived view can extend loading; clearing first keeps nodes from an earlier
        /// load out of the rebuilt tree.
        /// </summary>
        protected virtual async void OnLoad(object sender, EventArgs eventArgs)
        {
            var node = new RadTreeNode()
            {
                Tag = null
            };

            treeViewCollections.Nodes.Clear();

            // The hierarchy is built on a worker thread into detached nodes; only the AddRange
            // after the await touches the visible tree.
            await Task.Run(() => FindChilds(node));

            treeViewCollections.Nodes.AddRange(node.Nodes.ToArray());

            treeViewCollections.ExpandAll();
        }

        /// <summary>
        /// Returns the node it was given, now holding one child per collection whose Parent matches
        /// its Tag, each child filled the same way depth first.
        /// </summary>
        private RadTreeNode FindChilds(RadTreeNode node)
        {
            foreach (Collection childCollection in UIDataController.Controller.Environment.Collections.Where(col => col.Parent == node.Tag))
            {
                RadTreeNode childNode = new RadTreeNode(childCollection.Name)
                {
                    Tag = childCollection
                };

                node.Nodes.Add(FindChilds(childNode));
            }
            return node;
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
            this.treeViewCollections = new Telerik.WinControls.UI.RadTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewCollections)).BeginInit();
            this.SuspendLayout();
            // 
            // treeViewCollections
            // 
            this.treeViewCollections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewCollections.Location = new System.Drawing.Point(0, 0);
            this.treeViewCollections.Name = "treeViewCollections";
            this.treeViewCollections.Size = new System.Drawing.Size(150, 150);
            this.treeViewCollections.SpacingBetweenNodes = -1;
            this.treeViewCollections.TabIndex = 1;
            // 
            // collectionTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.treeViewCollections);
            this.Name = "CollectionTreeView";
            ((System.ComponentModel.ISupportInitialize)(this.treeViewCollections)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
