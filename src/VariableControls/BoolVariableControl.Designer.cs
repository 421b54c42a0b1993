using BraviDor.UI.Entities;
using BraviDor.UI.Controls.SettingValueControls;

namespace BraviDor.UI.Controls.VariableControls
{
    partial class BoolVariableControl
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
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.boolValue.Changed -= this.BoolValueChanged;
                    this.boolValue.Dispose();

                    DisposeMethodsClass.DisposeCollectionOfControls(panelContent.Controls);
                    panelContent.Dispose();
                    DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            this.disposed = true;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.boolValue = new BoolSettingValueControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(boolValue);
            // 
            // boolValue
            // 
            this.boolValue.BackColor = System.Drawing.Color.White;
            this.boolValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boolValue.Location = new System.Drawing.Point(0, 0);
            this.boolValue.Name = "boolValue";
            this.boolValue.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.boolValue.Size = new System.Drawing.Size(407, 26);
            this.boolValue.TabIndex = 0;
            this.boolValue.Value = false;
            this.boolValue.Changed += new System.EventHandler(this.BoolValueChanged);
            // 
            // BoolVariableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "BoolVariableControl";
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        private BoolSettingValueControl boolValue;




    }
}
