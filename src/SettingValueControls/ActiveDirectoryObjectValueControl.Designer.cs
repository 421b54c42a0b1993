namespace BraviDor.UI.Controls.SettingValueControls
{
	partial class ActiveDirectoryObjectValueControl
	{
		private System.ComponentModel.IContainer components;
		private Telerik.WinControls.UI.RadPanel panelButtons;
		private Telerik.WinControls.UI.RadPanel panelValue;
		private Telerik.WinControls.UI.RadTextBox textBoxValue;
		private Telerik.WinControls.UI.RadButton buttonBrowse;
		private System.Windows.Forms.ToolTip toolTip1;
		private Telerik.WinControls.UI.RadPanel panelObjects;
		private Telerik.WinControls.UI.RadToggleButton toggleButtonGroups;
		private Telerik.WinControls.UI.RadToggleButton toggleButtonUsers;
		private Telerik.WinControls.UI.RadToggleButton toggleButtonComputers;
		
		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelButtons = new Telerik.WinControls.UI.RadPanel();
			this.buttonBrowse = new Telerik.WinControls.UI.RadButton();
			this.panelValue = new Telerik.WinControls.UI.RadPanel();
			this.textBoxValue = new Telerik.WinControls.UI.RadTextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toggleButtonUsers = new Telerik.WinControls.UI.RadToggleButton();
			this.toggleButtonGroups = new Telerik.WinControls.UI.RadToggleButton();
			this.toggleButtonComputers = new Telerik.WinControls.UI.RadToggleButton();
			this.panelObjects = new Telerik.WinControls.UI.RadPanel();
			((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
			this.panelButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelValue)).BeginInit();
			this.panelValue.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textBoxValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toggleButtonUsers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toggleButtonGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toggleButtonComputers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelObjects)).BeginInit();
			this.panelObjects.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonBrowse);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelButtons.Location = new System.Drawing.Point(396, 0);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.panelButtons.Size = new System.Drawing.Size(32, 26);
			this.panelButtons.TabIndex = 1;
			((Telerik.WinControls.UI.RadPanelElement)(this.panelButtons.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelButtons.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Image = BraviDor.UI.Controls.Properties.Resources.active_directory_browse;
			this.buttonBrowse.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonBrowse.Location = new System.Drawing.Point(3, 1);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(22, 22);
			this.buttonBrowse.TabIndex = 1;
			this.toolTip1.SetToolTip(this.buttonBrowse, "Open Active Directory object picker");
			this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowseClick);
			// 
			// panelValue
			// 
			this.panelValue.Controls.Add(this.textBoxValue);
			this.panelValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelValue.Location = new System.Drawing.Point(0, 0);
			this.panelValue.Name = "panelValue";
			this.panelValue.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.panelValue.Size = new System.Drawing.Size(396, 26);
			this.panelValue.TabIndex = 0;
			((Telerik.WinControls.UI.RadPanelElement)(this.panelValue.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelValue.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// textBoxValue
			// 
			this.textBoxValue.AutoSize = false;
			this.textBoxValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxValue.Location = new System.Drawing.Point(0, 1);
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.ReadOnly = true;
			this.textBoxValue.Size = new System.Drawing.Size(396, 22);
			this.textBoxValue.TabIndex = 0;
			this.textBoxValue.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.TextBoxValueToolTipTextNeeded);
			// 
			// toggleButtonUsers
			// 
			this.toggleButtonUsers.Image = BraviDor.UI.Controls.Properties.Resources.user;
			this.toggleButtonUsers.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.toggleButtonUsers.Location = new System.Drawing.Point(1, 1);
			this.toggleButtonUsers.Name = "toggleButtonUsers";
			this.toggleButtonUsers.Size = new System.Drawing.Size(22, 22);
			this.toggleButtonUsers.TabIndex = 2;
			this.toolTip1.SetToolTip(this.toggleButtonUsers, "Allow to search and select users in the Active Directory object picker dialog");
			this.toggleButtonUsers.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ToggleButtonUsersToggleStateChanged);
			// 
			// toggleButtonGroups
			// 
			this.toggleButtonGroups.Image = BraviDor.UI.Controls.Properties.Resources.users;
			this.toggleButtonGroups.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.toggleButtonGroups.Location = new System.Drawing.Point(29, 1);
			this.toggleButtonGroups.Name = "toggleButtonGroups";
			this.toggleButtonGroups.Size = new System.Drawing.Size(22, 22);
			this.toggleButtonGroups.TabIndex = 3;
			this.toolTip1.SetToolTip(this.toggleButtonGroups, "Allow to search and select groups in the Active Directory object picker dialog");
			this.toggleButtonGroups.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ToggleButtonGroupsToggleStateChanged);
			// 
			// toggleButtonComputers
			// 
			this.toggleButtonComputers.Image = BraviDor.UI.Controls.Properties.Resources.computers;
			this.toggleButtonComputers.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.toggleButtonComputers.Location = new System.Drawing.Point(57, 1);
			this.toggleButtonComputers.Name = "toggleButtonComputers";
			this.toggleButtonComputers.Size = new System.Drawing.Size(22, 22);
			this.toggleButtonComputers.TabIndex = 4;
			this.toolTip1.SetToolTip(this.toggleButtonComputers, "Allow to search and select computers in the Active Directory object picker dialog");
			this.toggleButtonComputers.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ToggleButtonComputersToggleStateChanged);
			// 
			// panelObjects
			// 
			this.panelObjects.Controls.Add(this.toggleButtonComputers);
			this.panelObjects.Controls.Add(this.toggleButtonGroups);
			this.panelObjects.Controls.Add(this.toggleButtonUsers);
			this.panelObjects.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelObjects.Location = new System.Drawing.Point(428, 0);
			this.panelObjects.Name = "panelObjects";
			this.panelObjects.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.panelObjects.Size = new System.Drawing.Size(80, 26);
			this.panelObjects.TabIndex = 3;
			this.panelObjects.Visible = false;
			((Telerik.WinControls.UI.RadPanelElement)(this.panelObjects.GetChildAt(0))).Text = "";
			((Telerik.WinControls.UI.RadPanelElement)(this.panelObjects.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelObjects.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// ActiveDirectoryObjectValueControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.panelValue);
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.panelObjects);
			this.Name = "ActiveDirectoryObjectValueControl";
			this.Size = new System.Drawing.Size(508, 26);
			((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
			this.panelButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelValue)).EndInit();
			this.panelValue.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.textBoxValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toggleButtonUsers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toggleButtonGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toggleButtonComputers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelObjects)).EndInit();
			this.panelObjects.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
