namespace BraviDor.UI.Controls
{
    partial class AMTextInputDialog2Rows
    {
        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the content sof this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.firstLabel = new Telerik.WinControls.UI.RadLabel();
            this.secondLabel = new Telerik.WinControls.UI.RadLabel();
            this.securityGroupTextBox = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.inputTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroupTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // inputTextBox
            // 
            this.inputTextBox.Location = new System.Drawing.Point(8, 28);
            this.inputTextBox.Size = new System.Drawing.Size(250, 20);
            this.inputTextBox.TabIndex = 0;
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.securityGroupTextBox);
            this.panelContent.Controls.Add(this.secondLabel);
            this.panelContent.Controls.Add(this.firstLabel);
            this.panelContent.Size = new System.Drawing.Size(263, 111);
            this.panelContent.Controls.SetChildIndex(this.inputTextBox, 0);
            this.panelContent.Controls.SetChildIndex(this.firstLabel, 0);
            this.panelContent.Controls.SetChildIndex(this.secondLabel, 0);
            this.panelContent.Controls.SetChildIndex(this.securityGroupTextBox, 0);
            // 
            // firstLabel
            // 
            this.firstLabel.Location = new System.Drawing.Point(5, 7);
            this.firstLabel.Name = "radLabel1";
            this.firstLabel.Size = new System.Drawing.Size(135, 18);
            this.firstLabel.Text = "User targeted layer name:";
            // 
            // secondLabel
            // 
            this.secondLabel.Location = new System.Drawing.Point(5, 57);
            this.secondLabel.Name = "radLabel2";
            this.secondLabel.Size = new System.Drawing.Size(179, 18);
            this.secondLabel.Text = "User targeted layer security group:";
            // 
            // securityGroupTextBox
            // 
            this.securityGroupTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.securityGroupTextBox.Location = new System.Drawing.Point(8, 81);
            this.securityGroupTextBox.Name = "securityGroupTextBox";
            this.securityGroupTextBox.Size = new System.Drawing.Size(250, 20);
            this.securityGroupTextBox.TabIndex = 1;
            // 
            // AMTextInputDialog2Rows
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(263, 143);
            this.Name = "AMTextInputDialog2Rows";
            this.RootElement.ApplyShapeToControl = true;
            ((System.ComponentModel.ISupportInitialize)(this.inputTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroupTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadLabel firstLabel;
        private Telerik.WinControls.UI.RadTextBox securityGroupTextBox;
        private Telerik.WinControls.UI.RadLabel secondLabel;
    }
}
