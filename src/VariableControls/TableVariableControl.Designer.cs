namespace BraviDor.UI.Controls.VariableControls
{
    partial class TableVariableControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tableSettingValueControl = new BraviDor.UI.Controls.SettingValueControls.TableSettingValueControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.tableSettingValueControl);
            // 
            // tableSettingValueControl
            // 
            this.tableSettingValueControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableSettingValueControl.Location = new System.Drawing.Point(0, 0);
            this.tableSettingValueControl.Name = "tableSettingValueControl";
            this.tableSettingValueControl.Size = new System.Drawing.Size(407, 26);
            this.tableSettingValueControl.TabIndex = 0;
            this.tableSettingValueControl.Value = null;
            // 
            // TableVariableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "TableVariableControl";
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BraviDor.UI.Controls.SettingValueControls.TableSettingValueControl tableSettingValueControl;
    }
}
