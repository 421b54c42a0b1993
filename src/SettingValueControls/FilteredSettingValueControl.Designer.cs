namespace BraviDor.UI.Controls.SettingValueControls
{
    partial class FilteredSettingValueControl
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

        #region Telerik.WinControls Generated Code

        /// <summary> 
        /// Required method for Telerik.WinControls Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFilterMessage = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.labelFilterMessage)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFilterMessage
            // 
            this.labelFilterMessage.AutoSize = false;
            this.labelFilterMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFilterMessage.Location = new System.Drawing.Point(0, 0);
            this.labelFilterMessage.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelFilterMessage.Name = "labelFilterMessage";
            this.labelFilterMessage.Size = new System.Drawing.Size(357, 26);
            this.labelFilterMessage.TabIndex = 0;
            this.labelFilterMessage.Text = "This value is filtered.";
            this.labelFilterMessage.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFilterMessage.TextWrap = false;
            // 
            // FilteredSettingValueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelFilterMessage);
            this.Name = "FilteredSettingValueControl";
            this.Size = new System.Drawing.Size(357, 26);
            ((System.ComponentModel.ISupportInitialize)(this.labelFilterMessage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadLabel labelFilterMessage;
    }
}
