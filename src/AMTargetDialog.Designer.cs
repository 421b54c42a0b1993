namespace BraviDor.UI.Controls
{
    partial class AMTargetDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Telerik.WinControls.UI.RadLabel radNameLabel;
        private Telerik.WinControls.UI.RadTextBox startMenuTextBox;
        private Telerik.WinControls.UI.RadTextBox nameTextBox;
        private Telerik.WinControls.UI.RadLabel radStartMenuLabel;
        private Telerik.WinControls.UI.RadTextBox iconTextBox;
        private Telerik.WinControls.UI.RadLabel radIconLabel;
        private SettingValueControls.FolderSettingValueControl workDirSettingValueControl;
        private Telerik.WinControls.UI.RadLabel radWorkDirLabel;
        private Telerik.WinControls.UI.RadLabel radTargetLabel;
        private SettingValueControls.FileSettingValueControl targetFileSettingValueControl1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AMTargetDialog));
            this.radNameLabel = new Telerik.WinControls.UI.RadLabel();
            this.nameTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.iconTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.radIconLabel = new Telerik.WinControls.UI.RadLabel();
            this.startMenuTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.radStartMenuLabel = new Telerik.WinControls.UI.RadLabel();
            this.targetFileSettingValueControl1 = new BraviDor.UI.Controls.SettingValueControls.FileSettingValueControl();
            this.radTargetLabel = new Telerik.WinControls.UI.RadLabel();
            this.radWorkDirLabel = new Telerik.WinControls.UI.RadLabel();
            this.workDirSettingValueControl = new BraviDor.UI.Controls.SettingValueControls.FolderSettingValueControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radNameLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radIconLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startMenuTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStartMenuLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTargetLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWorkDirLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.workDirSettingValueControl);
            this.panelContent.Controls.Add(this.radWorkDirLabel);
            this.panelContent.Controls.Add(this.radTargetLabel);
            this.panelContent.Controls.Add(this.targetFileSettingValueControl1);
            this.panelContent.Controls.Add(this.startMenuTextBox);
            this.panelContent.Controls.Add(this.nameTextBox);
            this.panelContent.Controls.Add(this.radStartMenuLabel);
            this.panelContent.Controls.Add(this.iconTextBox);
            this.panelContent.Controls.Add(this.radNameLabel);
            this.panelContent.Controls.Add(this.radIconLabel);
            this.panelContent.Size = new System.Drawing.Size(299, 279);
            // 
            // radNameLabel
            //
            this.radNameLabel.Location = new System.Drawing.Point(12, 12);
            this.radNameLabel.Name = "radNameLabel";
            this.radNameLabel.Size = new System.Drawing.Size(36, 18);
            this.radNameLabel.TabIndex = 0;
            this.radNameLabel.Text = "Name";
            // 
            // nameTextBox
            //
            this.nameTextBox.Location = new System.Drawing.Point(12, 36);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(270, 20);
            this.nameTextBox.TabIndex = 1;
            this.nameTextBox.TabStop = false;
            // 
            // iconTextBox
            //
            this.iconTextBox.Location = new System.Drawing.Point(12, 86);
            this.iconTextBox.Name = "iconTextBox";
            this.iconTextBox.Size = new System.Drawing.Size(270, 20);
            this.iconTextBox.TabIndex = 3;
            this.iconTextBox.TabStop = false;
            // 
            // radIconLabel
            //
            this.radIconLabel.Location = new System.Drawing.Point(12, 62);
            this.radIconLabel.Name = "radIconLabel";
            this.radIconLabel.Size = new System.Drawing.Size(27, 18);
            this.radIconLabel.TabIndex = 2;
            this.radIconLabel.Text = "Icon";
            // 
            // startMenuTextBox
            //
            this.startMenuTextBox.Location = new System.Drawing.Point(12, 136);
            this.startMenuTextBox.Name = "startMenuTextBox";
            this.startMenuTextBox.Size = new System.Drawing.Size(270, 20);
            this.startMenuTextBox.TabIndex = 5;
            this.startMenuTextBox.TabStop = false;
            // 
            // radStartMenuLabel
            //
            this.radStartMenuLabel.Location = new System.Drawing.Point(12, 112);
            this.radStartMenuLabel.Name = "radStartMenuLabel";
            this.radStartMenuLabel.Size = new System.Drawing.Size(107, 18);
            this.radStartMenuLabel.TabIndex = 4;
            this.radStartMenuLabel.Text = "Start Menu Location";
            // 
            // targetFileSettingValueControl1
            // 
            this.targetFileSettingValueControl1.Location = new System.Drawing.Point(12, 186);
            this.targetFileSettingValueControl1.Name = "targetFileSettingValueControl1";
            this.targetFileSettingValueControl1.Path = "";
            this.targetFileSettingValueControl1.Size = new System.Drawing.Size(277, 26);
            this.targetFileSettingValueControl1.TabIndex = 6;
            this.targetFileSettingValueControl1.Value = ((BraviDor.Data.Types.File)(resources.GetObject("targetFileSettingValueControl1.Value")));
            // 
            // radTargetLabel
            // 
            this.radTargetLabel.Location = new System.Drawing.Point(12, 162);
            this.radTargetLabel.Name = "radTargetLabel";
            this.radTargetLabel.Size = new System.Drawing.Size(38, 18);
            this.radTargetLabel.TabIndex = 5;
            this.radTargetLabel.Text = "Target";
            // 
            // radWorkDirLabel
            // 
            this.radWorkDirLabel.Location = new System.Drawing.Point(12, 218);
            this.radWorkDirLabel.Name = "radWorkDirLabel";
            this.radWorkDirLabel.Size = new System.Drawing.Size(82, 18);
            this.radWorkDirLabel.TabIndex = 6;
            this.radWorkDirLabel.Text = "Work Directory";
            // 
            // workDirSettingValueControl
            // 
            this.workDirSettingValueControl.Location = new System.Drawing.Point(12, 242);
            this.workDirSettingValueControl.Name = "workDirSettingValueControl";
            this.workDirSettingValueControl.Size = new System.Drawing.Size(277, 26);
            this.workDirSettingValueControl.TabIndex = 7;
            this.workDirSettingValueControl.Value = ((BraviDor.Data.Types.Folder)(resources.GetObject("workDirSettingValueControl.Value")));
            // 
            // AMTargetDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(299, 311);
            this.Name = "AMTargetDialog";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "AMTargetDialog";
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radNameLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radIconLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startMenuTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStartMenuLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTargetLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWorkDirLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
