namespace BraviDor.UI.Controls.AMDialogs
{
    partial class AMProgressDialog
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// The grid fills the content panel above the waiting bar. It is bound in code to a list of
        /// OutputLineItem, so its two columns (Task, Status) are generated at binding; the Icon and
        /// Details columns are created but belong to no grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.refreshRateTimer = new System.Windows.Forms.Timer(this.components);
            this.dataGridView1 = new Telerik.WinControls.UI.RadGridView();
            this.Icon = new System.Windows.Forms.DataGridViewImageColumn();
            this.Details = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.radWaitingBar1 = new Telerik.WinControls.UI.RadWaitingBar();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radWaitingBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.dataGridView1);
            this.panelContent.Controls.Add(this.radPanel1);
            this.panelContent.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.panelContent.Size = new System.Drawing.Size(584, 330);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(10, 10);
            // 
            // 
            // 
            this.dataGridView1.MasterTemplate.AllowAddNewRow = false;
            this.dataGridView1.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.dataGridView1.MasterTemplate.AllowDeleteRow = false;
            this.dataGridView1.MasterTemplate.AllowEditRow = false;
            this.dataGridView1.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.MasterTemplate.EnableGrouping = false;
            this.dataGridView1.MasterTemplate.EnableSorting = false;
            this.dataGridView1.MasterTemplate.ShowRowHeaderColumn = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.ShowGroupPanel = false;
            this.dataGridView1.Size = new System.Drawing.Size(564, 286);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.Text = "dataGridView1";
            this.dataGridView1.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.dataGridView1_ToolTipTextNeeded);
            // 
            // Icon
            // 
            this.Icon.HeaderText = "";
            this.Icon.Name = "Icon";
            this.Icon.Width = 24;
            // 
            // Details
            // 
            this.Details.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Details.HeaderText = "Details";
            this.Details.Name = "Details";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.radWaitingBar1);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radPanel1.Location = new System.Drawing.Point(10, 296);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Padding = new System.Windows.Forms.Padding(0, 8, 0, 4);
            this.radPanel1.Size = new System.Drawing.Size(564, 34);
            this.radPanel1.TabIndex = 1;
            ((Telerik.WinControls.RadElement)(Telerik.WinControls.Primitives.BorderPrimitive)((Telerik.WinControls.RadControl)this.radPanel1).GetChildAt(0).GetChildAt(1)).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // radWaitingBar1
            // 
            this.radWaitingBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radWaitingBar1.Location = new System.Drawing.Point(0, 8);
            this.radWaitingBar1.Name = "radWaitingBar1";
            this.radWaitingBar1.Size = new System.Drawing.Size(564, 22);
            this.radWaitingBar1.TabIndex = 0;
            this.radWaitingBar1.Text = "";
            // 
            // AMProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "AMProgressDialog";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Progress";
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radWaitingBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
