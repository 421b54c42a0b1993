using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;

namespace BraviDor.UI.Controls
{
    partial class NameValueLabel
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadLabel labelName;
        private Telerik.WinControls.UI.RadLabel labelValue;
        private Telerik.WinControls.UI.RadContextMenu contextMenu;
        private Telerik.WinControls.UI.RadMenuItem menuItemCopyValue;
        private Telerik.WinControls.UI.RadContextMenuManager radContextMenuManager;

        private void InitializeComponent()
        {
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.labelValue = new Telerik.WinControls.UI.RadLabel();
            this.contextMenu = new Telerik.WinControls.UI.RadContextMenu();
            this.menuItemCopyValue = new Telerik.WinControls.UI.RadMenuItem();
            this.radContextMenuManager = new Telerik.WinControls.UI.RadContextMenuManager();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelValue)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new Point(0, 3);
            this.labelName.Margin = new Padding(3, 3, 3, 1);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(39, 18);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // labelValue
            // 
            this.labelValue.ForeColor = Color.Gray;
            this.labelValue.Location = new Point(0, 22);
            this.labelValue.Margin = new Padding(3, 0, 3, 3);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new Size(34, 18);
            this.labelValue.TabIndex = 1;
            this.labelValue.Text = "Value";
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new RadItem[] {
            this.menuItemCopyValue});
            // 
            // menuItemCopyValue
            // 
            this.menuItemCopyValue.AccessibleDescription = "&Copy";
            this.menuItemCopyValue.AccessibleName = "&Copy";
            this.menuItemCopyValue.Name = "menuItemCopyValue";
            this.menuItemCopyValue.Text = "&Copy";
            this.menuItemCopyValue.Visibility = ElementVisibility.Visible;
            // 
            // NameValueLabel
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.labelName);
            this.Name = "NameValueLabel";
            this.Size = new Size(489, 42);
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
