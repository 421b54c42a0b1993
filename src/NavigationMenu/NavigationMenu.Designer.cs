namespace BraviDor.UI.Controls.NavigationMenu
{
    partial class NavigationMenu
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadTreeView menuTreeView;
        private TransparentPanel panelInvisible;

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
            this.menuTreeView = new Telerik.WinControls.UI.RadTreeView();
            this.panelInvisible = new TransparentPanel();
            ((System.ComponentModel.ISupportInitialize)(this.menuTreeView)).BeginInit();
            this.SuspendLayout();
            // 
            // menuTreeView
            // 
            this.menuTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuTreeView.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.menuTreeView.LineColor = System.Drawing.Color.LightSlateGray;
            this.menuTreeView.Location = new System.Drawing.Point(0, 0);
            this.menuTreeView.Name = "menuTreeView";
            this.menuTreeView.ShowLines = true;
            this.menuTreeView.ShowRootLines = false;
            this.menuTreeView.Size = new System.Drawing.Size(150, 150);
            this.menuTreeView.SpacingBetweenNodes = -1;
            this.menuTreeView.TabIndex = 2;
            // 
            // panelInvisible
            // 
            this.panelInvisible.BackColor = System.Drawing.Color.Transparent;
            this.panelInvisible.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInvisible.Location = new System.Drawing.Point(0, 0);
            this.panelInvisible.Name = "panelInvisible";
            this.panelInvisible.Size = new System.Drawing.Size(150, 150);
            this.panelInvisible.TabIndex = 3;
            // 
            // NavigationMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.menuTreeView);
            this.Controls.Add(this.panelInvisible);
            this.Name = "NavigationMenu";
            ((System.ComponentModel.ISupportInitialize)(this.menuTreeView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
