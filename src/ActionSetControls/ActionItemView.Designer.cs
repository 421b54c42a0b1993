namespace BraviDor.UI.Controls.ActionSetControls
{
    partial class ActionItemView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.panelName = new Telerik.WinControls.UI.RadPanel();
            this.textBoxName = new Telerik.WinControls.UI.RadTextBox();
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.panelDescription = new Telerik.WinControls.UI.RadPanel();
            this.textBoxDescription = new Telerik.WinControls.UI.RadTextBox();
            this.labelDescription = new Telerik.WinControls.UI.RadLabel();
            this.panelEnable = new Telerik.WinControls.UI.RadPanel();
            this.labelEnable = new Telerik.WinControls.UI.RadLabel();
            this.panelProperties = new Telerik.WinControls.UI.RadPanel();
            this.labelPropeties = new Telerik.WinControls.UI.RadLabel();
            this.panelContent = new Telerik.WinControls.UI.RadPanel();
            this.boolControlEnabled = new BraviDor.UI.Controls.SettingValueControls.BoolSettingValueControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelName)).BeginInit();
            this.panelName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelDescription)).BeginInit();
            this.panelDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelEnable)).BeginInit();
            this.panelEnable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelProperties)).BeginInit();
            this.panelProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPropeties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.SuspendLayout();
            // 
            // panelName
            // 
            this.panelName.Controls.Add(this.textBoxName);
            this.panelName.Controls.Add(this.labelName);
            this.panelName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelName.Location = new System.Drawing.Point(0, 0);
            this.panelName.Name = "panelName";
            this.panelName.Size = new System.Drawing.Size(400, 56);
            this.panelName.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelName.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // textBoxName
            // 
            this.textBoxName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.textBoxName.Location = new System.Drawing.Point(10, 30);
            this.textBoxName.MaximumSize = new System.Drawing.Size(185, 22);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.RootElement.MaxSize = new System.Drawing.Size(185, 22);
            this.textBoxName.Size = new System.Drawing.Size(185, 21);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new System.EventHandler(this.VariableControlChanged);
            // 
            // labelName
            // 
            this.labelName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelName.Location = new System.Drawing.Point(7, 6);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(41, 19);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            // 
            // panelDescription
            // 
            this.panelDescription.Controls.Add(this.textBoxDescription);
            this.panelDescription.Controls.Add(this.labelDescription);
            this.panelDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDescription.Location = new System.Drawing.Point(0, 56);
            this.panelDescription.Name = "panelDescription";
            this.panelDescription.Size = new System.Drawing.Size(400, 90);
            this.panelDescription.TabIndex = 2;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelDescription.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.AutoSize = false;
            this.textBoxDescription.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.textBoxDescription.Location = new System.Drawing.Point(10, 30);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(380, 56);
            this.textBoxDescription.TabIndex = 1;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.VariableControlChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelDescription.Location = new System.Drawing.Point(7, 6);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(73, 19);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "Description";
            // 
            // panelEnable
            // 
            this.panelEnable.Controls.Add(this.boolControlEnabled);
            this.panelEnable.Controls.Add(this.labelEnable);
            this.panelEnable.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEnable.Location = new System.Drawing.Point(0, 146);
            this.panelEnable.Name = "panelEnable";
            this.panelEnable.Size = new System.Drawing.Size(400, 58);
            this.panelEnable.TabIndex = 3;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelEnable.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // labelEnable
            // 
            this.labelEnable.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelEnable.Location = new System.Drawing.Point(7, 6);
            this.labelEnable.Name = "labelEnable";
            this.labelEnable.Size = new System.Drawing.Size(75, 19);
            this.labelEnable.TabIndex = 0;
            this.labelEnable.Text = "Enable Item";
            // 
            // panelProperties
            // 
            this.panelProperties.Controls.Add(this.labelPropeties);
            this.panelProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProperties.Location = new System.Drawing.Point(0, 204);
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
            this.labelPropeties.Size = new System.Drawing.Size(66, 19);
            this.labelPropeties.TabIndex = 0;
            this.labelPropeties.Text = "Properties";
            // 
            // panelContent
            // 
            this.panelContent.AutoScroll = true;
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 231);
            this.panelContent.Name = "panelContent";
            this.panelContent.Padding = new System.Windows.Forms.Padding(7, 0, 10, 0);
            this.panelContent.Size = new System.Drawing.Size(400, 269);
            this.panelContent.TabIndex = 4;
            ((Telerik.WinControls.UI.RadPanelElement)(this.panelContent.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(7, 0, 10, 0);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // boolControlEnabled
            // 
            this.boolControlEnabled.BackColor = System.Drawing.Color.White;
            this.boolControlEnabled.Location = new System.Drawing.Point(10, 30);
            this.boolControlEnabled.Name = "boolControlEnabled";
            this.boolControlEnabled.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.boolControlEnabled.Size = new System.Drawing.Size(380, 26);
            this.boolControlEnabled.TabIndex = 1;
            this.boolControlEnabled.Value = true;
            this.boolControlEnabled.Changed += new System.EventHandler(this.VariableControlChanged);
            // 
            // ActionItemView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelProperties);
            this.Controls.Add(this.panelEnable);
            this.Controls.Add(this.panelDescription);
            this.Controls.Add(this.panelName);
            this.Name = "ActionItemView";
            this.Size = new System.Drawing.Size(400, 500);
            ((System.ComponentModel.ISupportInitialize)(this.panelName)).EndInit();
            this.panelName.ResumeLayout(false);
            this.panelName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelDescription)).EndInit();
            this.panelDescription.ResumeLayout(false);
            this.panelDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelEnable)).EndInit();
            this.panelEnable.ResumeLayout(false);
            this.panelEnable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelProperties)).EndInit();
            this.panelProperties.ResumeLayout(false);
            this.panelProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPropeties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.ResumeLayout(false);
        }

        private Telerik.WinControls.UI.RadPanel panelName;
        private Telerik.WinControls.UI.RadPanel panelDescription;
        private Telerik.WinControls.UI.RadTextBox textBoxName;
        private Telerik.WinControls.UI.RadLabel labelName;
        private Telerik.WinControls.UI.RadTextBox textBoxDescription;
        private Telerik.WinControls.UI.RadLabel labelDescription;
        private Telerik.WinControls.UI.RadPanel panelEnable;
        private BraviDor.UI.Controls.SettingValueControls.BoolSettingValueControl boolControlEnabled;
        private Telerik.WinControls.UI.RadLabel labelEnable;
        private Telerik.WinControls.UI.RadPanel panelProperties;
        private Telerik.WinControls.UI.RadLabel labelPropeties;
        private Telerik.WinControls.UI.RadPanel panelContent;
    }
}
