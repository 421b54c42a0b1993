using BraviDor.UI.Controls.Properties;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    public partial class FinishedPage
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            labelThankYou = new Telerik.WinControls.UI.RadLabel();
            panelThankYou = new Telerik.WinControls.UI.RadPanel();
            buttonOpen = new Telerik.WinControls.UI.RadButton();
            labelBottomMessage = new Telerik.WinControls.UI.RadLabel();
            labelPicture = new Label();
            ((System.ComponentModel.ISupportInitialize)labelThankYou).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelThankYou).BeginInit();
            panelThankYou.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)buttonOpen).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelBottomMessage).BeginInit();
            SuspendLayout();

            // 
            // labelThankYou
            // 

            labelThankYou.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            labelThankYou.AutoSize = false;
            labelThankYou.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            labelThankYou.ForeColor = System.Drawing.Color.FromArgb(43, 87, 154);
            labelThankYou.Location = new System.Drawing.Point(3, 78);
            labelThankYou.Name = "labelThankYou";
            labelThankYou.Size = new System.Drawing.Size(798, 25);
            labelThankYou.TabIndex = 0;
            labelThankYou.Text = @"Thank you";
            labelThankYou.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelThankYou
            // 
            panelThankYou.Controls.Add(buttonOpen);
            panelThankYou.Controls.Add(labelBottomMessage);
            panelThankYou.Controls.Add(labelPicture);
            panelThankYou.Controls.Add(labelThankYou);
            panelThankYou.Location = new System.Drawing.Point(0, 0);
            panelThankYou.Name = "panelThankYou";
            panelThankYou.Size = new System.Drawing.Size(804, 417);
            panelThankYou.TabIndex = 1;

            // 
            // buttonOpen
            // 
            buttonOpen.Anchor = AnchorStyles.None;
            buttonOpen.Location = new System.Drawing.Point(349, 284);
            buttonOpen.Name = "buttonOpen";
            buttonOpen.Size = new System.Drawing.Size(95, 24);
            buttonOpen.TabIndex = 3;
            buttonOpen.Text = @"Open location";
            buttonOpen.Click += new System.EventHandler(buttonOpen_Click);

            // 
            // labelBottomMessage
            // 
            labelBottomMessage.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            labelBottomMessage.AutoSize = false;
            labelBottomMessage.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            labelBottomMessage.ForeColor = System.Drawing.Color.FromArgb(43, 87, 154);
            labelBottomMessage.Location = new System.Drawing.Point(6, 256);
            labelBottomMessage.Name = "labelBottomMessage";
            labelBottomMessage.Size = new System.Drawing.Size(795, 99);
            labelBottomMessage.TabIndex = 1;
            labelBottomMessage.Text = @"Your blueprint file is ready.";
            labelBottomMessage.TextAlignment = System.Drawing.ContentAlignment.TopCenter;

            // 
            // labelPicture
            // 
            labelPicture.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            labelPicture.Image = Resources.Ok_big;
            labelPicture.Location = new System.Drawing.Point(3, 117);
            labelPicture.Name = "labelPicture";
            labelPicture.Size = new System.Drawing.Size(798, 136);
            labelPicture.TabIndex = 2;

            // 
            // FinishedPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(panelThankYou);
            Name = "FinishedPage";
            Size = new System.Drawing.Size(1302, 635);
            ((System.ComponentModel.ISupportInitialize)labelThankYou).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelThankYou).EndInit();
            panelThankYou.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)buttonOpen).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelBottomMessage).EndInit();
            ResumeLayout(false);
        }
        private Telerik.WinControls.UI.RadLabel labelThankYou;
        private Telerik.WinControls.UI.RadPanel panelThankYou;
        private Label labelPicture;
        private Telerik.WinControls.UI.RadButton buttonOpen;
        private Telerik.WinControls.UI.RadLabel labelBottomMessage;

        #endregion
    }
}
