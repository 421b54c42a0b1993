namespace BraviDor.UI.Controls.ActionSetControls
{
    partial class ActionSetView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelName = new Telerik.WinControls.UI.RadPanel();
            this.stringSettingValueControlName = new BraviDor.UI.Controls.SettingValueControls.StringSettingValueControl();
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.panelEnable = new Telerik.WinControls.UI.RadPanel();
            this.boolControlEnabled = new BraviDor.UI.Controls.SettingValueControls.BoolSettingValueControl();
            this.labelEnable = new Telerik.WinControls.UI.RadLabel();
            this.panelProperties = new Telerik.WinControls.UI.RadPanel();
            this.labelPropeties = new Telerik.WinControls.UI.RadLabel();
            this.panelContent = new Telerik.WinControls.UI.RadPanel();
            this.linkLabelFilters = new System.Windows.Forms.LinkLabel();
            this.buttonFilter = new Telerik.WinControls.UI.RadButton();
            this.labelFilterExpression = new Telerik.WinControls.UI.RadLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelName)).BeginInit();
            this.panelName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelEnable)).BeginInit();
            this.panelEnable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelProperties)).BeginInit();
            this.panelProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPropeties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFilterExpression)).BeginInit();
            this.SuspendLayout();
            // 
            // panelName
            // 
            this.panelName.Controls.Add(this.stringSettingValueControlName);
            this.panelName.Controls.Add(this.labelName);
            this.panelName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelName.Location = new System.Drawing.Point(0, 0);
            this.panelName.Name = "panelName";
            this.panelName.Size = new System.Drawing.Size(400, 55);
            this.panelName.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelName.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // stringSettingValueControlName
            // 
            this.stringSettingValueControlName.BackColor = System.Drawing.Color.White;
            this.stringSettingValueControlName.Location = new System.Drawing.Point(8, 28);
            this.stringSettingValueControlName.Name = "stringSettingValueControlName";
            this.stringSettingValueControlName.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.stringSettingValueControlName.Size = new System.Drawing.Size(185, 26);
            this.stringSettingValueControlName.TabIndex = 2;
            this.stringSettingValueControlName.Value = null;
            this.stringSettingValueControlName.Changed += new System.EventHandler(this.VariableControlChanged);
            // 
            // labelName
            // 
            this.labelName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelName.Location = new System.Drawing.Point(8, 4);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(41, 19);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            // 
            // panelEnable
            // 
            this.panelEnable.Controls.Add(this.boolControlEnabled);
            this.panelEnable.Controls.Add(this.labelEnable);
            this.panelEnable.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEnable.Location = new System.Drawing.Point(0, 55);
            this.panelEnable.Name = "panelEnable";
            this.panelEnable.Size = new System.Drawing.Size(400, 57);
            this.panelEnable.TabIndex = 3;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelEnable.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // boolControlEnabled
            // 
            this.boolControlEnabled.BackColor = System.Drawing.Color.White;
            this.boolControlEnabled.Location = new System.Drawing.Point(10, 30);
            this.boolControlEnabled.Name = "boolControlEnabled";
            this.boolControlEnabled.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.boolControlEnabled.Size = new System.Drawing.Size(380, 26);
            this.boolControlEnabled.TabIndex = 2;
            this.boolControlEnabled.Value = true;
            this.boolControlEnabled.Changed += new System.EventHandler(this.VariableControlChanged);
            // 
            // labelEnable
            // 
            this.labelEnable.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelEnable.Location = new System.Drawing.Point(7, 6);
            this.labelEnable.Name = "labelEnable";
            this.labelEnable.Size = new System.Drawing.Size(67, 19);
            this.labelEnable.TabIndex = 1;
            this.labelEnable.Text = "Enable Set";
            // 
            // panelProperties
            // 
            this.panelProperties.Controls.Add(this.labelPropeties);
            this.panelProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProperties.Location = new System.Drawing.Point(0, 112);
            this.panelProperties.Name = "panelProperties";
            this.panelProperties.Size = new System.Drawing.Size(400, 27);
            this.panelProperties.TabIndex = 4;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelProperties.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // labelPropeties
            // 
            this.labelPropeties.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelPropeties.Location = new System.Drawing.Point(7, 6);
            this.labelPropeties.Name = "labelPropeties";
            this.labelPropeties.Size = new System.Drawing.Size(42, 19);
            this.labelPropeties.TabIndex = 3;
            this.labelPropeties.Text = "Filters";
            // 
            // panelContent
            // 
            this.panelContent.AutoScroll = true;
            this.panelContent.Controls.Add(this.linkLabelFilters);
            this.panelContent.Controls.Add(this.buttonFilter);
            this.panelContent.Controls.Add(this.labelFilterExpression);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 139);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(400, 361);
            this.panelContent.TabIndex = 5;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // linkLabelFilters
            // 
            this.linkLabelFilters.AutoSize = true;
            this.linkLabelFilters.Location = new System.Drawing.Point(7, 7);
            this.linkLabelFilters.MaximumSize = new System.Drawing.Size(350, 350);
            this.linkLabelFilters.Name = "linkLabelFilters";
            this.linkLabelFilters.Size = new System.Drawing.Size(59, 13);
            this.linkLabelFilters.TabIndex = 2;
            this.linkLabelFilters.TabStop = true;
            this.linkLabelFilters.Text = "linkLabel1";
            this.linkLabelFilters.Visible = false;
            this.linkLabelFilters.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFilters_LinkClicked);
            // 
            // buttonFilter
            // 
            this.buttonFilter.Image = global::BraviDor.UI.Controls.Properties.Resources.Filter;
            this.buttonFilter.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonFilter.Location = new System.Drawing.Point(10, 3);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.buttonFilter.Size = new System.Drawing.Size(22, 22);
            this.buttonFilter.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buttonFilter, "Manage Filters");
            this.buttonFilter.Click += new System.EventHandler(this.ButtonFilterClick);
            // 
            // labelFilterExpression
            // 
            this.labelFilterExpression.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelFilterExpression.Location = new System.Drawing.Point(40, 4);
            this.labelFilterExpression.Name = "labelFilterExpression";
            this.labelFilterExpression.Size = new System.Drawing.Size(156, 19);
            this.labelFilterExpression.TabIndex = 0;
            this.labelFilterExpression.Text = "Use Filter button to modify.";
            // 
            // ActionSetView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelProperties);
            this.Controls.Add(this.panelEnable);
            this.Controls.Add(this.panelName);
            this.Name = "ActionSetView";
            this.Size = new System.Drawing.Size(400, 500);
            ((System.ComponentModel.ISupportInitialize)(this.panelName)).EndInit();
            this.panelName.ResumeLayout(false);
            this.panelName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelEnable)).EndInit();
            this.panelEnable.ResumeLayout(false);
            this.panelEnable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelProperties)).EndInit();
            this.panelProperties.ResumeLayout(false);
            this.panelProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPropeties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFilterExpression)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadPanel panelName;
        private Telerik.WinControls.UI.RadLabel labelName;
        private Telerik.WinControls.UI.RadPanel panelEnable;
        private BraviDor.UI.Controls.SettingValueControls.BoolSettingValueControl boolControlEnabled;
        private Telerik.WinControls.UI.RadLabel labelEnable;
        private Telerik.WinControls.UI.RadPanel panelProperties;
        private Telerik.WinControls.UI.RadLabel labelPropeties;
        private Telerik.WinControls.UI.RadPanel panelContent;
        private Telerik.WinControls.UI.RadButton buttonFilter;
        private Telerik.WinControls.UI.RadLabel labelFilterExpression;
        private BraviDor.UI.Controls.SettingValueControls.StringSettingValueControl stringSettingValueControlName;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.LinkLabel linkLabelFilters;
    }
}
