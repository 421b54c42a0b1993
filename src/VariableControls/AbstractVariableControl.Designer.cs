namespace BraviDor.UI.Controls.VariableControls
{
    partial class AbstractVariableControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelName = new Telerik.WinControls.UI.RadPanel();
            this.labelFriendlyName = new Telerik.WinControls.UI.RadLabel();
            this.panelControls = new Telerik.WinControls.UI.RadPanel();
            this.buttonFilters = new Telerik.WinControls.UI.RadButton();
            this.panelContent = new Telerik.WinControls.UI.RadPanel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.filteredSettingValueControl = new BraviDor.UI.Controls.SettingValueControls.FilteredSettingValueControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelName)).BeginInit();
            this.panelName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelFriendlyName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControls)).BeginInit();
            this.panelControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.SuspendLayout();
            // 
            // panelName
            // 
            this.panelName.BackColor = System.Drawing.Color.White;
            this.panelName.Controls.Add(this.labelFriendlyName);
            this.panelName.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelName.Location = new System.Drawing.Point(0, 0);
            this.panelName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panelName.Name = "panelName";
            this.panelName.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.panelName.Size = new System.Drawing.Size(212, 30);
            this.panelName.TabIndex = 0;
            this.panelName.TabStop = false;
            ((Telerik.WinControls.UI.RadPanelElement)(this.panelName.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelName.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // labelFriendlyName
            // 
            this.labelFriendlyName.AutoSize = false;
            this.labelFriendlyName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFriendlyName.Location = new System.Drawing.Point(6, 0);
            this.labelFriendlyName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.labelFriendlyName.MinimumSize = new System.Drawing.Size(205, 30);
            this.labelFriendlyName.Name = "labelFriendlyName";
            this.labelFriendlyName.RootElement.MinSize = new System.Drawing.Size(205, 30);
            this.labelFriendlyName.Size = new System.Drawing.Size(205, 30);
            this.labelFriendlyName.TabIndex = 0;
            this.labelFriendlyName.Text = "Variable Friendly Name";
            this.labelFriendlyName.TextWrap = false;
            // 
            // panelControls
            // 
            this.panelControls.BackColor = System.Drawing.Color.White;
            this.panelControls.Controls.Add(this.buttonFilters);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControls.Location = new System.Drawing.Point(687, 0);
            this.panelControls.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(40, 30);
            this.panelControls.TabIndex = 3;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelControls.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // buttonFilters
            // 
            this.buttonFilters.ForeColor = System.Drawing.Color.Black;
            this.buttonFilters.Image = global::BraviDor.UI.Controls.Properties.Resources.Filter;
            this.buttonFilters.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonFilters.Location = new System.Drawing.Point(6, 1);
            this.buttonFilters.Name = "buttonFilters";
            this.buttonFilters.Size = new System.Drawing.Size(25, 24);
            this.buttonFilters.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buttonFilters, "Manage Filters");
            this.buttonFilters.Click += new System.EventHandler(this.ButtonFiltersClick);
            // 
            // panelContent
            // 
            this.panelContent.BackColor = System.Drawing.Color.White;
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(212, 0);
            this.panelContent.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(475, 30);
            this.panelContent.TabIndex = 2;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // filteredSettingValueControl
            // 
            this.filteredSettingValueControl.BackColor = System.Drawing.Color.White;
            this.filteredSettingValueControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filteredSettingValueControl.Location = new System.Drawing.Point(212, 0);
            this.filteredSettingValueControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.filteredSettingValueControl.Name = "filteredSettingValueControl";
            this.filteredSettingValueControl.Size = new System.Drawing.Size(475, 30);
            this.filteredSettingValueControl.TabIndex = 3;
            // 
            // AbstractVariableControl
            // 
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.filteredSettingValueControl);
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panelName);
            this.Name = "AbstractVariableControl";
            this.Size = new System.Drawing.Size(727, 30);
            ((System.ComponentModel.ISupportInitialize)(this.panelName)).EndInit();
            this.panelName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.labelFriendlyName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControls)).EndInit();
            this.panelControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonFilters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadPanel panelName;
        private Telerik.WinControls.UI.RadLabel labelFriendlyName;
        private Telerik.WinControls.UI.RadPanel panelControls;
        private Telerik.WinControls.UI.RadButton buttonFilters;
        protected Telerik.WinControls.UI.RadPanel panelContent;
        private System.Windows.Forms.ToolTip toolTip1;
        private BraviDor.UI.Controls.SettingValueControls.FilteredSettingValueControl filteredSettingValueControl;
    }
}
