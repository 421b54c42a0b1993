namespace BraviDor.UI.Controls.SettingValueControls
{
	using Telerik.WinControls;
	using Telerik.WinControls.UI;
	using Telerik.WinControls.UI.Listview;
	using Telerik.WinControls.Data;
	using Telerik.WinControls.Themes;
	using Telerik.WinControls.Enumerations;
	using Telerik.WinControls.Layouts;
	using Telerik.WinControls.UI.Commands;
	using Telerik.WinControls.UI.Primitives;

    partial class GroupSettingValueControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadTextBox suffixTextBox;
        private Telerik.WinControls.UI.RadDropDownList comboBoxValue;
        private Telerik.WinControls.UI.RadTextBox nameTextBox;
        private Telerik.WinControls.UI.RadTextBox prefixTextBox;
        private Telerik.WinControls.UI.RadPanel radPanelCombo;
        private Telerik.WinControls.UI.RadPanel radPanelTextBoxes;
        private Telerik.WinControls.UI.RadPanel radPanelPrefix;
        private Telerik.WinControls.UI.RadPanel radPanelSuffix;

		[System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.suffixTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.comboBoxValue = new Telerik.WinControls.UI.RadDropDownList();
            this.nameTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.prefixTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.radPanelCombo = new Telerik.WinControls.UI.RadPanel();
            this.radPanelTextBoxes = new Telerik.WinControls.UI.RadPanel();
            this.radPanelSuffix = new Telerik.WinControls.UI.RadPanel();
            this.radPanelPrefix = new Telerik.WinControls.UI.RadPanel();
            ((System.ComponentModel.ISupportInitialize)(this.suffixTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelCombo)).BeginInit();
            this.radPanelCombo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelTextBoxes)).BeginInit();
            this.radPanelTextBoxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelSuffix)).BeginInit();
            this.radPanelSuffix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelPrefix)).BeginInit();
            this.radPanelPrefix.SuspendLayout();
            this.SuspendLayout();
            // 
            // suffixTextBox
            // 
            this.suffixTextBox.AutoSize = false;
            this.suffixTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.suffixTextBox.Location = new System.Drawing.Point(0, 0);
            this.suffixTextBox.MaximumSize = new System.Drawing.Size(0, 22);
            this.suffixTextBox.Name = "suffixTextBox";
            this.suffixTextBox.RootElement.MaxSize = new System.Drawing.Size(0, 22);
            this.suffixTextBox.Size = new System.Drawing.Size(47, 22);
            this.suffixTextBox.TabIndex = 2;
            // 
            // comboBoxValue
            // 
            this.comboBoxValue.BackColor = System.Drawing.Color.White;
            this.comboBoxValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxValue.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboBoxValue.Location = new System.Drawing.Point(0, 0);
            this.comboBoxValue.MaximumSize = new System.Drawing.Size(0, 22);
            this.comboBoxValue.MinimumSize = new System.Drawing.Size(100, 22);
            this.comboBoxValue.Name = "comboBoxValue";
            this.comboBoxValue.RootElement.MaxSize = new System.Drawing.Size(0, 22);
            this.comboBoxValue.RootElement.MinSize = new System.Drawing.Size(100, 22);
            this.comboBoxValue.Size = new System.Drawing.Size(101, 22);
            this.comboBoxValue.TabIndex = 3;
            // 
            // nameTextBox
            // 
            this.nameTextBox.AutoSize = false;
            this.nameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameTextBox.Location = new System.Drawing.Point(49, 0);
            this.nameTextBox.MaximumSize = new System.Drawing.Size(0, 22);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.RootElement.MaxSize = new System.Drawing.Size(0, 22);
            this.nameTextBox.Size = new System.Drawing.Size(177, 22);
            this.nameTextBox.TabIndex = 1;
            // 
            // prefixTextBox
            // 
            this.prefixTextBox.AutoSize = false;
            this.prefixTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prefixTextBox.Location = new System.Drawing.Point(0, 0);
            this.prefixTextBox.MaximumSize = new System.Drawing.Size(0, 22);
            this.prefixTextBox.Name = "prefixTextBox";
            this.prefixTextBox.RootElement.MaxSize = new System.Drawing.Size(0, 22);
            this.prefixTextBox.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.prefixTextBox.Size = new System.Drawing.Size(49, 22);
            this.prefixTextBox.TabIndex = 0;
            // 
            // radPanelCombo
            // 
            this.radPanelCombo.Controls.Add(this.comboBoxValue);
            this.radPanelCombo.Dock = System.Windows.Forms.DockStyle.Right;
            this.radPanelCombo.Location = new System.Drawing.Point(273, 1);
            this.radPanelCombo.Name = "radPanelCombo";
            this.radPanelCombo.Size = new System.Drawing.Size(101, 25);
            this.radPanelCombo.TabIndex = 1;
            this.radPanelCombo.Text = "radPanel1";
            ((Telerik.WinControls.UI.RadPanelElement)(this.radPanelCombo.GetChildAt(0))).Text = "radPanel1";
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelCombo.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // radPanelTextBoxes
            // 
            this.radPanelTextBoxes.Controls.Add(this.nameTextBox);
            this.radPanelTextBoxes.Controls.Add(this.radPanelSuffix);
            this.radPanelTextBoxes.Controls.Add(this.radPanelPrefix);
            this.radPanelTextBoxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanelTextBoxes.Location = new System.Drawing.Point(0, 1);
            this.radPanelTextBoxes.Name = "radPanelTextBoxes";
            this.radPanelTextBoxes.Size = new System.Drawing.Size(273, 25);
            this.radPanelTextBoxes.TabIndex = 0;
            this.radPanelTextBoxes.Text = "radPanel2";
            ((Telerik.WinControls.UI.RadPanelElement)(this.radPanelTextBoxes.GetChildAt(0))).Text = "radPanel2";
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelTextBoxes.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // radPanelSuffix
            // 
            this.radPanelSuffix.Controls.Add(this.suffixTextBox);
            this.radPanelSuffix.Dock = System.Windows.Forms.DockStyle.Right;
            this.radPanelSuffix.Location = new System.Drawing.Point(226, 0);
            this.radPanelSuffix.Name = "radPanelSuffix";
            this.radPanelSuffix.Size = new System.Drawing.Size(47, 25);
            this.radPanelSuffix.TabIndex = 2;
            this.radPanelSuffix.Text = "radPanel2";
            ((Telerik.WinControls.UI.RadPanelElement)(this.radPanelSuffix.GetChildAt(0))).Text = "radPanel2";
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelSuffix.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // radPanelPrefix
            // 
            this.radPanelPrefix.Controls.Add(this.prefixTextBox);
            this.radPanelPrefix.Dock = System.Windows.Forms.DockStyle.Left;
            this.radPanelPrefix.Location = new System.Drawing.Point(0, 0);
            this.radPanelPrefix.Name = "radPanelPrefix";
            this.radPanelPrefix.Size = new System.Drawing.Size(49, 25);
            this.radPanelPrefix.TabIndex = 3;
            this.radPanelPrefix.Text = "radPanel1";
            ((Telerik.WinControls.UI.RadPanelElement)(this.radPanelPrefix.GetChildAt(0))).Text = "radPanel1";
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelPrefix.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // GroupSettingValueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.radPanelTextBoxes);
            this.Controls.Add(this.radPanelCombo);
            this.Name = "GroupSettingValueControl";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.Size = new System.Drawing.Size(374, 26);
            ((System.ComponentModel.ISupportInitialize)(this.suffixTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelCombo)).EndInit();
            this.radPanelCombo.ResumeLayout(false);
            this.radPanelCombo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelTextBoxes)).EndInit();
            this.radPanelTextBoxes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanelSuffix)).EndInit();
            this.radPanelSuffix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanelPrefix)).EndInit();
            this.radPanelPrefix.ResumeLayout(false);
            this.ResumeLayout(false);

        }
	}
}
