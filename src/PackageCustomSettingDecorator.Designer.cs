namespace BraviDor.UI.Controls
{
    partial class PackageCustomSettingDecorator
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
            this.components = new System.ComponentModel.Container();
            this.panelAddedBehaviour = new Telerik.WinControls.UI.RadPanel();
            this.buttonEdit = new Telerik.WinControls.UI.RadButton();
            this.buttonDelete = new Telerik.WinControls.UI.RadButton();
            this.panelVariable = new Telerik.WinControls.UI.RadPanel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxGlobal = new AMCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelAddedBehaviour)).BeginInit();
            this.panelAddedBehaviour.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelVariable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxGlobal)).BeginInit();
            this.SuspendLayout();
            // 
            // panelAddedBehaviour
            // 
            this.panelAddedBehaviour.Controls.Add(this.buttonEdit);
            this.panelAddedBehaviour.Controls.Add(this.buttonDelete);
            this.panelAddedBehaviour.Controls.Add(this.checkBoxGlobal);
            this.panelAddedBehaviour.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelAddedBehaviour.Location = new System.Drawing.Point(510, 0);
            this.panelAddedBehaviour.Name = "panelAddedBehaviour";
            this.panelAddedBehaviour.Size = new System.Drawing.Size(90, 26);
            this.panelAddedBehaviour.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(((Telerik.WinControls.RadControl)(this.panelAddedBehaviour)).GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // buttonEdit
            // 
            this.buttonEdit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(225)))), ((int)(((byte)(242)))));
            this.buttonEdit.Image = global::BraviDor.UI.Controls.Properties.Resources.pencil;
            this.buttonEdit.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonEdit.Location = new System.Drawing.Point(62, 1);
            this.buttonEdit.Margin = new System.Windows.Forms.Padding(0);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.buttonEdit.Size = new System.Drawing.Size(22, 22);
            this.buttonEdit.TabIndex = 31;
            this.toolTip1.SetToolTip(this.buttonEdit, "Edit setting");
            this.buttonEdit.Click += new System.EventHandler(this.ButtonEditClick);
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(225)))), ((int)(((byte)(242)))));
            this.buttonDelete.Image = global::BraviDor.UI.Controls.Properties.Resources.remove;
            this.buttonDelete.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonDelete.Location = new System.Drawing.Point(29, 1);
            this.buttonDelete.Margin = new System.Windows.Forms.Padding(0);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.buttonDelete.Size = new System.Drawing.Size(22, 22);
            this.buttonDelete.TabIndex = 30;
            this.toolTip1.SetToolTip(this.buttonDelete, "Remove setting");
            this.buttonDelete.Click += new System.EventHandler(this.ButtonDeleteClick);
            // 
            // panelVariable
            // 
            this.panelVariable.AllowDrop = true;
            this.panelVariable.BackColor = System.Drawing.Color.White;
            this.panelVariable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelVariable.Location = new System.Drawing.Point(0, 0);
            this.panelVariable.Name = "panelVariable";
            this.panelVariable.Size = new System.Drawing.Size(510, 26);
            this.panelVariable.TabIndex = 0;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(((Telerik.WinControls.RadControl)(this.panelVariable)).GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // checkBoxGlobal
            // 
            this.checkBoxGlobal.Location = new System.Drawing.Point(2, 3);
            this.checkBoxGlobal.Name = "checkBoxGlobal";
            this.checkBoxGlobal.Size = new System.Drawing.Size(15, 15);
            this.checkBoxGlobal.TabIndex = 20;
            this.toolTip1.SetToolTip(this.checkBoxGlobal, "Check the box to make setting globally available");
            this.checkBoxGlobal.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.CheckBoxGlobalToggleStateChanged);
            // 
            // PackageCustomSettingDecorator
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelVariable);
            this.Controls.Add(this.panelAddedBehaviour);
            this.Name = "PackageCustomSettingDecorator";
            this.Size = new System.Drawing.Size(600, 26);
            ((System.ComponentModel.ISupportInitialize)(this.panelAddedBehaviour)).EndInit();
            this.panelAddedBehaviour.ResumeLayout(false);
            this.panelAddedBehaviour.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelVariable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxGlobal)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        private Telerik.WinControls.UI.RadPanel panelAddedBehaviour;
        private Telerik.WinControls.UI.RadPanel panelVariable;
        private AMCheckBox checkBoxGlobal;
        private Telerik.WinControls.UI.RadButton buttonDelete;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadButton buttonEdit;
    }
}
