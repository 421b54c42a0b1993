namespace BraviDor.UI.Controls.VariableControls
{
    partial class PasswordVariableControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.passwordValue = new BraviDor.UI.Controls.SettingValueControls.PasswordSettingValueControl();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // passwordValue
            // 
            this.passwordValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.passwordValue.Location = new System.Drawing.Point(0, 0);
            this.passwordValue.Name = "passwordValue";
            this.passwordValue.Size = new System.Drawing.Size(404, 26);
            this.passwordValue.TabIndex = 0;
            this.passwordValue.Value = null;
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.passwordValue);
            // 
            // PasswordVariableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BraviDor.UI.Controls.SettingValueControls.PasswordSettingValueControl passwordValue;
    }
}
