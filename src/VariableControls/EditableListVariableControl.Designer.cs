using BraviDor.UI.Controls.SettingValueControls;

namespace BraviDor.UI.Controls.VariableControls
{
    partial class EditableListVariableControl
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
            this.editableListValue = new EditableListSettingValueControl();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.editableListValue);
            // 
            // editableListValue
            // 
            this.editableListValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editableListValue.Location = new System.Drawing.Point(0, 0);
            this.editableListValue.Name = "editableListValue";
            this.editableListValue.Size = new System.Drawing.Size(404, 100);
            this.editableListValue.TabIndex = 0;
            this.editableListValue.Changed += new System.EventHandler(this.ListValueChanged);
            // 
            // EditableListVariableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Size = new System.Drawing.Size(this.Width, 100);
            this.Name = "EditableListVariableControl";
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private EditableListSettingValueControl editableListValue;

    }
}
