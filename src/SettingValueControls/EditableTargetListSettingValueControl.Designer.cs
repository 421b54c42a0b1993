namespace BraviDor.UI.Controls.SettingValueControls
{
    partial class EditableTargetListSettingValueControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.editTargetButton = new Telerik.WinControls.UI.RadButton();
            this.removeButton = new Telerik.WinControls.UI.RadButton();
            this.addButton = new Telerik.WinControls.UI.RadButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.radListView = new Telerik.WinControls.UI.RadListView();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editTargetButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radListView)).BeginInit();
            this.SuspendLayout();
            // 
            // radPanel1
            // 
            this.radPanel1.BackColor = System.Drawing.Color.White;
            this.radPanel1.Controls.Add(this.editTargetButton);
            this.radPanel1.Controls.Add(this.removeButton);
            this.radPanel1.Controls.Add(this.addButton);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.radPanel1.Location = new System.Drawing.Point(422, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(34, 100);
            this.radPanel1.TabIndex = 0;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // editTargetButton
            // 
            this.editTargetButton.Image = global::BraviDor.UI.Controls.Properties.Resources.pencil;
            this.editTargetButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.editTargetButton.Location = new System.Drawing.Point(5, 52);
            this.editTargetButton.Name = "editTargetButton";
            this.editTargetButton.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.editTargetButton.Size = new System.Drawing.Size(22, 22);
            this.editTargetButton.TabIndex = 3;
            // 
            // removeButton
            // 
            this.removeButton.Image = global::BraviDor.UI.Controls.Properties.Resources.minus;
            this.removeButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.removeButton.Location = new System.Drawing.Point(5, 26);
            this.removeButton.Name = "removeButton";
            this.removeButton.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.removeButton.Size = new System.Drawing.Size(22, 22);
            this.removeButton.TabIndex = 2;
            // 
            // addButton
            // 
            this.addButton.Image = global::BraviDor.UI.Controls.Properties.Resources.plus;
            this.addButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.addButton.Location = new System.Drawing.Point(5, 0);
            this.addButton.Name = "addButton";
            this.addButton.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.addButton.Size = new System.Drawing.Size(22, 22);
            this.addButton.TabIndex = 1;
            // 
            // radListView
            // 
            this.radListView.AllowEdit = false;
            this.radListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radListView.EnableLassoSelection = true;
            this.radListView.Location = new System.Drawing.Point(0, 0);
            this.radListView.MultiSelect = true;
            this.radListView.Name = "radListView";
            this.radListView.Size = new System.Drawing.Size(422, 100);
            this.radListView.TabIndex = 0;
            // 
            // EditableTargetListSettingValueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.radListView);
            this.Controls.Add(this.radPanel1);
            this.Name = "EditableTargetListSettingValueControl";
            this.Size = new System.Drawing.Size(456, 100);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editTargetButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radListView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadButton removeButton;
        private Telerik.WinControls.UI.RadButton addButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadListView radListView;
        private Telerik.WinControls.UI.RadButton editTargetButton;
    }
}
