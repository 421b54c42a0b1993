namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    partial class ReviewView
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
            this.labelLine = new System.Windows.Forms.Label();
            this.richTextBoxContents = new ExRichTextBox();
            this.SuspendLayout();
            // 
            // labelLine
            // 
            this.labelLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.labelLine.Location = new System.Drawing.Point(13, 718);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(1474, 2);
            this.labelLine.TabIndex = 17;
            // 
            // richTextBoxContents
            // 
            this.richTextBoxContents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxContents.BackColor = System.Drawing.Color.White;
            this.richTextBoxContents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxContents.HiglightColor = RtfColor.White;
            this.richTextBoxContents.Location = new System.Drawing.Point(13, 3);
            this.richTextBoxContents.Name = "richTextBoxContents";
            this.richTextBoxContents.ReadOnly = true;
            this.richTextBoxContents.Size = new System.Drawing.Size(1489, 712);
            this.richTextBoxContents.TabIndex = 0;
            this.richTextBoxContents.Text = "";
            this.richTextBoxContents.TextColor = RtfColor.Black;
            // 
            // ReviewView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.richTextBoxContents);
            this.Controls.Add(this.labelLine);
            this.Name = "ReviewView";
            this.Size = new System.Drawing.Size(1502, 720);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelLine;
        private ExRichTextBox richTextBoxContents;
    }
}
