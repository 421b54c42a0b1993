namespace BraviDor.UI.Controls.AMDialogs
{
    partial class AMScanMediaDialog
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// The grid has no columns here: each scan resets it and binds it to a new media table, and
        /// the checkbox column is inserted in code. The bottom panel holds the waiting bar, shown
        /// only while a scan runs, and the three buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelInfo = new Telerik.WinControls.UI.RadLabel();
            this.radDashboardGrid = new Telerik.WinControls.UI.RadGridView();
            this.panel = new Telerik.WinControls.UI.RadPanel();
            this.waitingBar = new Telerik.WinControls.UI.RadWaitingBar();
            this.scanButton = new Telerik.WinControls.UI.RadButton();
            this.removeButton = new Telerik.WinControls.UI.RadButton();
            this.closeButton = new Telerik.WinControls.UI.RadButton();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.labelInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDashboardGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDashboardGrid.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitingBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scanButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInfo.AutoSize = false;
            this.labelInfo.Location = new System.Drawing.Point(12, 12);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(676, 36);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Scan lists the media revisions that no package uses. Check the revisions to delete and click Remove.";
            this.labelInfo.TextWrap = true;
            // 
            // radDashboardGrid
            // 
            this.radDashboardGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radDashboardGrid.Location = new System.Drawing.Point(12, 54);
            // 
            // 
            // 
            this.radDashboardGrid.MasterTemplate.AllowAddNewRow = false;
            this.radDashboardGrid.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.radDashboardGrid.MasterTemplate.AllowDeleteRow = false;
            this.radDashboardGrid.MasterTemplate.EnableGrouping = false;
            this.radDashboardGrid.Name = "radDashboardGrid";
            this.radDashboardGrid.ShowGroupPanel = false;
            this.radDashboardGrid.Size = new System.Drawing.Size(676, 318);
            this.radDashboardGrid.TabIndex = 1;
            this.radDashboardGrid.Text = "radDashboardGrid";
            this.radDashboardGrid.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.CellFormatting);
            // 
            // panel
            // 
            this.panel.Controls.Add(this.waitingBar);
            this.panel.Controls.Add(this.scanButton);
            this.panel.Controls.Add(this.removeButton);
            this.panel.Controls.Add(this.closeButton);
            this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel.Location = new System.Drawing.Point(0, 378);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(700, 42);
            this.panel.TabIndex = 2;
            ((Telerik.WinControls.RadElement)(Telerik.WinControls.Primitives.BorderPrimitive)((Telerik.WinControls.RadControl)this.panel).GetChildAt(0).GetChildAt(1)).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // waitingBar
            // 
            this.waitingBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.waitingBar.Location = new System.Drawing.Point(12, 9);
            this.waitingBar.Name = "waitingBar";
            this.waitingBar.Size = new System.Drawing.Size(420, 24);
            this.waitingBar.TabIndex = 3;
            this.waitingBar.Text = "";
            // 
            // scanButton
            // 
            this.scanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.scanButton.Location = new System.Drawing.Point(451, 9);
            this.scanButton.Name = "scanButton";
            this.scanButton.Size = new System.Drawing.Size(75, 24);
            this.scanButton.TabIndex = 0;
            this.scanButton.Text = "Scan";
            this.scanButton.Click += new System.EventHandler(this.ButtonScanClick);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.removeButton.Location = new System.Drawing.Point(532, 9);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(75, 24);
            this.removeButton.TabIndex = 1;
            this.removeButton.Text = "Remove";
            this.removeButton.Click += new System.EventHandler(this.ButtonRemoveClick);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(613, 9);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 24);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.Click += new System.EventHandler(this.ButtonFinishClick);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // AMScanMediaDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(700, 420);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.radDashboardGrid);
            this.Controls.Add(this.panel);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "AMScanMediaDialog";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Scan Media";
            ((System.ComponentModel.ISupportInitialize)(this.labelInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDashboardGrid.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDashboardGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.waitingBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scanButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
