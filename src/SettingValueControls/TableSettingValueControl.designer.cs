namespace BraviDor.UI.Controls.SettingValueControls
{
    partial class TableSettingValueControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radGridViewItems = new Telerik.WinControls.UI.RadGridView();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.panelSpacer = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewItems.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radGridViewItems
            // 
            this.radGridViewItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridViewItems.Location = new System.Drawing.Point(1, 1);
            // 
            // 
            // 
            this.radGridViewItems.MasterTemplate.AllowCellContextMenu = false;
            this.radGridViewItems.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.radGridViewItems.MasterTemplate.AllowColumnReorder = false;
            this.radGridViewItems.MasterTemplate.AllowDragToGroup = false;
            this.radGridViewItems.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.radGridViewItems.MasterTemplate.EnableAlternatingRowColor = true;
            this.radGridViewItems.MasterTemplate.ShowRowHeaderColumn = false;
            this.radGridViewItems.Name = "radGridViewItems";
            this.radGridViewItems.ShowGroupPanel = false;
            this.radGridViewItems.Size = new System.Drawing.Size(299, 187);
            this.radGridViewItems.TabIndex = 0;
            this.radGridViewItems.Text = "radGridView1";
            this.radGridViewItems.ViewRowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.radGridViewItems_ViewRowFormatting);
            this.radGridViewItems.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.radGridViewItems_CellFormatting);
            this.radGridViewItems.ValueChanged += new System.EventHandler(this.radGridViewItems_ValueChanged);
            this.radGridViewItems.CellValidating += new Telerik.WinControls.UI.CellValidatingEventHandler(this.radGridViewItems_CellValidating);
            this.radGridViewItems.UserAddingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.radGridViewItems_UserAddingRow);
            this.radGridViewItems.UserAddedRow += new Telerik.WinControls.UI.GridViewRowEventHandler(this.radGridViewItems_UserAddedRow);
            this.radGridViewItems.UserDeletedRow += new Telerik.WinControls.UI.GridViewRowEventHandler(this.radGridViewItems_UserDeletedRow);
            this.radGridViewItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radGridViewItems_MouseDown);
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.radGridViewItems);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(0, 2);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.radPanel1.Size = new System.Drawing.Size(301, 189);
            this.radPanel1.TabIndex = 1;
            // 
            // panelSpacer
            // 
            this.panelSpacer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSpacer.Location = new System.Drawing.Point(0, 0);
            this.panelSpacer.Name = "panelSpacer";
            this.panelSpacer.Size = new System.Drawing.Size(301, 2);
            this.panelSpacer.TabIndex = 2;
            // 
            // TableSettingValueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.panelSpacer);
            this.Name = "TableSettingValueControl";
            this.Size = new System.Drawing.Size(301, 191);
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewItems.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadGridView radGridViewItems;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private System.Windows.Forms.Panel panelSpacer;
    }
}
