using System.Drawing;
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    partial class NoNotifyButton
    {
        private System.ComponentModel.IContainer components;

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "NoNotifyButton";
            this.FlatAppearance.BorderSize = 1;
            this.Padding = new Padding(0, 0, 1, 1);
            this.BackColor = Color.LightGray;
            this.FlatAppearance.BorderColor = Color.FromArgb(140, 140, 140);
            this.FlatAppearance.BorderSize = 1;
            this.TabStop = false;
            this.Font = new Font("Segoe UI", 9F);
            this.UseVisualStyleBackColor = false;
            this.MouseDown += new MouseEventHandler(this.button_MouseDown);
            this.MouseUp += new MouseEventHandler(this.button_MouseUp);
        }
    }
}
