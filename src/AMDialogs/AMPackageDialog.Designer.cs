namespace BraviDor.UI.Controls.AMDialogs {
    partial class AMPackageDialog {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent () {
            this.treeViewParent = new Telerik.WinControls.UI.RadTreeView ();
            this.labelSelect = new Telerik.WinControls.UI.RadLabel ();
            ((System.ComponentModel.ISupportInitialize) (this.panelContent)).BeginInit ();
            this.panelContent.SuspendLayout ();
            ((System.ComponentModel.ISupportInitialize) (this.treeViewParent)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.labelSelect)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this)).BeginInit ();
            this.SuspendLayout ();
            //
            // panelContent
            //
            this.panelContent.Controls.Add (this.treeViewParent);
            this.panelContent.Controls.Add (this.labelSelect);
            this.panelContent.Size = new System.Drawing.Size (290, 443);
            //
            // treeViewParent
            //
            this.treeViewParent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewParent.Font = new System.Drawing.Font ("Segoe UI", 9F);
            this.treeViewParent.HideSelection = false;
            this.treeViewParent.LineColor = System.Drawing.Color.LightSlateGray;
            this.treeViewParent.Location = new System.Drawing.Point (0, 2);
            this.treeViewParent.Name = "treeViewParent";
            this.treeViewParent.ShowLines = true;
            this.treeViewParent.Size = new System.Drawing.Size (290, 441);
            this.treeViewParent.SpacingBetweenNodes = -1;
            this.treeViewParent.TabIndex = 0;
            //
            // labelSelect
            //
            this.labelSelect.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSelect.Font = new System.Drawing.Font ("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labelSelect.Location = new System.Drawing.Point (0, 0);
            this.labelSelect.Name = "labelSelect";
            this.labelSelect.Size = new System.Drawing.Size (2, 2);
            this.labelSelect.TabIndex = 2;
            //
            // AMPackageDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.ClientSize = new System.Drawing.Size (290, 475);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "AMPackageDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = true;
            this.Text = "Change Package Category";
            ((System.ComponentModel.ISupportInitialize) (this.panelContent)).EndInit ();
            this.panelContent.ResumeLayout (false);
            this.panelContent.PerformLayout ();
            ((System.ComponentModel.ISupportInitialize) (this.treeViewParent)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.labelSelect)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this)).EndInit ();
            this.ResumeLayout (false);
        }
        #endregion

        private Telerik.WinControls.UI.RadTreeView treeViewParent;
        private Telerik.WinControls.UI.RadLabel labelSelect;
        private Telerik.WinControls.UI.RadTextBox textBoxName;
        private Telerik.WinControls.UI.RadLabel labelName;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
