
namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    partial class CollectionPackageSettingsWizardPageView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.panelContents = new System.Windows.Forms.Panel();
            this.panelVariables = new Telerik.WinControls.UI.RadPanel();
            this.labelLoading = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.amObjectListViewControlPackages = new AMObjectListViewControl();
            this.panelContents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.panelVariables);
            this.panelContents.Controls.Add(this.labelLoading);
            this.panelContents.Controls.Add(this.radLabel1);
            this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContents.Location = new System.Drawing.Point(162, 0);
            this.panelContents.Name = "panelContents";
            this.panelContents.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.panelContents.Size = new System.Drawing.Size(1085, 699);
            this.panelContents.TabIndex = 1;
            // 
            // panelVariables
            // 
            this.panelVariables.BackColor = System.Drawing.Color.White;
            this.panelVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelVariables.Location = new System.Drawing.Point(10, 21);
            this.panelVariables.Name = "panelVariables";
            this.panelVariables.Size = new System.Drawing.Size(1075, 678);
            this.panelVariables.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelVariables.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // labelLoading
            // 
            this.labelLoading.AutoSize = false;
            this.labelLoading.BackColor = System.Drawing.Color.White;
            this.labelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLoading.Location = new System.Drawing.Point(10, 21);
            this.labelLoading.Name = "labelLoading";
            this.labelLoading.Padding = new System.Windows.Forms.Padding(5);
            this.labelLoading.Size = new System.Drawing.Size(1075, 678);
            this.labelLoading.TabIndex = 0;
            this.labelLoading.Text = "Loading...";
            // 
            // radLabel1
            // 
            this.radLabel1.AutoSize = false;
            this.radLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radLabel1.Location = new System.Drawing.Point(10, 0);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(1075, 21);
            this.radLabel1.TabIndex = 0;
            this.radLabel1.Text = "Package settings:";
            // 
            // amObjectListViewControlPackages
            // 
            this.amObjectListViewControlPackages.Dock = System.Windows.Forms.DockStyle.Left;
            this.amObjectListViewControlPackages.Location = new System.Drawing.Point(0, 0);
            this.amObjectListViewControlPackages.Name = "amObjectListViewControlPackages";
            this.amObjectListViewControlPackages.ObjectList = null;
            this.amObjectListViewControlPackages.ShowTitle = true;
            this.amObjectListViewControlPackages.Size = new System.Drawing.Size(162, 699);
            this.amObjectListViewControlPackages.TabIndex = 0;
            this.amObjectListViewControlPackages.Title = "Select packages:";
            this.amObjectListViewControlPackages.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.amObjectListViewControlPackages.SelectedItemChanged += new System.EventHandler(this.amObjectListViewControlPackages_SelectedItemChanged);
            // 
            // CollectionPackageSettingsWizardPageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelContents);
            this.Controls.Add(this.amObjectListViewControlPackages);
            this.Name = "LayerPackageSettingsWizardPageView";
            this.Size = new System.Drawing.Size(1247, 699);
            this.panelContents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AMObjectListViewControl amObjectListViewControlPackages;
        private System.Windows.Forms.Panel panelContents;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadPanel panelVariables;
        private Telerik.WinControls.UI.RadLabel labelLoading;
    }
}
