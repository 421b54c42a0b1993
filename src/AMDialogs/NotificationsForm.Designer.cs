namespace BraviDor.UI.Controls.AMDialogs
{
    partial class NotificationsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listViewNotifications = new Telerik.WinControls.UI.RadListView();
            this.btnMarkAllAsRead = new Telerik.WinControls.UI.RadButton();
            this.btnClearAll = new Telerik.WinControls.UI.RadButton();
            this.panelMain = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.listViewNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMarkAllAsRead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClearAll)).BeginInit();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // listViewNotifications
            // 
            this.listViewNotifications.AllowEdit = false;
            this.listViewNotifications.AllowRemove = false;
            this.listViewNotifications.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewNotifications.FullRowSelect = false;
            this.listViewNotifications.ItemSize = new System.Drawing.Size(262, 10);
            this.listViewNotifications.Location = new System.Drawing.Point(0, 0);
            this.listViewNotifications.Name = "listViewNotifications";
            this.listViewNotifications.Size = new System.Drawing.Size(231, 118);
            this.listViewNotifications.TabIndex = 0;
            this.listViewNotifications.ViewType = Telerik.WinControls.UI.ListViewType.IconsView;
            this.listViewNotifications.VisualItemCreating += new Telerik.WinControls.UI.ListViewVisualItemCreatingEventHandler(this.ListViewNotifications_VisualItemCreating);
            // 
            // btnMarkAllAsRead
            // 
            this.btnMarkAllAsRead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMarkAllAsRead.Location = new System.Drawing.Point(3, 295);
            this.btnMarkAllAsRead.Name = "btnMarkAllAsRead";
            this.btnMarkAllAsRead.Size = new System.Drawing.Size(95, 24);
            this.btnMarkAllAsRead.TabIndex = 1;
            this.btnMarkAllAsRead.Text = "Mark all as read";
            this.btnMarkAllAsRead.Click += new System.EventHandler(this.buttonMarkAllAsRead_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearAll.Location = new System.Drawing.Point(133, 295);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(95, 24);
            this.btnClearAll.TabIndex = 2;
            this.btnClearAll.Text = "Clear all";
            this.btnClearAll.Click += new System.EventHandler(this.buttonClearAll_Click);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.Controls.Add(this.btnMarkAllAsRead);
            this.panelMain.Controls.Add(this.listViewNotifications);
            this.panelMain.Controls.Add(this.btnClearAll);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(1, 1);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(231, 322);
            this.panelMain.TabIndex = 0;
            // 
            // NotificationsForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.ClientSize = new System.Drawing.Size(233, 324);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NotificationsForm";
            this.Padding = new System.Windows.Forms.Padding(1);
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "NotificationsForm";
            ((System.ComponentModel.ISupportInitialize)(this.listViewNotifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMarkAllAsRead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClearAll)).EndInit();
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadListView listViewNotifications;
        private Telerik.WinControls.UI.RadButton btnMarkAllAsRead;
        private Telerik.WinControls.UI.RadButton btnClearAll;
        private System.Windows.Forms.Panel panelMain;
    }
}
