namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    partial class BpExportProgressWizardPage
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
            this.amProgressControl1 = new AMProgressControl();
            this.contentsPanel = new Telerik.WinControls.UI.RadPanel();
            this.detailsLabel = new Telerik.WinControls.UI.RadLabel();
            this.statusConstantLabel = new Telerik.WinControls.UI.RadLabel();
            this.statusUpdateStageLabel = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).BeginInit();
            this.contentsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusConstantLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusUpdateStageLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // amProgressControl1
            // 
            this.amProgressControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.amProgressControl1.ConstantLabel = null;
            this.amProgressControl1.Location = new System.Drawing.Point(24, 73);
            this.amProgressControl1.Name = "amProgressControl1";
            this.amProgressControl1.ShowPercentage = false;
            this.amProgressControl1.Size = new System.Drawing.Size(499, 35);
            this.amProgressControl1.TabIndex = 0;
            // 
            // contentsPanel
            // 
            this.contentsPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.contentsPanel.Controls.Add(this.detailsLabel);
            this.contentsPanel.Controls.Add(this.statusConstantLabel);
            this.contentsPanel.Controls.Add(this.amProgressControl1);
            this.contentsPanel.Controls.Add(this.statusUpdateStageLabel);
            this.contentsPanel.Location = new System.Drawing.Point(479, 235);
            this.contentsPanel.Name = "contentsPanel";
            this.contentsPanel.Size = new System.Drawing.Size(544, 167);
            this.contentsPanel.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.contentsPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // detailsLabel
            // 
            this.detailsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.detailsLabel.ForeColor = System.Drawing.Color.DimGray;
            this.detailsLabel.Location = new System.Drawing.Point(24, 114);
            this.detailsLabel.Name = "detailsLabel";
            this.detailsLabel.Size = new System.Drawing.Size(161, 18);
            this.detailsLabel.TabIndex = 3;
            this.detailsLabel.Text = "Compressing: ...";
            // 
            // statusConstantLabel
            // 
            this.statusConstantLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.statusConstantLabel.ForeColor = System.Drawing.Color.FromArgb(43, 87, 154);
            this.statusConstantLabel.Location = new System.Drawing.Point(24, 37);
            this.statusConstantLabel.Name = "statusConstantLabel";
            this.statusConstantLabel.Size = new System.Drawing.Size(39, 18);
            this.statusConstantLabel.TabIndex = 1;
            this.statusConstantLabel.Text = "Status:";
            // 
            // statusUpdateStageLabel
            // 
            this.statusUpdateStageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.statusUpdateStageLabel.ForeColor = System.Drawing.Color.DimGray;
            this.statusUpdateStageLabel.Location = new System.Drawing.Point(83, 37);
            this.statusUpdateStageLabel.Name = "statusUpdateStageLabel";
            this.statusUpdateStageLabel.Size = new System.Drawing.Size(56, 18);
            this.statusUpdateStageLabel.TabIndex = 2;
            this.statusUpdateStageLabel.Text = "Working...";
            // 
            // BpExportProgressWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.contentsPanel);
            this.Name = "BpExportProgressWizardPage";
            this.Size = new System.Drawing.Size(1502, 637);
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).EndInit();
            this.contentsPanel.ResumeLayout(false);
            this.contentsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusConstantLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusUpdateStageLabel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AMProgressControl amProgressControl1;
        private Telerik.WinControls.UI.RadPanel contentsPanel;
        private Telerik.WinControls.UI.RadLabel statusUpdateStageLabel;
        private Telerik.WinControls.UI.RadLabel statusConstantLabel;
        private Telerik.WinControls.UI.RadLabel detailsLabel;
    }
}
