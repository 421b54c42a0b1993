/*
 * Lists the environment's layers as children of a single root node in a tree, working in one of
 * two modes chosen by the constructor. The parameterless constructor sets addingLayer, which gives
 * a check-box tree for picking layers, with the root and the entries in DisabledLayers greyed out.
 * The string constructor clears addingLayer, and on Load ReshapeDialog adds a name box so the user
 * types a new layer name and picks a parent node, with OK relabelled Add. ReplaceMode, when set
 * before Load, swaps check boxes for picking one layer node. Callers read SelectedLayer,
 * CheckedLayers or Layer once the form closes with DialogResult.OK.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using BraviDor.Data;
using BraviDor.UI.Data;

#endregion

namespace BraviDor.UI.Controls
{
    /// <MetaDataID>{7d926404-a0d6-4e5e-92b6-20d4dbab1fba}</MetaDataID>
    public class AMLayerDialog : AMDialog
    {
        #region Variables and Props

        /// <MetaDataID>{215c2fb5-8ecd-4bb3-950f-2a292cd135b7}</MetaDataID>
        private readonly bool addingLayer;

        /// <MetaDataID>{4e7d0906-e9d4-414b-95b3-6d145b58d78f}</MetaDataID>
        public Layer Layer
        {
            // Builds a new Layer on each read, so every access gets a fresh Id; textBoxName exists
            // only after ReshapeDialog has run, so this is meaningful only in the
            // string-constructor mode.
            get
            {
                return new Layer
                {
                    Id = Guid.NewGuid(),
                    Name = this.textBoxName.Text
                };
            }
        }

        /// <MetaDataID>{b3139e3b-f971-4ba0-8fd9-249b6a53edef}</MetaDataID>
        [Browsable(true)]
        public string RootNodeName { get; set; }

        /// <MetaDataID>{676f03ac-60ad-459f-98de-8eafa97945ce}</MetaDataID>
        [Browsable(false)]
        public Guid InitialLayerId { get; set; }

        /// <MetaDataID>{426d13b8-24b2-4dcc-83be-575a298a088d}</MetaDataID>
        public Layer SelectedLayer
        {
            get
            {
                // The root node's Tag is null, so selecting the root also yields null here, and
                // SelectedLayerId then returns Guid.Empty.
                if (treeViewLayers.SelectedNode == null)
                {
                    return null;
                }
                return (Layer)treeViewLayers.SelectedNode.Tag;
            }
        }

        /// <MetaDataID>{af2caa94-f080-4132-b1b5-a24501ae5ce7}</MetaDataID>
        public List<Layer> CheckedLayers
        {
            get
            {
                // Returns null rather than an empty list when nothing is checked, so callers must
                // test for null.
                if (treeViewLayers.CheckedNodes.Count > 0)
                {
                    return treeViewLayers.CheckedNodes.Select(n => n.Tag).Cast<Layer>().ToList();
                }
                return null;
            }
        }

        /// <MetaDataID>{a97c607d-f1fa-4a45-90a4-a4ced4e37731}</MetaDataID>
        public Guid SelectedLayerId
        {
            get
            {
                if (SelectedLayer != null)
                {
                    return SelectedLayer.Id;
                }
                return Guid.Empty;
            }
        }

        /// <MetaDataID>{86126b15-eb65-4d2e-b1a6-f23cc5617089}</MetaDataID>
        public List<Layer> DisabledLayers { get; set; }

        /// <MetaDataID>{508a9d6c-7072-49a5-a4bd-cfbbf2391414}</MetaDataID>
        public bool ReplaceMode { get; set; }
        #endregion
        /// <MetaDataID>{c41a5709-14c1-4dd6-ab78-640cb5b579c8}</MetaDataID>
        public AMLayerDialog()
        {
            this.InitializeComponent();
            // The OK click goes to ButtonAddClick, which sets DialogResult and closes, because
            // AMDialog's OK button does not close the form by itself.
            this.ButtonOkClick += this.ButtonAddClick;

            this.treeViewLayers.CheckBoxes = true;
           this.InitialLayerId = Guid.Empty;
            this.addingLayer = true;

            this.RootNodeName = "/Root";
            this.labelTitle.Text = "Select layer(s)";

            // Keeps OK enabled only while at least one node is checked; the Shown handler is not
            // attached in this mode, so no initial selection is made.
            this.treeViewLayers.NodeCheckedChanged += TreeViewLayersNodeCheckedChanged;
            
        }

        /// <MetaDataID>{fc73d157-1cc1-43aa-a7be-3f11f6c015e9}</MetaDataID>
        public AMLayerDialog(string str)
        {
            this.InitializeComponent();
            this.InitialLayerId = Guid.Empty;
            this.RootNodeName = "/Root";
            this.Text = str;
            this.labelTitle.Text = "Select parent layer:";
            this.ButtonOkClick += this.ButtonAddClick;
            this.addingLayer = false;
            // Shown runs after Load, so by then ReshapeDialog has created textBoxName and the
            // handler can focus it.
            this.Shown += AMLayerDialogShown;
        }

        /// <MetaDataID>{b0c9c796-b1a8-4c75-991f-e790b334d574}</MetaDataID>
        void ReshapeDialog()
        {
            // Turns the form into the name-entry layout: a label and textBoxName go at the top,
            // labelTitle and the tree move down to make room, and OK stays disabled until both a
            // name and a node are present.
            treeViewLayers.CheckBoxes = false;
            ButtonOkEnabled = false;
            ButtonOkText = "Add";
            this.Text = "New Layer";
            RadLabel l = new RadLabel();
            l.Location = new Point(12, 10);
            this.Size = new Size(270, 420);
            l.TabIndex = 1;
            l.Text = "Enter new layer name:";
            this.panelContent.Controls.Add(l);
            textBoxName = new RadTextBox();
            textBoxName.Location = new Point(12, 30);
            textBoxName.Size = new Size(131, 23);
            textBoxName.TabIndex = 3;
            panelContent.Controls.Add(textBoxName);
            toolTip1 = new ToolTip();
            toolTip1.SetToolTip(textBoxName, "Type in name here.");
            textBoxName.TextChanged += TextBoxNameTextChanged;
            labelTitle.Location = new Point(12, 53);
            treeViewLayers.Location = new Point(12, 73);
            treeViewLayers.SelectedNodeChanged += TreeViewLayersSelectedNodeChanged;
        }
        /// <MetaDataID>{2d21b4af-05c3-430e-a3e4-701b6ff2b5c5}</MetaDataID>
        bool ValidateName()
        {
            var valid = true;
            // Only space characters are trimmed from each end; a true result from
            // ValidateLayerName is treated as a name clash, which shows an error and returns
            // false.
            if (UIDataController.Controller.Manager.ValidateLayerName(this.textBoxName.Text.TrimEnd(' ').TrimStart(' '), true))
            {
                RadMessageBox.Show("Layer with this name already exists", "Existing layer name", MessageBoxButtons.OK, RadMessageIcon.Error);
                valid = false;
            }
            return valid;
        }

        /// <MetaDataID>{3cef111c-c8d7-4582-8912-c9ede8afef95}</MetaDataID>
        void DisableLayers(RadTreeNode node)
        {
            // The root node has a null Tag and is skipped; other nodes are disabled when their
            // layer Id appears in DisabledLayers, and the recursion visits every descendant.
            if ((node.Tag != null) && (IsLayerDisabled(((Layer)node.Tag).Id)))
            {
                node.Enabled = false;
            }

            foreach (var n in node.Nodes)
            {
                DisableLayers(n);
            }

        }

        /// <MetaDataID>{e4b2bd3e-fcdb-41f6-9955-abb47ed25fd7}</MetaDataID>
        static RadTreeNode FindChilds(RadTreeNode node)
        {
            // Every layer in the environment becomes a direct child of the given node, with the
            // Layer in its Tag, so the tree is one level deep below the root.
            foreach (var n in UIDataController.Controller.Environment.Layers.Select(layer => new RadTreeNode(layer.Name) { Tag = layer }))
            {
                node.Nodes.Add(n);
            }
            return node;
        }

        /// <MetaDataID>{21afb039-d7bc-4cf7-9968-6804dba0e79a}</MetaDataID>
        public void FillTreeView()
        {
            treeViewLayers.BeginUpdate();
            // The old nodes are cleared first so that a repeated call does not duplicate entries.
            treeViewLayers.Nodes.Clear();
            RadTreeNode node = new RadTreeNode(this.RootNodeName) { Tag = null };
            if (this.addingLayer)
            {
                // The root carries no layer; in the adding mode it is shown disabled.
                node.Enabled = false;
            }
            treeViewLayers.Nodes.Add(FindChilds(node));
            treeViewLayers.EndUpdate();
            treeViewLayers.ExpandAll();
            treeViewLayers.HideSelection = false;
            treeViewLayers.SpacingBetweenNodes = -1;
            treeViewLayers.MultiSelect = false;
        }

        /// <MetaDataID>{daf77d87-3ef4-4c3d-93d9-cf958bf9c094}</MetaDataID>
        bool IsLayerDisabled(Guid layerId)
        {
            if (this.DisabledLayers != null)
            {
                // Matches by Id rather than by reference, so a different Layer instance with the
                // same Id still counts; a null list disables nothing.
                if (this.DisabledLayers.FirstOrDefault(l => l.Id == layerId) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <MetaDataID>{b78ad253-f366-4383-9c9f-0961b2c84d07}</MetaDataID>
        private void TreeViewLayersNodeCheckedChanged(object sender, TreeNodeCheckedEventArgs e)
        {
            this.ButtonOkEnabled = treeViewLayers.CheckedNodes.Count != 0;
        }

        private void AMLayerDialogShown(Object sender, EventArgs e)
        {
            // If InitialLayerId is still Guid.Empty or names no layer, the root node is selected
            // instead; when several nodes share the layer's name, the first match from FindNodes
            // is selected.
            Layer layer = UIDataController.Controller.Environment.Layers.FirstOrDefault(lay => lay.Id == this.InitialLayerId);
            if (layer != null)
            {
                RadTreeNode node = treeViewLayers.FindNodes(layer.Name).FirstOrDefault();
                if (node != null)
                {
                    treeViewLayers.SelectedNode = node;
                }
            }
            else
            {
                this.treeViewLayers.SelectedNode = this.treeViewLayers.FindNodes(this.RootNodeName).FirstOrDefault();
            }

            if (addingLayer == false)
            {
                this.textBoxName.Focus();
            }

        }

        /// <MetaDataID>{491cd685-a6ec-45ac-905a-d8eb62580b44}</MetaDataID>
        private void TextBoxNameTextChanged(Object sender, EventArgs e)
        {
            // Example: with text "A" and a node selected, OK is enabled; clearing the text
            // disables it and, in name mode, shows a warning tooltip 20 pixels below the box for
            // 2000 ms.
            ButtonOkEnabled = ((textBoxName.Text.Any()) && (treeViewLayers.SelectedNode != null));
            if ((ButtonOkEnabled == false) && (addingLayer == false))
            {
                this.toolTip1.IsBalloon = false;
                this.toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                this.toolTip1.ToolTipTitle = "Warning:";
                this.toolTip1.Show("Name cannot be empty", this.textBoxName, 0, 20, 2000);
            }
        }

        private void AMLayerDialogLoad(Object sender, EventArgs e)
        {
            // ReplaceMode is read only here, so it must be set before the form loads; it removes
            // the check boxes and makes OK depend on selecting a layer node.
            if (this.ReplaceMode)
            {
                this.treeViewLayers.CheckBoxes = false;
                this.treeViewLayers.SelectedNodeChanged += TreeViewLayersSelectedNodeChanged;
            }
            FillTreeView();
            if (this.addingLayer)
            {
                RadTreeNode node = treeViewLayers.FindNodes(this.RootNodeName).FirstOrDefault();
                DisableLayers(node);
            }
            else
            {
                ReshapeDialog();
            }
            // OK always starts disabled, whatever the mode, until a check, a selection or a name
            // change enables it again.
            ButtonOkEnabled = false;
        }

        /// <MetaDataID>{0e67849d-bc11-45d5-aa84-444b656bf3aa}</MetaDataID>
        private void ButtonAddClick(Object sender, EventArgs e)
        {
            // In name mode a failed ValidateName falls through to the else branch, where
            // addingLayer is false, so the dialog stays open for another try; in the adding mode
            // it closes with OK without any name check.
            if ((!this.addingLayer) && ValidateName())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                if (addingLayer)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        private void TreeViewLayersSelectedNodeChanged(Object sender, EventArgs e)
        {
            if (this.ReplaceMode)
            {
                // Requiring a Layer Tag excludes the root node, whose Tag is null.
                this.ButtonOkEnabled = this.treeViewLayers.SelectedNode != null &&
                                        this.treeViewLayers.SelectedNode.Tag is Layer;
            }
            else
            {
                // textBoxName is read here, so this branch relies on ReshapeDialog having created
                // it.
                ButtonOkEnabled = ((treeViewLayers.SelectedNode != null) && (
                                    textBoxName.Text.Any()));
            }
        }
        #region Windows Form designer generated code

        #region Initialize Controls
        private System.ComponentModel.IContainer components;
        private RadLabel labelTitle;
        /// <summary>
        /// textBoxName and toolTip1 are not created by InitializeComponent; ReshapeDialog creates
        /// them, and only in the name-entry mode.
        /// </summary>
        private RadTextBox textBoxName;
        private RadTreeView treeViewLayers;
        private ToolTip toolTip1;
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region InitializeComponents
        /// <summary>
        /// Adds the label and the tree to the inherited panelContent and hooks Load, where the
        /// setup that depends on the mode runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new Telerik.WinControls.UI.RadLabel();
            this.treeViewLayers = new Telerik.WinControls.UI.RadTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewLayers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.treeViewLayers);
            this.panelContent.Controls.Add(this.labelTitle);
            this.panelContent.Size = new System.Drawing.Size(259, 355);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelTitle.Location = new System.Drawing.Point(12, 14);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(2, 2);
            this.labelTitle.TabIndex = 0;
            // 
            // treeViewLayers
            // 
            this.treeViewLayers.HideSelection = false;
            this.treeViewLayers.Location = new System.Drawing.Point(15, 37);
            this.treeViewLayers.Name = "treeViewLayers";
            this.treeViewLayers.Size = new System.Drawing.Size(232, 302);
            this.treeViewLayers.TabIndex = 4;
            // 
            // AMLayerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(259, 387);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.MinimumSize = new System.Drawing.Size(210, 220);
            this.Name = "AddLayerDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "New Layer";
            this.Load += new System.EventHandler(this.AMLayerDialogLoad);
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewLayers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion Windows Form designer generated code
    }
}
