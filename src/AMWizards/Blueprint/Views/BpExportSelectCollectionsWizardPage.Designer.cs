namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    partial class BpExportSelectCollectionsWizardPage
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
            this.collectionSelectionTreeView = new CollectionSelectionTreeView();
            this.checkBoxMedia = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxMedia)).BeginInit();
            this.SuspendLayout();
            // 
            // collectionSelectionTreeView
            // 
            this.collectionSelectionTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collectionSelectionTreeView.Location = new System.Drawing.Point(0, 0);
            this.collectionSelectionTreeView.Name = "collectionSelectionTreeView";
            this.collectionSelectionTreeView.Size = new System.Drawing.Size(1250, 548);
            this.collectionSelectionTreeView.TabIndex = 0;
            // 
            // checkBoxMedia
            // 
            this.checkBoxMedia.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBoxMedia.Location = new System.Drawing.Point(0, 548);
            this.checkBoxMedia.Name = "checkBoxMedia";
            this.checkBoxMedia.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.checkBoxMedia.Size = new System.Drawing.Size(86, 24);
            this.checkBoxMedia.TabIndex = 1;
            this.checkBoxMedia.Text = "Export &media";
            // 
            // BpExportSelectCollectionsWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.collectionSelectionTreeView);
            this.Controls.Add(this.checkBoxMedia);
            this.Name = "BpExportSelectCollectionsWizardPage";
            this.Size = new System.Drawing.Size(1250, 572);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxMedia)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected CollectionSelectionTreeView collectionSelectionTreeView;
        private Telerik.WinControls.UI.RadCheckBox checkBoxMedia;
    }
}
