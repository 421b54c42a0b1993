namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    partial class BpExportReviewWizardPage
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
            this.richTextBoxContents = new ExRichTextBox();
            this.SuspendLayout();
            // 
            // richTextBoxContents
            // 
            this.richTextBoxContents.BackColor = System.Drawing.Color.White;
            this.richTextBoxContents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxContents.HiglightColor = RtfColor.White;
            this.richTextBoxContents.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxContents.Name = "richTextBoxContents";
            this.richTextBoxContents.ReadOnly = true;
            this.richTextBoxContents.Size = new System.Drawing.Size(1502, 637);
            this.richTextBoxContents.TabIndex = 0;
            this.richTextBoxContents.Text = "";
            this.richTextBoxContents.TextColor = RtfColor.Black;
            // 
            // BpExportReviewWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.richTextBoxContents);
            this.Name = "BpExportReviewWizardPage";
            this.Size = new System.Drawing.Size(1502, 637);
            this.ResumeLayout(false);

        }

        #endregion

        private ExRichTextBox richTextBoxContents;
    }
}
