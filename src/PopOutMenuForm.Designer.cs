namespace BraviDor.UI.Controls
{
    partial class PopOutMenuForm
    {
        private System.ComponentModel.IContainer components;
        private Panel panelContent;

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
            this.panelContent = new Panel();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.BackColor = Color.White;
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Location = new Point(2, 2);
            this.panelContent.Margin = new Padding(0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new Size(120, 184);
            this.panelContent.TabIndex = 1;
            this.panelContent.TabStop = true;
            // 
            // PopOutMenuForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.FromArgb(43, 87, 154);
            this.ClientSize = new Size(124, 188);
            this.ControlBox = false;
            this.Controls.Add(this.panelContent);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PopOutMenuForm";
            this.Padding = new Padding(2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "PopOutMenuForm";
            this.Load += new EventHandler(this.PopOutMenuFormLoad);
            this.VisibleChanged += new EventHandler(this.PopOutMenuFormVisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
