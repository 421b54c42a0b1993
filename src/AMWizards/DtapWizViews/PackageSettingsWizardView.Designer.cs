namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    partial class PackageSettingsWizardView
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
            this.contentsPanel = new Telerik.WinControls.UI.RadPanel();
            this.panelLoading = new Telerik.WinControls.UI.RadPanel();
            this.labelLoading = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelLoading)).BeginInit();
            this.panelLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // contentsPanel
            // 
            this.contentsPanel.BackColor = System.Drawing.Color.White;
            this.contentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentsPanel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.contentsPanel.Location = new System.Drawing.Point(0, 0);
            this.contentsPanel.Name = "contentsPanel";
            this.contentsPanel.Size = new System.Drawing.Size(1247, 699);
            this.contentsPanel.TabIndex = 0;
            this.contentsPanel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelLoading
            // 
            this.panelLoading.BackColor = System.Drawing.Color.White;
            this.panelLoading.Controls.Add(this.labelLoading);
            this.panelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLoading.Location = new System.Drawing.Point(0, 0);
            this.panelLoading.Name = "panelLoading";
            this.panelLoading.Size = new System.Drawing.Size(1247, 699);
            this.panelLoading.TabIndex = 1;
            this.panelLoading.GetChildAt(0).GetChildAt(1).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // labelLoading
            // 
            this.labelLoading.Location = new System.Drawing.Point(3, 3);
            this.labelLoading.Name = "labelLoading";
            this.labelLoading.Padding = new System.Windows.Forms.Padding(5);
            this.labelLoading.Size = new System.Drawing.Size(64, 28);
            this.labelLoading.TabIndex = 1;
            this.labelLoading.Text = "Loading...";
            // 
            // PackageSettingsWizardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.contentsPanel);
            this.Controls.Add(this.panelLoading);
            this.Name = "PackageSettingsWizardView";
            this.Size = new System.Drawing.Size(1247, 699);
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelLoading)).EndInit();
            this.panelLoading.ResumeLayout(false);
            this.panelLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelLoading)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadPanel contentsPanel;
        private Telerik.WinControls.UI.RadPanel panelLoading;
        private Telerik.WinControls.UI.RadLabel labelLoading;
    }
}
