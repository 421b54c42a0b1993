using System;
using BraviDor.UI.Controls.SettingValueControls;

namespace BraviDor.UI.Controls.VariableControls
{
    partial class ActiveDirectoryObjectVariableControl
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
            this.activeDirectoryObjectValueControl = new ActiveDirectoryObjectValueControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.activeDirectoryObjectValueControl);
            // 
            // activeDirectoryObjectValueControl
            // 
            this.activeDirectoryObjectValueControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activeDirectoryObjectValueControl.Location = new System.Drawing.Point(0, 0);
            this.activeDirectoryObjectValueControl.Name = "activeDirectoryObjectValueControl";
            this.activeDirectoryObjectValueControl.Size = new System.Drawing.Size(407, 26);
            this.activeDirectoryObjectValueControl.TabIndex = 0;
            this.activeDirectoryObjectValueControl.Value = null;
            this.activeDirectoryObjectValueControl.Changed += new System.EventHandler(this.ActiveDirectoryObjectValueControlChanged);
            // 
            // ActiveDirectoryObjectVariableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ActiveDirectoryObjectVariableControl";
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        private ActiveDirectoryObjectValueControl activeDirectoryObjectValueControl;





    }
}
