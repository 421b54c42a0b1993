/*
 * Builds a fixed-layout About box on the AMDialog base, hiding its OK button and relabelling its
 * Cancel button as Close. InitializeComponent places the logo, labels, link and read-only credits
 * box at fixed pixel positions in the inherited content panel. The constructor then fills their
 * texts from the product and message resources and from the running assembly's version.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls.UI;

#endregion

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Shows the program's title, version, description and copyright, a link to the online
    /// documentation and the credits.
    /// </summary>
    public class AMAboutDialog : AMDialog
    {
        private PictureBox pictureBoxLogo;
        private RadLabel labelTitle;
        private RadLabel labelVersion;
        private RadLabel labelDescription;
        private RadLabel labelCopyright;
        private LinkLabel linkLabelDocumentation;
        private RadLabel labelCredits;
        private RadTextBox textBoxCredits;

        /// <summary>
        /// Only a Close button is offered; it and Escape close the dialog.
        /// </summary>
        public AMAboutDialog()
        {
            // Must come first, because the label fields stay null until InitializeComponent
            // creates them.
            InitializeComponent();
            ButtonOkVisible = false;
            ButtonCancelText = "Close";

            Text = "About " + GlobalResources.ProductTitle;
            labelTitle.Text = GlobalResources.ProductTitle;
            // The version label shows the resource text, a space, then the version number of the
            // entry assembly.
            labelVersion.Text = string.Format("{0} {1}", Messages.AMAboutDialog_AMAboutDialog_Program_Version, GetProgramVersion());
            labelDescription.Text = Messages.AMAboutDialog_AMDescription;
            labelCopyright.Text = Messages.AMAboutDialog_Copyright;
            // The link shows the same resource that the click handler opens, so the displayed text
            // and the target cannot differ.
            linkLabelDocumentation.Text = GlobalResources.AMDocumentationLink;
            labelCredits.Text = Messages.AMAboutDialog_AMAboutDialog_Credits_;
            textBoxCredits.Text = Messages.AMAboutDialog_AMAboutDialog_BraviDor_Credits;
        }

        /// <summary>
        /// The version of the running program, or of this library when it is hosted by something
        /// that has no entry assembly.
        /// </summary>
        private static Version GetProgramVersion()
        {
            var assembly = Assembly.GetEntryAssembly() ?? typeof(AMAboutDialog).Assembly;
            return assembly.GetName().Version;
        }

        private void LinkLabelDocumentationLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opened in the default browser, as the help menu does.
            Process.Start(new ProcessStartInfo(GlobalResources.AMDocumentationLink) { UseShellExecute = true, Verb = "open" });
        }

        /// <summary>
        /// BeginInit and SuspendLayout before the settings, with their matching EndInit and
        /// ResumeLayout after, let every control be configured without a layout pass after each
        /// change.
        /// </summary>
        private void InitializeComponent()
        {
            pictureBoxLogo = new PictureBox();
            labelTitle = new RadLabel();
            labelVersion = new RadLabel();
            labelDescription = new RadLabel();
            labelCopyright = new RadLabel();
            linkLabelDocumentation = new LinkLabel();
            labelCredits = new RadLabel();
            textBoxCredits = new RadTextBox();
            ((System.ComponentModel.ISupportInitialize)panelContent).BeginInit();
            panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelTitle).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelVersion).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelDescription).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelCopyright).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelCredits).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textBoxCredits).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // panelContent
            // 
            panelContent.Controls.Add(textBoxCredits);
            panelContent.Controls.Add(labelCredits);
            panelContent.Controls.Add(linkLabelDocumentation);
            panelContent.Controls.Add(labelCopyright);
            panelContent.Controls.Add(labelDescription);
            panelContent.Controls.Add(labelVersion);
            panelContent.Controls.Add(labelTitle);
            panelContent.Controls.Add(pictureBoxLogo);
            // 
            // pictureBoxLogo
            // 
            pictureBoxLogo.Image = Resources.AM_icon_large_decorated;
            pictureBoxLogo.Location = new Point(15, 15);
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.Size = new Size(64, 64);
            pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxLogo.TabIndex = 0;
            pictureBoxLogo.TabStop = false;
            // 
            // labelTitle
            // 
            labelTitle.AutoSize = false;
            labelTitle.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            labelTitle.Location = new Point(92, 15);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(330, 30);
            labelTitle.TabIndex = 1;
            // 
            // labelVersion
            // 
            labelVersion.AutoSize = false;
            labelVersion.Location = new Point(92, 48);
            labelVersion.Name = "labelVersion";
            labelVersion.Size = new Size(330, 18);
            labelVersion.TabIndex = 2;
            // 
            // labelDescription
            // 
            labelDescription.AutoSize = false;
            labelDescription.Location = new Point(92, 70);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new Size(330, 36);
            labelDescription.TabIndex = 3;
            labelDescription.TextWrap = true;
            // 
            // labelCopyright
            // 
            labelCopyright.AutoSize = false;
            labelCopyright.Location = new Point(92, 108);
            labelCopyright.Name = "labelCopyright";
            labelCopyright.Size = new Size(330, 18);
            labelCopyright.TabIndex = 4;
            // 
            // linkLabelDocumentation
            // 
            linkLabelDocumentation.AutoEllipsis = true;
            linkLabelDocumentation.Location = new Point(92, 130);
            linkLabelDocumentation.Name = "linkLabelDocumentation";
            linkLabelDocumentation.Size = new Size(330, 18);
            linkLabelDocumentation.TabIndex = 5;
            linkLabelDocumentation.TabStop = true;
            linkLabelDocumentation.LinkClicked += LinkLabelDocumentationLinkClicked;
            // 
            // labelCredits
            // 
            labelCredits.Location = new Point(15, 158);
            labelCredits.Name = "labelCredits";
            labelCredits.Size = new Size(45, 18);
            labelCredits.TabIndex = 6;
            // 
            // textBoxCredits
            // 
            textBoxCredits.AutoSize = false;
            textBoxCredits.Location = new Point(15, 180);
            textBoxCredits.Multiline = true;
            textBoxCredits.Name = "textBoxCredits";
            textBoxCredits.ReadOnly = true;
            textBoxCredits.ScrollBars = ScrollBars.Vertical;
            textBoxCredits.Size = new Size(407, 90);
            textBoxCredits.TabIndex = 7;
            textBoxCredits.TabStop = false;
            // 
            // AMAboutDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            ClientSize = new Size(437, 322);
            Name = "AMAboutDialog";
            RootElement.ApplyShapeToControl = true;
            Text = "About";
            ((System.ComponentModel.ISupportInitialize)panelContent).EndInit();
            panelContent.ResumeLayout(false);
            panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelTitle).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelVersion).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelDescription).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelCopyright).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelCredits).EndInit();
            ((System.ComponentModel.ISupportInitialize)textBoxCredits).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
