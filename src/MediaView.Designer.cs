using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;

namespace BraviDor.UI.Controls
{
    partial class MediaView
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadPanel contentsPanel;
        private MediaBrowserControl mediaBrowserControl;

        private void InitializeComponent()
        {
            this.contentsPanel = new Telerik.WinControls.UI.RadPanel();
            this.mediaBrowserControl = new MediaBrowserControl();
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).BeginInit();
            this.contentsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentsPanel
            // 
            this.contentsPanel.Controls.Add(this.mediaBrowserControl);
            this.contentsPanel.Dock = DockStyle.Fill;
            this.contentsPanel.Location = new Point(0, 0);
            this.contentsPanel.Name = "contentsPanel";
            this.contentsPanel.Size = new Size(601, 440);
            this.contentsPanel.TabIndex = 1;
            ((BorderPrimitive)(this.contentsPanel.GetChildAt(0).GetChildAt(1))).Visibility = ElementVisibility.Collapsed;
            // 
            // mediaBrowserControl
            // 
            this.mediaBrowserControl.Dock = DockStyle.Fill;
            this.mediaBrowserControl.Location = new Point(0, 0);
            this.mediaBrowserControl.Name = "mediaBrowserControl";
            this.mediaBrowserControl.Size = new Size(601, 440);
            this.mediaBrowserControl.TabIndex = 0;
            // 
            // MediaView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.contentsPanel);
            this.Name = "MediaView";
            this.Size = new Size(601, 440);
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).EndInit();
            this.contentsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
