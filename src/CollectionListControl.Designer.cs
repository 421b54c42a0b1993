namespace BraviDor.UI.Controls
{
    partial class CollectionListControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.labelCollection = new Telerik.WinControls.UI.RadLabel();
            this.labelCollectionType = new Telerik.WinControls.UI.RadLabel();
            this.comboBoxEventMap = new Telerik.WinControls.UI.RadDropDownList();
            this.treeViewCollections = new Telerik.WinControls.UI.RadTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCollectionType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEventMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewCollections)).BeginInit();
            this.SuspendLayout();
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.labelCollection);
            this.radPanel1.Controls.Add(this.labelCollectionType);
            this.radPanel1.Controls.Add(this.comboBoxEventMap);
            this.radPanel1.Controls.Add(this.treeViewCollections);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(0, 0);
            this.radPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(253, 356);
            this.radPanel1.TabIndex = 0;
            // 
            // labelCollection
            // 
            this.labelCollection.Location = new System.Drawing.Point(0, 57);
            this.labelCollection.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.labelCollection.Name = "labelCollection";
            this.labelCollection.Size = new System.Drawing.Size(91, 18);
            this.labelCollection.TabIndex = 5;
            this.labelCollection.Text = "Select Collection:";
            // 
            // labelCollectionType
            // 
            this.labelCollectionType.Location = new System.Drawing.Point(0, 3);
            this.labelCollectionType.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.labelCollectionType.Name = "labelCollectionType";
            this.labelCollectionType.Size = new System.Drawing.Size(118, 18);
            this.labelCollectionType.TabIndex = 6;
            this.labelCollectionType.Text = "Select Collection Type:";
            // 
            // comboBoxEventMap
            // 
            this.comboBoxEventMap.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboBoxEventMap.Location = new System.Drawing.Point(0, 27);
            this.comboBoxEventMap.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.comboBoxEventMap.Name = "comboBoxEventMap";
            this.comboBoxEventMap.Size = new System.Drawing.Size(214, 20);
            this.comboBoxEventMap.TabIndex = 7;
            // 
            // treeViewCollections
            // 
            this.treeViewCollections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewCollections.HideSelection = false;
            this.treeViewCollections.Location = new System.Drawing.Point(0, 81);
            this.treeViewCollections.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.treeViewCollections.Name = "treeViewCollections";
            this.treeViewCollections.Size = new System.Drawing.Size(253, 275);
            this.treeViewCollections.SpacingBetweenNodes = -1;
            this.treeViewCollections.TabIndex = 4;
            this.treeViewCollections.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.TreeViewCollectionsSelectedNodeChanged);
            // 
            // CollectionListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.radPanel1);
            this.Name = "CollectionListControl";
            this.Size = new System.Drawing.Size(253, 356);
            this.Load += new System.EventHandler(this.CollectionListControlLoad);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCollectionType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEventMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewCollections)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadLabel labelCollection;
        private Telerik.WinControls.UI.RadLabel labelCollectionType;
        private Telerik.WinControls.UI.RadDropDownList comboBoxEventMap;
        private Telerik.WinControls.UI.RadTreeView treeViewCollections;
    }
}
