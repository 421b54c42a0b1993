namespace BraviDor.UI.Controls
{
    partial class CustomPackageSettingsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.label3 = new Telerik.WinControls.UI.RadLabel();
            this.label2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.lblDescription = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radSpinEditorDisplayOrder = new Telerik.WinControls.UI.RadSpinEditor();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.pageViewSettings = new Telerik.WinControls.UI.RadPageView();
            this.pageViewPage1 = new Telerik.WinControls.UI.RadPageViewPage();
            this.panelSpacer = new Telerik.WinControls.UI.RadPanel();
            this.panelMainControls = new System.Windows.Forms.Panel();
            this.panelValue = new Telerik.WinControls.UI.RadPanel();
            this.textBoxLongName = new Telerik.WinControls.UI.RadTextBox();
            this.textBoxShortName = new Telerik.WinControls.UI.RadTextBox();
            this.comboBoxType = new Telerik.WinControls.UI.RadDropDownList();
            this.pageViewPage2 = new Telerik.WinControls.UI.RadPageViewPage();
            this.textBoxDescription = new Telerik.WinControls.UI.RadTextBoxControl();
            this.dropDownGroup = new Telerik.WinControls.UI.RadDropDownList();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            this.label2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDescription)).BeginInit();
            this.lblDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSpinEditorDisplayOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            this.radLabel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageViewSettings)).BeginInit();
            this.pageViewSettings.SuspendLayout();
            this.pageViewPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSpacer)).BeginInit();
            this.panelMainControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLongName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxShortName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxType)).BeginInit();
            this.pageViewPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownGroup)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.panel1);
            this.panelContent.Size = new System.Drawing.Size(469, 189);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.label3.Location = new System.Drawing.Point(1, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 19);
            this.label3.TabIndex = 5;
            this.label3.Text = "Value";
            this.toolTip.SetToolTip(this.label3, "Setting value can not be left blank.");
            // 
            // label2
            // 
            this.label2.Controls.Add(this.radLabel1);
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.label2.Location = new System.Drawing.Point(1, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 19);
            this.label2.TabIndex = 4;
            this.label2.Text = "Variable Name";
            this.toolTip.SetToolTip(this.label2, "Setting name used in scripts. Can not contain spaces.");
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radLabel1.Location = new System.Drawing.Point(3, 24);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(89, 19);
            this.radLabel1.TabIndex = 6;
            this.radLabel1.Text = "Display Group";
            this.toolTip.SetToolTip(this.radLabel1, "Determines in which group the setting is displayed");
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.label1.Location = new System.Drawing.Point(1, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 19);
            this.label1.TabIndex = 3;
            this.label1.Text = "Display Name";
            this.toolTip.SetToolTip(this.label1, "Setting display name. Can contain spaces.");
            // 
            // radLabel4
            // 
            this.radLabel4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radLabel4.Location = new System.Drawing.Point(3, 9);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(124, 19);
            this.radLabel4.TabIndex = 7;
            this.radLabel4.Text = "Select a setting type";
            this.toolTip.SetToolTip(this.radLabel4, "Setting display name. Can contain spaces.");
            // 
            // lblDescription
            // 
            this.lblDescription.Controls.Add(this.radLabel7);
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.lblDescription.Location = new System.Drawing.Point(3, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(73, 19);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "Description";
            this.toolTip.SetToolTip(this.lblDescription, "Setting name used in scripts. Can not contain spaces.");
            // 
            // radLabel7
            // 
            this.radLabel7.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radLabel7.Location = new System.Drawing.Point(3, 24);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(89, 19);
            this.radLabel7.TabIndex = 6;
            this.radLabel7.Text = "Display Group";
            this.toolTip.SetToolTip(this.radLabel7, "Determines in which group the setting is displayed");
            // 
            // radSpinEditorDisplayOrder
            // 
            this.radSpinEditorDisplayOrder.Location = new System.Drawing.Point(134, 119);
            this.radSpinEditorDisplayOrder.Name = "radSpinEditorDisplayOrder";
            this.radSpinEditorDisplayOrder.RootElement.StretchVertically = true;
            this.radSpinEditorDisplayOrder.Size = new System.Drawing.Size(50, 20);
            this.radSpinEditorDisplayOrder.TabIndex = 11;
            this.radSpinEditorDisplayOrder.TabStop = false;
            this.radSpinEditorDisplayOrder.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.radSpinEditorDisplayOrder, "Variable with lowest (except 0) value will be on top");
            // 
            // radLabel5
            // 
            this.radLabel5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radLabel5.Location = new System.Drawing.Point(3, 120);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(86, 19);
            this.radLabel5.TabIndex = 12;
            this.radLabel5.Text = "Display Order";
            this.toolTip.SetToolTip(this.radLabel5, "Setting value can not be left blank.");
            // 
            // radLabel2
            // 
            this.radLabel2.Controls.Add(this.radLabel3);
            this.radLabel2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radLabel2.Location = new System.Drawing.Point(3, 94);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(89, 19);
            this.radLabel2.TabIndex = 13;
            this.radLabel2.Text = "Display Group";
            this.toolTip.SetToolTip(this.radLabel2, "Determines in which group the setting is displayed");
            // 
            // radLabel3
            // 
            this.radLabel3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radLabel3.Location = new System.Drawing.Point(3, 24);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(89, 19);
            this.radLabel3.TabIndex = 6;
            this.radLabel3.Text = "Display Group";
            this.toolTip.SetToolTip(this.radLabel3, "Determines in which group the setting is displayed");
            // 
            // pageViewSettings
            // 
            this.pageViewSettings.Controls.Add(this.pageViewPage1);
            this.pageViewSettings.Controls.Add(this.pageViewPage2);
            this.pageViewSettings.DefaultPage = this.pageViewPage1;
            this.pageViewSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageViewSettings.Location = new System.Drawing.Point(0, 3);
            this.pageViewSettings.Name = "pageViewSettings";
            this.pageViewSettings.SelectedPage = this.pageViewPage1;
            this.pageViewSettings.Size = new System.Drawing.Size(469, 185);
            this.pageViewSettings.TabIndex = 10;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.pageViewSettings.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.Scroll;
            // 
            // pageViewPage1
            // 
            this.pageViewPage1.Controls.Add(this.panelSpacer);
            this.pageViewPage1.Controls.Add(this.panelMainControls);
            this.pageViewPage1.Controls.Add(this.radLabel4);
            this.pageViewPage1.Controls.Add(this.comboBoxType);
            this.pageViewPage1.ItemSize = new System.Drawing.SizeF(55F, 28F);
            this.pageViewPage1.Location = new System.Drawing.Point(10, 37);
            this.pageViewPage1.Name = "pageViewPage1";
            this.pageViewPage1.Size = new System.Drawing.Size(448, 137);
            this.pageViewPage1.Text = "General";
            // 
            // panelSpacer
            // 
            this.panelSpacer.BackColor = System.Drawing.Color.LightGray;
            this.panelSpacer.Location = new System.Drawing.Point(-2, 36);
            this.panelSpacer.Name = "panelSpacer";
            this.panelSpacer.Size = new System.Drawing.Size(475, 1);
            this.panelSpacer.TabIndex = 5;
            // 
            // panelMainControls
            // 
            this.panelMainControls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMainControls.Controls.Add(this.label1);
            this.panelMainControls.Controls.Add(this.label2);
            this.panelMainControls.Controls.Add(this.label3);
            this.panelMainControls.Controls.Add(this.panelValue);
            this.panelMainControls.Controls.Add(this.textBoxLongName);
            this.panelMainControls.Controls.Add(this.textBoxShortName);
            this.panelMainControls.Location = new System.Drawing.Point(3, 46);
            this.panelMainControls.Name = "panelMainControls";
            this.panelMainControls.Size = new System.Drawing.Size(442, 91);
            this.panelMainControls.TabIndex = 9;
            // 
            // panelValue
            // 
            this.panelValue.Location = new System.Drawing.Point(131, 62);
            this.panelValue.Name = "panelValue";
            this.panelValue.Size = new System.Drawing.Size(282, 23);
            this.panelValue.TabIndex = 5;
            // 
            // textBoxLongName
            // 
            this.textBoxLongName.Font = new System.Drawing.Font("Segoe UI", 9.25F);
            this.textBoxLongName.Location = new System.Drawing.Point(131, 6);
            this.textBoxLongName.Name = "textBoxLongName";
            this.textBoxLongName.Size = new System.Drawing.Size(282, 22);
            this.textBoxLongName.TabIndex = 1;
            this.textBoxLongName.WordWrap = false;
            // 
            // textBoxShortName
            // 
            this.textBoxShortName.Font = new System.Drawing.Font("Segoe UI", 9.25F);
            this.textBoxShortName.Location = new System.Drawing.Point(131, 34);
            this.textBoxShortName.Name = "textBoxShortName";
            this.textBoxShortName.Size = new System.Drawing.Size(282, 22);
            this.textBoxShortName.TabIndex = 2;
            this.textBoxShortName.WordWrap = false;
            this.textBoxShortName.TextChanged += new System.EventHandler(this.TextBoxShortNameTextChanged);
            // 
            // comboBoxType
            // 
            this.comboBoxType.AllowShowFocusCues = false;
            this.comboBoxType.AutoCompleteDisplayMember = null;
            this.comboBoxType.AutoCompleteValueMember = null;
            this.comboBoxType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(134, 8);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(147, 20);
            this.comboBoxType.TabIndex = 6;
            // 
            // pageViewPage2
            // 
            this.pageViewPage2.Controls.Add(this.lblDescription);
            this.pageViewPage2.Controls.Add(this.textBoxDescription);
            this.pageViewPage2.Controls.Add(this.dropDownGroup);
            this.pageViewPage2.Controls.Add(this.radSpinEditorDisplayOrder);
            this.pageViewPage2.Controls.Add(this.radLabel5);
            this.pageViewPage2.Controls.Add(this.radLabel2);
            this.pageViewPage2.ItemSize = new System.Drawing.SizeF(66F, 28F);
            this.pageViewPage2.Location = new System.Drawing.Point(10, 37);
            this.pageViewPage2.Name = "pageViewPage2";
            this.pageViewPage2.Size = new System.Drawing.Size(448, 141);
            this.pageViewPage2.Text = "Advanced";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.AcceptsReturn = true;
            this.textBoxDescription.Font = new System.Drawing.Font("Segoe UI", 9.25F);
            this.textBoxDescription.Location = new System.Drawing.Point(134, 6);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(282, 79);
            this.textBoxDescription.TabIndex = 8;
            // 
            // dropDownGroup
            // 
            this.dropDownGroup.AllowShowFocusCues = false;
            this.dropDownGroup.AutoCompleteDisplayMember = null;
            this.dropDownGroup.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.dropDownGroup.AutoCompleteValueMember = null;
            this.dropDownGroup.AutoSize = false;
            this.dropDownGroup.Location = new System.Drawing.Point(134, 91);
            this.dropDownGroup.Name = "dropDownGroup";
            this.dropDownGroup.Size = new System.Drawing.Size(282, 22);
            this.dropDownGroup.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pageViewSettings);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 1);
            this.panel1.Size = new System.Drawing.Size(469, 189);
            this.panel1.TabIndex = 11;
            // 
            // CustomPackageSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(469, 221);
            this.Name = "CustomPackageSettingsDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Add new Custom Setting";
            this.Load += new System.EventHandler(this.CustomPackageSettingsDialogLoad);
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            this.label2.ResumeLayout(false);
            this.label2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDescription)).EndInit();
            this.lblDescription.ResumeLayout(false);
            this.lblDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSpinEditorDisplayOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            this.radLabel2.ResumeLayout(false);
            this.radLabel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageViewSettings)).EndInit();
            this.pageViewSettings.ResumeLayout(false);
            this.pageViewPage1.ResumeLayout(false);
            this.pageViewPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSpacer)).EndInit();
            this.panelMainControls.ResumeLayout(false);
            this.panelMainControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLongName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxShortName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxType)).EndInit();
            this.pageViewPage2.ResumeLayout(false);
            this.pageViewPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownGroup)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private Telerik.WinControls.UI.RadPageView pageViewSettings;
        private Telerik.WinControls.UI.RadPageViewPage pageViewPage1;
        private Telerik.WinControls.UI.RadPageViewPage pageViewPage2;
        private Telerik.WinControls.UI.RadPanel panelSpacer;
        private System.Windows.Forms.Panel panelMainControls;
        private Telerik.WinControls.UI.RadLabel label1;
        private Telerik.WinControls.UI.RadLabel label2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel label3;
        private Telerik.WinControls.UI.RadPanel panelValue;
        private Telerik.WinControls.UI.RadTextBox textBoxLongName;
        private Telerik.WinControls.UI.RadTextBox textBoxShortName;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadDropDownList comboBoxType;
        private Telerik.WinControls.UI.RadLabel lblDescription;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadTextBoxControl textBoxDescription;
        private Telerik.WinControls.UI.RadDropDownList dropDownGroup;
        private Telerik.WinControls.UI.RadSpinEditor radSpinEditorDisplayOrder;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private System.Windows.Forms.Panel panel1;
    }
}
