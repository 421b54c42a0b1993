using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    partial class BpExportVariableValueLinkWizardPage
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
            this.listViewVariables = new RadListView();
            ((System.ComponentModel.ISupportInitialize)(this.listViewVariables)).BeginInit();
            this.SuspendLayout();
            this.listViewVariables.AllowColumnReorder = false;
            this.listViewVariables.AllowDrop = true;
            this.listViewVariables.AllowEdit = false;
            this.listViewVariables.AllowRemove = false;
            this.listViewVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewVariables.EnableCustomGrouping = true;
            this.listViewVariables.ItemSpacing = -1;
            this.listViewVariables.Location = new System.Drawing.Point(0, 0);
            this.listViewVariables.MultiSelect = true;
            this.listViewVariables.Name = "listViewVariables";
            this.listViewVariables.ShowGroups = true;
            this.listViewVariables.Size = new System.Drawing.Size(841, 360);
            this.listViewVariables.TabIndex = 0;
            this.listViewVariables.ViewType = Telerik.WinControls.UI.ListViewType.DetailsView;
            // 
            // BpExportVariableValueLinkWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.listViewVariables);
            this.Name = "BpExportVariableValueLinkWizardPage";
            this.Size = new System.Drawing.Size(841, 360);
            ((System.ComponentModel.ISupportInitialize)(this.listViewVariables)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private RadListView listViewVariables;
    }
}
