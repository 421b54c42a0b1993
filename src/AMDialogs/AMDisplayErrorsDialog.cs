/*
 * Shows a computer's recorded errors in a read-only rich text box inside a non-modal window.
 * Callers go through the static Show method, because the constructor is private. It either lists
 * every entry of Errors or shows just one of them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMDialogs
{
    public class AMDisplayErrorsDialog : AMForm
    {
        private System.ComponentModel.IContainer components;
        private RichTextBox richTextBox1;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private AMDisplayErrorsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns as soon as the window is open because it uses Show, not ShowDialog. With last
        /// set, only the first element of Errors is shown. Otherwise each value is followed by a
        /// newline.
        /// </summary>
        public static void Show(BraviDor.Data.DashboardComputer dashboardComputer, bool last = false)
        {
            var dlg = new AMDisplayErrorsDialog();
            if (last)
            {
                dlg.Text = dashboardComputer.Name + " : Last Error";
                dlg.richTextBox1.SelectedText += dashboardComputer.Errors.FirstOrDefault().Value;
            }
            else
            {
                dlg.Text = dashboardComputer.Name + " : All Errors";
                foreach (var e in dashboardComputer.Errors)
                {
                    dlg.richTextBox1.SelectedText += e.Value;
                    dlg.richTextBox1.SelectedText += Environment.NewLine;
                }
            }
            
            dlg.Show();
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
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(492, 390);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.TabStop = false;
            this.richTextBox1.Text = "";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.richTextBox1);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(0, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(492, 390);
            this.radPanel1.TabIndex = 1;
            // 
            // AMDisplayErrorsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(492, 390);
            this.Controls.Add(this.radPanel1);
            this.MinimizeBox = false;
            this.Name = "AMDisplayErrorsDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AMDisplayErrorsDialog";
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
