namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    partial class BpExportPackageVariableWizardPage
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
            this.objectListViewControlPackages = new AMObjectListViewControl();
            this.panelContents = new System.Windows.Forms.Panel();
            this.panelVariables = new LoadingPanel();
            this.listViewVariables = new Telerik.WinControls.UI.RadListView();
            this.labelPackageSettings = new Telerik.WinControls.UI.RadLabel();
            this.panelContents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelVariables.ContentsPanel)).BeginInit();
            this.panelVariables.ContentsPanel.SuspendLayout();
            this.panelVariables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPackageSettings)).BeginInit();
            this.SuspendLayout();
            // 
            // objectListViewControlPackages
            // 
            this.objectListViewControlPackages.Dock = System.Windows.Forms.DockStyle.Left;
            this.objectListViewControlPackages.Location = new System.Drawing.Point(0, 0);
            this.objectListViewControlPackages.Name = "objectListViewControlPackages";
            this.objectListViewControlPackages.ObjectList = null;
            this.objectListViewControlPackages.ShowIcons = true;
            this.objectListViewControlPackages.ShowTitle = true;
            this.objectListViewControlPackages.Size = new System.Drawing.Size(190, 572);
            this.objectListViewControlPackages.TabIndex = 0;
            this.objectListViewControlPackages.Title = "Select package:";
            this.objectListViewControlPackages.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.objectListViewControlPackages.SelectedItemChanged += new System.EventHandler(this.objectListViewControlPackages_SelectedItemChanged);
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.panelVariables);
            this.panelContents.Controls.Add(this.labelPackageSettings);
            this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContents.Location = new System.Drawing.Point(190, 0);
            this.panelContents.Name = "panelContents";
            this.panelContents.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.panelContents.Size = new System.Drawing.Size(1060, 572);
            this.panelContents.TabIndex = 1;
            // 
            // panelVariables.ContentsPanel
            // 
            this.panelVariables.ContentsPanel.Controls.Add(this.listViewVariables);
            this.panelVariables.ContentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelVariables.ContentsPanel.Location = new System.Drawing.Point(0, 0);
            this.panelVariables.ContentsPanel.Name = "ContentsPanel";
            this.panelVariables.ContentsPanel.RootElement.AccessibleDescription = null;
            this.panelVariables.ContentsPanel.RootElement.AccessibleName = null;
            this.panelVariables.ContentsPanel.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 100);
            this.panelVariables.ContentsPanel.Size = new System.Drawing.Size(1050, 551);
            this.panelVariables.ContentsPanel.TabIndex = 1;
            // 
            // panelVariables
            // 
            this.panelVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelVariables.IsLoadingPanelVisible = false;
            this.panelVariables.LoadingText = "Loading...";
            this.panelVariables.Location = new System.Drawing.Point(10, 21);
            this.panelVariables.Name = "panelVariables";
            this.panelVariables.Size = new System.Drawing.Size(1050, 551);
            this.panelVariables.TabIndex = 1;
            // 
            // listViewVariables
            // 
            this.listViewVariables.AllowEdit = false;
            this.listViewVariables.AllowRemove = false;
            this.listViewVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewVariables.EnableCustomGrouping = true;
            this.listViewVariables.Location = new System.Drawing.Point(0, 0);
            this.listViewVariables.Name = "listViewVariables";
            this.listViewVariables.ShowCheckBoxes = true;
            this.listViewVariables.ShowGroups = true;
            this.listViewVariables.Size = new System.Drawing.Size(1050, 551);
            this.listViewVariables.TabIndex = 0;
            this.listViewVariables.Text = "radListView1";
            this.listViewVariables.ItemCheckedChanged += new Telerik.WinControls.UI.ListViewItemEventHandler(this.listViewVariables_ItemCheckedChanged);
            this.listViewVariables.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.listViewVariables_ToolTipTextNeeded);
            // 
            // labelPackageSettings
            // 
            this.labelPackageSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelPackageSettings.Location = new System.Drawing.Point(10, 0);
            this.labelPackageSettings.Name = "labelPackageSettings";
            this.labelPackageSettings.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.labelPackageSettings.Size = new System.Drawing.Size(92, 21);
            this.labelPackageSettings.TabIndex = 0;
            this.labelPackageSettings.Text = "Package settings:";
            // 
            // BpExportPackageVariableWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelContents);
            this.Controls.Add(this.objectListViewControlPackages);
            this.Name = "BpExportPackageVariableWizardPage";
            this.Size = new System.Drawing.Size(1250, 572);
            this.panelContents.ResumeLayout(false);
            this.panelContents.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelVariables.ContentsPanel)).EndInit();
            this.panelVariables.ContentsPanel.ResumeLayout(false);
            this.panelVariables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPackageSettings)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private AMObjectListViewControl objectListViewControlPackages;
        private System.Windows.Forms.Panel panelContents;
        private LoadingPanel panelVariables;
        private Telerik.WinControls.UI.RadLabel labelPackageSettings;
        private Telerik.WinControls.UI.RadListView listViewVariables;
    }
}
