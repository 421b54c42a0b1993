using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class PluginSettingsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// A RadPanel that has AutoScroll set to true
        /// </summary>
        private RadPanel panelContent;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContent = new RadPanel();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 0);
            this.panelContent.Name = "panelContent";
            Padding padding9 = new Padding(5);
            this.panelContent.RootElement
                .Padding = padding9;

            Padding padding8 = new Padding(5);
            this.panelContent.Padding = padding8;
            this.panelContent.Size = new System.Drawing.Size(662, 332);
            this.panelContent.TabIndex = 0;

            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).Width = 0F;
            // 
            // PluginSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelContent);
            this.Name = "PluginSettingsView";
            this.Size = new System.Drawing.Size(662, 332);
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
