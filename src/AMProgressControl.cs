/*
 * Fixed-height progress bar that turns ProgressInfo updates into a bar value and caption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraviDor.Data.Threading;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class AMProgressControl : UserControl
    {
        private IContainer components;
        private RadProgressBar progressBar;

        public string ConstantLabel { get; set; }
        public bool ShowPercentage { get; set; }
        public bool InProgress { get; private set; }

        public AMProgressControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Example: not completed, ConstantLabel "Copying", ShowPercentage true and Progress 150
        /// give the caption "Copying 100%" and a value of 100. Once completed, the caption is
        /// progressInfo.Text with no percentage.
        /// </summary>
        public void ReportProgress(ProgressInfo progressInfo)
        {
            InProgress = !progressInfo.Completed;

            var text = !progressInfo.Completed && !String.IsNullOrEmpty(ConstantLabel) ? ConstantLabel : progressInfo.Text;
            if (progressInfo.Progress > 100)
            {
                // The clamp is written back into progressInfo.Progress itself, not into a local
                // copy.
                progressInfo.Progress = 100;
            }

            if (!progressInfo.Completed && ShowPercentage) 
            {
                text = String.Format("{0} {1}%", text, progressInfo.Progress);
            }

            progressBar.Text = text;
            progressBar.Value1 = progressInfo.Progress;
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
            progressBar = new RadProgressBar();
            ((ISupportInitialize)progressBar).BeginInit();
            SuspendLayout();
            // 
            // progressBar
            // 
            progressBar.Dock = DockStyle.Fill;
            progressBar.Location = new Point(0, 0);
            progressBar.Margin = new Padding(0);
            progressBar.Name = "progressBar";
            progressBar.RootElement.MaxSize = new Size(0, 24);
            progressBar.RootElement.MinSize = new Size(100, 24);
            progressBar.Size = new Size(200, 24);
            progressBar.TabIndex = 0;
            // 
            // AMProgressControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            Controls.Add(progressBar);
            Name = "AMProgressControl";
            Size = new Size(200, 24);
            ((ISupportInitialize)progressBar).EndInit();
            ResumeLayout(false);
        }
	}
}
