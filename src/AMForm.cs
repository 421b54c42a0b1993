#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

#endregion

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// A form that has the same elements as <see cref="System.Windows.Forms.Form"/>.
    /// </summary>
    public class AMForm : RadForm
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AMForm"/> class.
        /// </summary>
        public AMForm()
        {
            // Applies the Windows8 theme, which every derived window inherits unless it sets its
            // own ThemeName.
            this.InitializeComponent();
        }
        #endregion
        /// <MetaDataID>{0936c19d-1dfd-4530-b76a-63c53046e2aa}</MetaDataID>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form designer generated code

        #region Initialize Controls
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This is a startup method for Windows Form designer (never modify!!!)
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // AMForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(298, 279);
            this.Name = "AMForm";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "AMForm";
            this.ThemeName = "Windows8";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion Windows Form designer generated code
    }
}
