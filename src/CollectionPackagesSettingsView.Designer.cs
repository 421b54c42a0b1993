namespace BraviDor.UI.Controls
{
    partial class CollectionPackagesSettingsView
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panelContent = new Telerik.WinControls.UI.RadPanel();
            this.panelSettingsContainer = new Telerik.WinControls.UI.RadPanel();
            this.panelSettings = new Telerik.WinControls.UI.RadPanel();
            this.panelPackages = new Telerik.WinControls.UI.RadPanel();
            this.listViewPackages = new Telerik.WinControls.UI.RadListView();
            this.labelSelectPackage = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSettingsContainer)).BeginInit();
            this.panelSettingsContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelPackages)).BeginInit();
            this.panelPackages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewPackages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSelectPackage)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.BackColor = System.Drawing.Color.White;
            this.panelContent.Controls.Add(this.panelSettingsContainer);
            this.panelContent.Controls.Add(this.panelPackages);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(10, 8);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(754, 536);
            this.panelContent.TabIndex = 0;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // panelSettingsContainer
            // 
            this.panelSettingsContainer.Controls.Add(this.panelSettings);
            this.panelSettingsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSettingsContainer.Location = new System.Drawing.Point(200, 0);
            this.panelSettingsContainer.Name = "panelSettingsContainer";
            this.panelSettingsContainer.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panelSettingsContainer.RootElement.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panelSettingsContainer.Size = new System.Drawing.Size(554, 536);
            this.panelSettingsContainer.TabIndex = 4;
            ((Telerik.WinControls.UI.RadPanelElement)(this.panelSettingsContainer.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelSettingsContainer.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // panelSettings
            // 
            this.panelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSettings.Location = new System.Drawing.Point(5, 0);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Padding = new System.Windows.Forms.Padding(5);
            this.panelSettings.RootElement.Padding = new System.Windows.Forms.Padding(5);
            this.panelSettings.Size = new System.Drawing.Size(549, 536);
            this.panelSettings.TabIndex = 3;
            ((Telerik.WinControls.UI.RadPanelElement)(this.panelSettings.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(5);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelSettings.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // panelPackages
            // 
            this.panelPackages.Controls.Add(this.listViewPackages);
            this.panelPackages.Controls.Add(this.labelSelectPackage);
            this.panelPackages.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPackages.Location = new System.Drawing.Point(0, 0);
            this.panelPackages.Name = "panelPackages";
            this.panelPackages.Size = new System.Drawing.Size(200, 536);
            this.panelPackages.TabIndex = 3;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelPackages.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // listViewPackages
            // 
            this.listViewPackages.AllowColumnReorder = false;
            this.listViewPackages.AllowColumnResize = false;
            this.listViewPackages.AllowEdit = false;
            this.listViewPackages.AllowRemove = false;
            this.listViewPackages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPackages.Location = new System.Drawing.Point(0, 21);
            this.listViewPackages.Name = "listViewPackages";
            this.listViewPackages.Size = new System.Drawing.Size(200, 515);
            this.listViewPackages.TabIndex = 4;
            // 
            // labelSelectPackage
            // 
            this.labelSelectPackage.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSelectPackage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelSelectPackage.Location = new System.Drawing.Point(0, 0);
            this.labelSelectPackage.Name = "labelSelectPackage";
            this.labelSelectPackage.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.labelSelectPackage.RootElement.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.labelSelectPackage.Size = new System.Drawing.Size(96, 21);
            this.labelSelectPackage.TabIndex = 0;
            this.labelSelectPackage.Text = "Select package:";
            // 
            // CollectionPackagesSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelContent);
            this.Name = "CollectionPackagesSettingsView";
            this.Padding = new System.Windows.Forms.Padding(10, 8, 0, 8);
            this.Size = new System.Drawing.Size(764, 552);
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelSettingsContainer)).EndInit();
            this.panelSettingsContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelPackages)).EndInit();
            this.panelPackages.ResumeLayout(false);
            this.panelPackages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewPackages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSelectPackage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadPanel panelContent;
        private Telerik.WinControls.UI.RadPanel panelPackages;
        private Telerik.WinControls.UI.RadListView listViewPackages;
        private Telerik.WinControls.UI.RadLabel labelSelectPackage;
        private Telerik.WinControls.UI.RadPanel panelSettingsContainer;
        private Telerik.WinControls.UI.RadPanel panelSettings;
    }
}
