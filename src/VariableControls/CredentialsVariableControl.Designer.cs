using BraviDor.UI.Controls.SettingValueControls;

namespace BraviDor.UI.Controls.VariableControls
{
    partial class CredentialsVariableControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.credentialsValue = new CredentialsSettingValueControl();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.credentialsValue);
            // 
            // credentialsValue
            // 
            this.credentialsValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.credentialsValue.Location = new System.Drawing.Point(0, 0);
            this.credentialsValue.Name = "credentialsValue";
            this.credentialsValue.Size = new System.Drawing.Size(404, 26);
            this.credentialsValue.TabIndex = 0;
            this.credentialsValue.Value = null;
            this.credentialsValue.Changed += new System.EventHandler(this.CredentialsValueChanged);
            // 
            // CredentialsVariableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CredentialsVariableControl";
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CredentialsSettingValueControl credentialsValue;
    }
}
