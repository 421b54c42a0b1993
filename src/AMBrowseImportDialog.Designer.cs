namespace BraviDor.UI.Controls
{
    partial class AMBrowseImportDialog
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.UI.RadPanel radPanelImportContent;
        private Telerik.WinControls.UI.RadTreeView treeView;
        private Telerik.WinControls.UI.RadPanel radPanelFiles;
        private Telerik.WinControls.UI.RadListControl radListControl1;
        private Telerik.WinControls.UI.RadPanel radPanel3;
        private Telerik.WinControls.UI.RadPanel radPanel4;
        private Telerik.WinControls.UI.RadLabel radLabelAlreadyExist;
        private Telerik.WinControls.UI.RadPanel radPanel2;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabelHasGlobalVariables;
        private Telerik.WinControls.UI.RadLabel labelMediaExists;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radPanelImportContent = new Telerik.WinControls.UI.RadPanel();
            this.treeView = new Telerik.WinControls.UI.RadTreeView();
            this.radPanelFiles = new Telerik.WinControls.UI.RadPanel();
            this.radListControl1 = new Telerik.WinControls.UI.RadListControl();
            this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
            this.radPanel4 = new Telerik.WinControls.UI.RadPanel();
            this.radLabelAlreadyExist = new Telerik.WinControls.UI.RadLabel();
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.labelMediaExists = new Telerik.WinControls.UI.RadLabel();
            this.radLabelHasGlobalVariables = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelImportContent)).BeginInit();
            this.radPanelImportContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radListControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel3)).BeginInit();
            this.radPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel4)).BeginInit();
            this.radPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
            this.radPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // radPanelImportContent
            // 
            this.radPanelImportContent.Controls.Add(this.treeView);
            this.radPanelImportContent.Controls.Add(this.radPanelFiles);
            this.radPanelImportContent.Controls.Add(this.radPanel3);
            this.radPanelImportContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanelImportContent.Location = new System.Drawing.Point(0, 0);
            this.radPanelImportContent.Name = "radPanelImportContent";
            this.radPanelImportContent.Size = new System.Drawing.Size(684, 380);
            this.radPanelImportContent.TabIndex = 0;
            this.radPanelImportContent.Visible = false;
            ((Telerik.WinControls.UI.RadPanelElement)(this.radPanelImportContent.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(0);
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(400, 314);
            this.treeView.SpacingBetweenNodes = -1;
            this.treeView.TabIndex = 2;
            this.treeView.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.TreeViewSelectedNodeChanged);
            // 
            // radPanelFiles
            // 
            this.radPanelFiles.Controls.Add(this.radListControl1);
            this.radPanelFiles.Dock = System.Windows.Forms.DockStyle.Right;
            this.radPanelFiles.Location = new System.Drawing.Point(400, 0);
            this.radPanelFiles.Name = "radPanelFiles";
            this.radPanelFiles.Padding = new System.Windows.Forms.Padding(20);
            this.radPanelFiles.Size = new System.Drawing.Size(283, 314);
            this.radPanelFiles.TabIndex = 3;
            ((Telerik.WinControls.UI.RadPanelElement)(this.radPanelFiles.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(20);
            // 
            // radListControl1
            // 
            this.radListControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radListControl1.EditPanelStyle = null;
            this.radListControl1.ItemLimit = 111111;
            this.radListControl1.Location = new System.Drawing.Point(20, 20);
            this.radListControl1.Name = "radListControl1";
            this.radListControl1.ShowItemToolTips = true;
            this.radListControl1.ShowScrollbars = true;
            this.radListControl1.Size = new System.Drawing.Size(243, 274);
            this.radListControl1.TabIndex = 8;
            this.radListControl1.Text = "radListControl1";
            ((Telerik.WinControls.UI.RadListElement)(this.radListControl1.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(7);
            // 
            // radPanel3
            // 
            this.radPanel3.Controls.Add(this.radPanel4);
            this.radPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radPanel3.Location = new System.Drawing.Point(0, 314);
            this.radPanel3.Name = "radPanel3";
            this.radPanel3.Size = new System.Drawing.Size(684, 66);
            this.radPanel3.TabIndex = 4;
            // 
            // radPanel4
            // 
            this.radPanel4.Controls.Add(this.radLabelAlreadyExist);
            this.radPanel4.Controls.Add(this.radPanel2);
            this.radPanel4.Controls.Add(this.radLabelHasGlobalVariables);
            this.radPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel4.Location = new System.Drawing.Point(0, 0);
            this.radPanel4.Name = "radPanel4";
            this.radPanel4.Size = new System.Drawing.Size(684, 66);
            this.radPanel4.TabIndex = 0;
            // 
            // radLabelAlreadyExist
            // 
            this.radLabelAlreadyExist.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radLabelAlreadyExist.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.radLabelAlreadyExist.Dock = System.Windows.Forms.DockStyle.Top;
            this.radLabelAlreadyExist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.radLabelAlreadyExist.Location = new System.Drawing.Point(0, 32);
            this.radLabelAlreadyExist.Name = "radLabelAlreadyExist";
            this.radLabelAlreadyExist.Padding = new System.Windows.Forms.Padding(20, 5, 5, 5);
            this.radLabelAlreadyExist.Size = new System.Drawing.Size(684, 30);
            this.radLabelAlreadyExist.TabIndex = 18;
            // 
            // radPanel2
            // 
            this.radPanel2.Controls.Add(this.radLabel2);
            this.radPanel2.Controls.Add(this.radLabel1);
            this.radPanel2.Controls.Add(this.labelMediaExists);
            this.radPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.radPanel2.Location = new System.Drawing.Point(0, 0);
            this.radPanel2.Name = "radPanel2";
            this.radPanel2.Size = new System.Drawing.Size(684, 32);
            this.radPanel2.TabIndex = 21;
            // 
            // radLabel2
            // 
            this.radLabel2.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radLabel2.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.radLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.radLabel2.Location = new System.Drawing.Point(0, 0);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Padding = new System.Windows.Forms.Padding(20, 5, 5, 5);
            this.radLabel2.Size = new System.Drawing.Size(549, 32);
            this.radLabel2.TabIndex = 19;
            // 
            // radLabel1
            // 
            this.radLabel1.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radLabel1.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.radLabel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.radLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.radLabel1.Location = new System.Drawing.Point(549, 0);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Padding = new System.Windows.Forms.Padding(20, 5, 5, 5);
            this.radLabel1.Size = new System.Drawing.Size(80, 32);
            this.radLabel1.TabIndex = 18;
            this.radLabel1.Visible = false;
            // 
            // labelMediaExists
            // 
            this.labelMediaExists.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMediaExists.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.labelMediaExists.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelMediaExists.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMediaExists.Location = new System.Drawing.Point(629, 0);
            this.labelMediaExists.Name = "labelMediaExists";
            this.labelMediaExists.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.labelMediaExists.Size = new System.Drawing.Size(55, 32);
            this.labelMediaExists.TabIndex = 17;
            this.labelMediaExists.Visible = false;
            // 
            // radLabelHasGlobalVariables
            // 
            this.radLabelHasGlobalVariables.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radLabelHasGlobalVariables.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.radLabelHasGlobalVariables.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radLabelHasGlobalVariables.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.radLabelHasGlobalVariables.Location = new System.Drawing.Point(0, 62);
            this.radLabelHasGlobalVariables.Name = "radLabelHasGlobalVariables";
            this.radLabelHasGlobalVariables.Padding = new System.Windows.Forms.Padding(20, 5, 5, 5);
            this.radLabelHasGlobalVariables.Size = new System.Drawing.Size(684, 40);
            this.radLabelHasGlobalVariables.TabIndex = 20;
            // 
            // AMBrowseImportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(684, 76);
            this.Controls.Add(this.radPanelImportContent);
            this.Name = "AMBrowseImportDialog";
            this.Text = "Select Archive";
            this.Controls.SetChildIndex(this.radPanelImportContent, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radPanelImportContent)).EndInit();
            this.radPanelImportContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radListControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel3)).EndInit();
            this.radPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel4)).EndInit();
            this.radPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
            this.radPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
