namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    partial class BpExportCollectionOrderWizardPage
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
            this.topLabel = new Telerik.WinControls.UI.RadLabel();
            this.topPanel = new Telerik.WinControls.UI.RadPanel();
            this.listViewPanel = new Telerik.WinControls.UI.RadPanel();
            this.draggableList1 = new BraviDor.UI.Controls.ListControls.DraggableList();
            ((System.ComponentModel.ISupportInitialize)(this.topLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).BeginInit();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewPanel)).BeginInit();
            this.listViewPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topLabel
            // 
            this.topLabel.Location = new System.Drawing.Point(3, 5);
            this.topLabel.Name = "topLabel";
            this.topLabel.Padding = new System.Windows.Forms.Padding(3);
            this.topLabel.Size = new System.Drawing.Size(78, 24);
            this.topLabel.TabIndex = 0;
            this.topLabel.Text = "Assign order:";
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.topLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(1209, 36);
            this.topPanel.TabIndex = 2;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.topPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // listViewPanel
            // 
            this.listViewPanel.Controls.Add(this.draggableList1);
            this.listViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPanel.Location = new System.Drawing.Point(0, 36);
            this.listViewPanel.Name = "listViewPanel";
            this.listViewPanel.Size = new System.Drawing.Size(1209, 378);
            this.listViewPanel.TabIndex = 3;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.listViewPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // draggableList1
            // 
            this.draggableList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.draggableList1.Location = new System.Drawing.Point(0, 0);
            this.draggableList1.Name = "draggableList1";
            this.draggableList1.Size = new System.Drawing.Size(1209, 378);
            this.draggableList1.TabIndex = 1;
            // 
            // BpExportCollectionOrderWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.listViewPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "BpExportCollectionOrderWizardPage";
            this.Size = new System.Drawing.Size(1209, 414);
            ((System.ComponentModel.ISupportInitialize)(this.topLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewPanel)).EndInit();
            this.listViewPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadLabel topLabel;
        private Telerik.WinControls.UI.RadPanel topPanel;
        private Telerik.WinControls.UI.RadPanel listViewPanel;
        private BraviDor.UI.Controls.ListControls.DraggableList draggableList1;
    }
}
