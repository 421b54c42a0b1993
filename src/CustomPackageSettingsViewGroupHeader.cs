using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Title row of a settings group in <see cref="CustomPackageSettingsView"/>: it names the
    /// column of the "global" check boxes of the <see cref="PackageCustomSettingDecorator"/> rows
    /// below it. <see cref="VariableGroupControl{T}"/> recognises it by its Name.
    /// </summary>
    public class CustomPackageSettingsViewGroupHeader : UserControl
    {
        /// <summary>
        /// Width of the decorators' right-hand panel (global check box, remove and edit buttons),
        /// so the caption sits above the check box.
        /// </summary>
        private const int BehaviourPanelWidth = 90;

        private IContainer components;
        private RadLabel labelGlobal;

        public CustomPackageSettingsViewGroupHeader()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelGlobal = new RadLabel();
            ((ISupportInitialize)(this.labelGlobal)).BeginInit();
            this.SuspendLayout();
            // 
            // labelGlobal
            // 
            this.labelGlobal.AutoSize = false;
            this.labelGlobal.Dock = DockStyle.Right;
            this.labelGlobal.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.labelGlobal.Location = new Point(510, 0);
            this.labelGlobal.Name = "labelGlobal";
            this.labelGlobal.Size = new Size(BehaviourPanelWidth, 18);
            this.labelGlobal.TabIndex = 0;
            this.labelGlobal.Text = "Global";
            this.labelGlobal.TextAlignment = ContentAlignment.MiddleLeft;
            // 
            // CustomPackageSettingsViewGroupHeader
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = Color.White;
            this.Controls.Add(this.labelGlobal);
            this.Name = "CustomPackageSettingsViewGroupHeader";
            this.Size = new Size(600, 18);
            ((ISupportInitialize)(this.labelGlobal)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
