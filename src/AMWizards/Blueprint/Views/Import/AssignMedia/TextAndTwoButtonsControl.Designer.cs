namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import.AssignMedia
{
    partial class TextAndTwoButtonsControl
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
            this.contentsPanel = new Telerik.WinControls.UI.RadPanel();
            this.imagePanel = new Telerik.WinControls.UI.RadPanel();
            this.imageLabel = new Telerik.WinControls.UI.RadLabel();
            this.buttonsPanel = new Telerik.WinControls.UI.RadPanel();
            this.rightButton = new Telerik.WinControls.UI.RadButton();
            this.leftButton = new Telerik.WinControls.UI.RadButton();
            this.nameLabel = new Telerik.WinControls.UI.RadLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).BeginInit();
            this.contentsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imagePanel)).BeginInit();
            this.imagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsPanel)).BeginInit();
            this.buttonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // contentsPanel
            // 
            this.contentsPanel.Controls.Add(this.imagePanel);
            this.contentsPanel.Controls.Add(this.buttonsPanel);
            this.contentsPanel.Controls.Add(this.nameLabel);
            this.contentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentsPanel.Location = new System.Drawing.Point(0, 0);
            this.contentsPanel.Name = "contentsPanel";
            this.contentsPanel.Padding = new System.Windows.Forms.Padding(1);
            this.contentsPanel.Size = new System.Drawing.Size(550, 30);
            this.contentsPanel.TabIndex = 0;
            ((Telerik.WinControls.UI.RadPanelElement)(this.contentsPanel.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(1);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.contentsPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // imagePanel
            // 
            this.imagePanel.Controls.Add(this.imageLabel);
            this.imagePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.imagePanel.Location = new System.Drawing.Point(-29, 1);
            this.imagePanel.Name = "imagePanel";
            this.imagePanel.Padding = new System.Windows.Forms.Padding(1);
            this.imagePanel.Size = new System.Drawing.Size(288, 28);
            this.imagePanel.TabIndex = 0;
            ((Telerik.WinControls.UI.RadPanelElement)(this.imagePanel.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(1);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.imagePanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // imageLabel
            // 
            this.imageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.imageLabel.Image = global::BraviDor.UI.Controls.Properties.Resources.complete;
            this.imageLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.imageLabel.Location = new System.Drawing.Point(135, 5);
            this.imageLabel.Name = "imageLabel";
            this.imageLabel.Size = new System.Drawing.Size(18, 18);
            this.imageLabel.TabIndex = 0;
            this.imageLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.imageLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.rightButton);
            this.buttonsPanel.Controls.Add(this.leftButton);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonsPanel.Location = new System.Drawing.Point(259, 1);
            this.buttonsPanel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Padding = new System.Windows.Forms.Padding(2);
            this.buttonsPanel.Size = new System.Drawing.Size(290, 28);
            this.buttonsPanel.TabIndex = 1;
            ((Telerik.WinControls.UI.RadPanelElement)(this.buttonsPanel.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(2);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.buttonsPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // rightButton
            // 
            this.rightButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightButton.Image = global::BraviDor.UI.Controls.Properties.Resources.import_media;
            this.rightButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rightButton.Location = new System.Drawing.Point(164, 2);
            this.rightButton.Margin = new System.Windows.Forms.Padding(2);
            this.rightButton.Name = "rightButton";
            this.rightButton.Padding = new System.Windows.Forms.Padding(2);
            this.rightButton.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.rightButton.Size = new System.Drawing.Size(124, 24);
            this.rightButton.TabIndex = 1;
            this.rightButton.Text = "Browse for media";
            this.rightButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // leftButton
            // 
            this.leftButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftButton.Image = global::BraviDor.UI.Controls.Properties.Resources.media;
            this.leftButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.leftButton.Location = new System.Drawing.Point(2, 2);
            this.leftButton.Margin = new System.Windows.Forms.Padding(2);
            this.leftButton.Name = "leftButton";
            this.leftButton.Padding = new System.Windows.Forms.Padding(2);
            this.leftButton.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.leftButton.Size = new System.Drawing.Size(154, 24);
            this.leftButton.TabIndex = 0;
            this.leftButton.Text = "Assign existing media";
            this.leftButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // nameLabel
            // 
            this.nameLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.nameLabel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.nameLabel.Location = new System.Drawing.Point(1, 1);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Padding = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.nameLabel.Size = new System.Drawing.Size(62, 28);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "info";
            // 
            // TextAndTwoButtonsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.contentsPanel);
            this.MaximumSize = new System.Drawing.Size(0, 30);
            this.MinimumSize = new System.Drawing.Size(550, 30);
            this.Name = "TextAndTwoButtonsControl";
            this.Size = new System.Drawing.Size(550, 30);
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).EndInit();
            this.contentsPanel.ResumeLayout(false);
            this.contentsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imagePanel)).EndInit();
            this.imagePanel.ResumeLayout(false);
            this.imagePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsPanel)).EndInit();
            this.buttonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rightButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameLabel)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadPanel contentsPanel;
        private Telerik.WinControls.UI.RadLabel nameLabel;
        private Telerik.WinControls.UI.RadPanel buttonsPanel;
        private Telerik.WinControls.UI.RadButton leftButton;
        private Telerik.WinControls.UI.RadButton rightButton;
        private Telerik.WinControls.UI.RadPanel imagePanel;
        private Telerik.WinControls.UI.RadLabel imageLabel;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
