using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    partial class AMDataGridView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonMoveBottom = new Telerik.WinControls.UI.RadButton();
            this.buttonMoveDown = new Telerik.WinControls.UI.RadButton();
            this.buttonMoveUp = new Telerik.WinControls.UI.RadButton();
            this.buttonMoveTop = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelMenu)).BeginInit();
            this.panelMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removedItemsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonReplace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveTop)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonMoveBottom
            // 
            this.buttonMoveBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveBottom.BackColor = System.Drawing.Color.Silver;
            this.buttonMoveBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonMoveBottom.Image = global::BraviDor.UI.Controls.Properties.Resources.DoubleAngleDown;
            this.buttonMoveBottom.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMoveBottom.Location = new System.Drawing.Point(510, 66);
            this.buttonMoveBottom.Margin = new System.Windows.Forms.Padding(9, 1, 0, 1);
            this.buttonMoveBottom.Name = "buttonMoveBottom";
            this.buttonMoveBottom.Size = new System.Drawing.Size(20, 20);
            this.buttonMoveBottom.TabIndex = 5;
            this.buttonMoveBottom.Click += new System.EventHandler(this.DataGridViewButtonMoveBottomClick);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveDown.BackColor = System.Drawing.Color.Silver;
            this.buttonMoveDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonMoveDown.Image = global::BraviDor.UI.Controls.Properties.Resources.angleDown;
            this.buttonMoveDown.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMoveDown.Location = new System.Drawing.Point(510, 44);
            this.buttonMoveDown.Margin = new System.Windows.Forms.Padding(9, 1, 0, 1);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(20, 20);
            this.buttonMoveDown.TabIndex = 4;
            this.buttonMoveDown.Click += new System.EventHandler(this.DataGridViewButtonMoveDownClick);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveUp.BackColor = System.Drawing.Color.Silver;
            this.buttonMoveUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonMoveUp.Image = global::BraviDor.UI.Controls.Properties.Resources.angleUp;
            this.buttonMoveUp.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMoveUp.Location = new System.Drawing.Point(510, 22);
            this.buttonMoveUp.Margin = new System.Windows.Forms.Padding(9, 1, 0, 1);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(20, 20);
            this.buttonMoveUp.TabIndex = 3;
            this.buttonMoveUp.Click += new System.EventHandler(this.DataGridViewButtonMoveUpClick);
            // 
            // buttonMoveTop
            // 
            this.buttonMoveTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveTop.BackColor = System.Drawing.Color.Silver;
            this.buttonMoveTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonMoveTop.Image = global::BraviDor.UI.Controls.Properties.Resources.DoubleAngleUp;
            this.buttonMoveTop.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMoveTop.Location = new System.Drawing.Point(510, 0);
            this.buttonMoveTop.Margin = new System.Windows.Forms.Padding(9, 1, 0, 1);
            this.buttonMoveTop.Name = "buttonMoveTop";
            this.buttonMoveTop.Size = new System.Drawing.Size(20, 20);
            this.buttonMoveTop.TabIndex = 2;
            this.buttonMoveTop.Click += new System.EventHandler(this.DataGridViewButtonMoveTopClick);
            // 
            // AMDataGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.Controls.Add(this.buttonMoveBottom);
            this.Controls.Add(this.buttonMoveDown);
            this.Controls.Add(this.buttonMoveUp);
            this.Controls.Add(this.buttonMoveTop);
            this.Name = "AMDataGridView";
            this.Controls.SetChildIndex(this.buttonMoveTop, 0);
            this.Controls.SetChildIndex(this.buttonMoveUp, 0);
            this.Controls.SetChildIndex(this.buttonMoveDown, 0);
            this.Controls.SetChildIndex(this.buttonMoveBottom, 0);
            this.Controls.SetChildIndex(this.panelMenu, 0);
            this.Controls.SetChildIndex(this.panelGridContainer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelMenu)).EndInit();
            this.panelMenu.ResumeLayout(false);
            this.panelMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removedItemsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonReplace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveTop)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        private RadButton buttonMoveTop;
        private RadButton buttonMoveUp;
        private RadButton buttonMoveDown;
        private RadButton buttonMoveBottom;
    }
}
