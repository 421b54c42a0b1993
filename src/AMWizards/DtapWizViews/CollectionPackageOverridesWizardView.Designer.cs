namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
	partial class CollectionPackageOverridesWizardView
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.packagesPanel = new Telerik.WinControls.UI.RadPanel();
			this.amObjectListViewControl1 = new AMObjectListViewControl();
			this.packageSettingsPanel = new Telerik.WinControls.UI.RadPanel();
			this.packageSettingsContainer = new Telerik.WinControls.UI.RadPanel();
			this.packageSettingsLabel = new Telerik.WinControls.UI.RadLabel();
			this.panelLoading = new Telerik.WinControls.UI.RadPanel();
			this.labelLoading = new Telerik.WinControls.UI.RadLabel();
			((System.ComponentModel.ISupportInitialize)(this.packagesPanel)).BeginInit();
			this.packagesPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.packageSettingsPanel)).BeginInit();
			this.packageSettingsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.packageSettingsContainer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.packageSettingsLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLoading)).BeginInit();
			this.panelLoading.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.labelLoading)).BeginInit();
			this.SuspendLayout();
			// 
			// packagesPanel
			// 
			this.packagesPanel.Controls.Add(this.amObjectListViewControl1);
			this.packagesPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.packagesPanel.Location = new System.Drawing.Point(0, 0);
			this.packagesPanel.Name = "packagesPanel";
			this.packagesPanel.Padding = new System.Windows.Forms.Padding(1, 1, 3, 1);
			this.packagesPanel.Size = new System.Drawing.Size(166, 699);
			this.packagesPanel.TabIndex = 0;
			((Telerik.WinControls.UI.RadPanelElement)(this.packagesPanel.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(1, 1, 3, 1);
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.packagesPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// amObjectListViewControl1
			// 
			this.amObjectListViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.amObjectListViewControl1.Location = new System.Drawing.Point(1, 1);
			this.amObjectListViewControl1.Name = "amObjectListViewControl1";
			this.amObjectListViewControl1.ObjectList = null;
			this.amObjectListViewControl1.ShowTitle = true;
			this.amObjectListViewControl1.Size = new System.Drawing.Size(162, 697);
			this.amObjectListViewControl1.TabIndex = 0;
			this.amObjectListViewControl1.Title = "Select object:";
			this.amObjectListViewControl1.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
			// 
			// packageSettingsPanel
			// 
			this.packageSettingsPanel.Controls.Add(this.packageSettingsContainer);
			this.packageSettingsPanel.Controls.Add(this.packageSettingsLabel);
			this.packageSettingsPanel.Controls.Add(this.panelLoading);
			this.packageSettingsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.packageSettingsPanel.Location = new System.Drawing.Point(166, 0);
			this.packageSettingsPanel.Name = "packageSettingsPanel";
			this.packageSettingsPanel.Padding = new System.Windows.Forms.Padding(3, 1, 1, 1);
			this.packageSettingsPanel.Size = new System.Drawing.Size(1081, 699);
			this.packageSettingsPanel.TabIndex = 1;
			((Telerik.WinControls.UI.RadPanelElement)(this.packageSettingsPanel.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(3, 1, 1, 1);
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.packageSettingsPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// packageSettingsContainer
			// 
			this.packageSettingsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.packageSettingsContainer.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
			this.packageSettingsContainer.Location = new System.Drawing.Point(3, 22);
			this.packageSettingsContainer.Name = "packageSettingsContainer";
			this.packageSettingsContainer.Size = new System.Drawing.Size(1077, 676);
			this.packageSettingsContainer.TabIndex = 3;
			this.packageSettingsContainer.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// packageSettingsLabel
			// 
			this.packageSettingsLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.packageSettingsLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
			this.packageSettingsLabel.Location = new System.Drawing.Point(3, 1);
			this.packageSettingsLabel.Name = "packageSettingsLabel";
			this.packageSettingsLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.packageSettingsLabel.Size = new System.Drawing.Size(107, 21);
			this.packageSettingsLabel.TabIndex = 2;
			this.packageSettingsLabel.Text = "Package settings:";
			// 
			// panelLoading
			// 
			this.panelLoading.Controls.Add(this.labelLoading);
			this.panelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLoading.Location = new System.Drawing.Point(3, 1);
			this.panelLoading.Name = "panelLoading";
			this.panelLoading.Size = new System.Drawing.Size(1077, 697);
			this.panelLoading.TabIndex = 4;
			// 
			// labelLoading
			// 
			this.labelLoading.Location = new System.Drawing.Point(3, 27);
			this.labelLoading.Name = "labelLoading";
			this.labelLoading.Padding = new System.Windows.Forms.Padding(5);
			this.labelLoading.Size = new System.Drawing.Size(64, 28);
			this.labelLoading.TabIndex = 1;
			this.labelLoading.Text = "Loading...";
			// 
			// CollectionPackageOverridesWizardView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.packageSettingsPanel);
			this.Controls.Add(this.packagesPanel);
			this.Name = "CollectionPackageOverridesWizardView";
			this.Size = new System.Drawing.Size(1247, 699);
			((System.ComponentModel.ISupportInitialize)(this.packagesPanel)).EndInit();
			this.packagesPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.packageSettingsPanel)).EndInit();
			this.packageSettingsPanel.ResumeLayout(false);
			this.packageSettingsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.packageSettingsContainer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.packageSettingsLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLoading)).EndInit();
			this.panelLoading.ResumeLayout(false);
			this.panelLoading.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.labelLoading)).EndInit();
			this.ResumeLayout(false);
		}

		private Telerik.WinControls.UI.RadPanel packagesPanel;
		private Telerik.WinControls.UI.RadPanel packageSettingsPanel;
		private Telerik.WinControls.UI.RadLabel packageSettingsLabel;
		private Telerik.WinControls.UI.RadPanel packageSettingsContainer;
		private AMObjectListViewControl amObjectListViewControl1;
		private Telerik.WinControls.UI.RadPanel panelLoading;
		private Telerik.WinControls.UI.RadLabel labelLoading;
	}
}
