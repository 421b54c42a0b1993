using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;

namespace BraviDor.UI.Controls
{
    partial class MetaControl
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadPanel panelHiding;
        private Telerik.WinControls.UI.RadLabel labelHideInfo;
        private Telerik.WinControls.UI.RadButton buttonHide;
        private Telerik.WinControls.UI.RadPanel panel2;
        private Telerik.WinControls.UI.RadPanel panelSpacer;
        private AMRichTextBox metaInfoDisplayTextBox;

        private void InitializeComponent()
        {
            this.panelHiding = new Telerik.WinControls.UI.RadPanel();
            this.buttonHide = new Telerik.WinControls.UI.RadButton();
            this.labelHideInfo = new Telerik.WinControls.UI.RadLabel();
            this.panel2 = new Telerik.WinControls.UI.RadPanel();
            this.metaInfoDisplayTextBox = new AMRichTextBox();
            this.panelSpacer = new Telerik.WinControls.UI.RadPanel();
            ((System.ComponentModel.ISupportInitialize)(this.panelHiding)).BeginInit();
            this.panelHiding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelHideInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSpacer)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHiding
            // 
            this.panelHiding.BackColor = Color.White;
            this.panelHiding.Controls.Add(this.buttonHide);
            this.panelHiding.Controls.Add(this.labelHideInfo);
            this.panelHiding.Dock = DockStyle.Top;
            this.panelHiding.Location = new Point(0, 0);
            this.panelHiding.Name = "panelHiding";
            this.panelHiding.RootElement.MaxSize = new Size(0, 0);
            this.panelHiding.Size = new Size(163, 35);
            this.panelHiding.TabIndex = 0;
            ((BorderPrimitive)(this.panelHiding.GetChildAt(0).GetChildAt(1))).Width = 0F;
            ((BorderPrimitive)(this.panelHiding.GetChildAt(0).GetChildAt(1))).LeftWidth = 0F;
            ((BorderPrimitive)(this.panelHiding.GetChildAt(0).GetChildAt(1))).TopWidth = 0F;
            ((BorderPrimitive)(this.panelHiding.GetChildAt(0).GetChildAt(1))).RightWidth = 0F;
            ((BorderPrimitive)(this.panelHiding.GetChildAt(0).GetChildAt(1))).BottomWidth = 0F;
            // 
            // buttonHide
            // 
            this.buttonHide.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonHide.ForeColor = Color.White;
            this.buttonHide.Location = new Point(136, 8);
            this.buttonHide.Name = "buttonHide";
            this.buttonHide.Size = new Size(18, 18);
            this.buttonHide.TabIndex = 1;
            this.buttonHide.Click += new System.EventHandler(this.ButtonHideClick);
            // 
            // labelHideInfo
            // 
            this.labelHideInfo.Font = new Font("Segoe UI", 9F);
            this.labelHideInfo.ForeColor = Color.FromArgb(102, 102, 102);
            this.labelHideInfo.Location = new Point(3, 7);
            this.labelHideInfo.Name = "labelHideInfo";
            this.labelHideInfo.Size = new Size(102, 19);
            this.labelHideInfo.TabIndex = 0;
            this.labelHideInfo.Text = "Hide information:";
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.White;
            this.panel2.Controls.Add(this.metaInfoDisplayTextBox);
            this.panel2.Controls.Add(this.panelSpacer);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 35);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(3);
            this.panel2.Size = new Size(163, 339);
            this.panel2.TabIndex = 1;
            // 
            // metaInfoDisplayTextBox
            // 
            this.metaInfoDisplayTextBox.BackColor = Color.White;
            this.metaInfoDisplayTextBox.BorderStyle = BorderStyle.None;
            this.metaInfoDisplayTextBox.Dock = DockStyle.Fill;
            this.metaInfoDisplayTextBox.Font = new Font("Segoe UI", 8F);
            this.metaInfoDisplayTextBox.Location = new Point(3, 4);
            this.metaInfoDisplayTextBox.Name = "metaInfoDisplayTextBox";
            this.metaInfoDisplayTextBox.ReadOnly = true;
            this.metaInfoDisplayTextBox.Size = new Size(157, 332);
            this.metaInfoDisplayTextBox.TabIndex = 1;
            this.metaInfoDisplayTextBox.Text = "";
            // 
            // panelSpacer
            // 
            this.panelSpacer.BackColor = SystemColors.ActiveBorder;
            this.panelSpacer.Dock = DockStyle.Top;
            this.panelSpacer.Location = new Point(3, 3);
            this.panelSpacer.Name = "panelSpacer";
            this.panelSpacer.Size = new Size(157, 1);
            this.panelSpacer.TabIndex = 0;
            ((BorderPrimitive)(this.panelSpacer.GetChildAt(0).GetChildAt(1))).BorderDrawMode = (BorderDrawModes)2;
            ((BorderPrimitive)(this.panelSpacer.GetChildAt(0).GetChildAt(1))).LeftWidth = 0F;
            ((BorderPrimitive)(this.panelSpacer.GetChildAt(0).GetChildAt(1))).TopWidth = 0F;
            ((BorderPrimitive)(this.panelSpacer.GetChildAt(0).GetChildAt(1))).RightWidth = 0F;
            ((BorderPrimitive)(this.panelSpacer.GetChildAt(0).GetChildAt(1))).BottomWidth = 0F;
            // 
            // MetaControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.BackColor = Color.White;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelHiding);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(0);
            this.Name = "MetaControl";
            this.Size = new Size(163, 374);
            this.ParentChanged += new System.EventHandler(this.MetaControlParentChanged);
            ((System.ComponentModel.ISupportInitialize)(this.panelHiding)).EndInit();
            this.panelHiding.ResumeLayout(false);
            this.panelHiding.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelHideInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelSpacer)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
