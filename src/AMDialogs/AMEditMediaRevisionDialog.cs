/*
 * Edits one media revision in a modal form and stores it through the shared data controller. Each
 * constructor builds the controls first, then InitializeDialog sets the progress labels and the
 * Enter and Esc buttons. Save hides the buttons, shows the progress panel and hands the media to
 * PerformUpdate. PerformUpdate awaits the store call on a worker thread and sets the dialog result
 * afterwards on the UI thread. Derived dialogs share the panels, buttons and
 * CancellationTokenSource.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Threading;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs
{
    /// <summary>
    /// Base of the media edit dialogs: a contents panel that derived dialogs fill, with a Save and
    /// Close buttons panel that is swapped for a progress panel while PerformUpdate stores the media.
    /// </summary>
    public class AMEditMediaRevisionDialog : RadForm
    {
        /// <summary>
        /// Replaced on every PerformUpdate and null until the first save, so code that cancels it
        /// has to check for null.
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource;
        private System.ComponentModel.IContainer components;
        protected RadButton buttonOk;
        protected RadButton buttonCancel;
        protected AMProgressControl amProgressControl1;
        protected RadPanel panelContents;
        protected RadPanel buttonsPanel;
        protected RadPanel progressPanel;

        private MediaInfo Media { get; set; }

        /// <summary>
        /// Only this constructor wires Save to ButtonOk_Click; derived dialogs use the parameterless
        /// one and wire their own override, so a click never runs the update twice. Save stays
        /// disabled without a media.
        /// </summary>
        public AMEditMediaRevisionDialog(MediaInfo media)
        {
            InitializeDialog();
            Media = media;
            // String concatenation uses the media's ToString; a null media leaves only the prefix.
            Text = "Edit media: " + Media;
            buttonOk.Enabled = Media != null;
            buttonOk.Click += ButtonOk_Click;
        }

        public AMEditMediaRevisionDialog()
        {
            InitializeDialog();
        }

        private void InitializeDialog()
        {
            InitializeComponent();
            // Replaces the null ConstantLabel set in InitializeComponent, so this must run after
            // it.
            amProgressControl1.ConstantLabel = "Saving";
            amProgressControl1.ShowPercentage = false;
            MaximizeBox = false;
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Locks the dialog and stores the media given to the constructor.
        /// </summary>
        protected virtual void ButtonOk_Click(object sender, EventArgs eventArgs)
        {
            // Disabled before the update starts so that neither Enter nor a second click can begin
            // another update.
            buttonOk.Enabled = false;
            buttonsPanel.Visible = false;
            progressPanel.Visible = true;
            PerformUpdate(Media);
        }

        /// <summary>
        /// Writes the media's details to the media store on a worker thread and then closes the
        /// dialog with OK, so the caller refreshes its view. A failure is shown and the dialog
        /// still closes with OK; a cancel (the dialog closed meanwhile) ends silently.
        /// </summary>
        protected async void PerformUpdate(MediaInfo media)
        {
            // A fresh source for each update; derived dialogs cancel it when they close.
            CancellationTokenSource = new CancellationTokenSource();
            var token = CancellationTokenSource.Token;
            amProgressControl1.ReportProgress(new ProgressInfo { Progress = 0, Text = "Saving" });
            try
            {
                await Task.Run(() =>
                {
                    // Checked inside the delegate because Task.Run skips it only when the token is
                    // already cancelled before the task starts.
                    token.ThrowIfCancellationRequested();
                    UIDataController.Controller.Manager.UpdateMedia(media);
                }, token);
                amProgressControl1.ReportProgress(new ProgressInfo { Progress = 100, Text = "Saved", Completed = true });
            }
            catch (OperationCanceledException)
            {
                // Returning here skips setting DialogResult, so a closed dialog is not given an OK
                // result.
                return;
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex.Message);
            }

            // Setting DialogResult on a form shown with ShowDialog closes it.
            DialogResult = DialogResult.OK;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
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
            components = new System.ComponentModel.Container();
            buttonOk = new RadButton();
            buttonCancel = new RadButton();
            panelContents = new RadPanel();
            buttonsPanel = new RadPanel();
            progressPanel = new RadPanel();
            amProgressControl1 = new AMProgressControl();
            ((System.ComponentModel.ISupportInitialize)buttonOk).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelContents).BeginInit();
            panelContents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)buttonsPanel).BeginInit();
            buttonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)progressPanel).BeginInit();
            progressPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // buttonOk
            // 
            buttonOk.Location = new System.Drawing.Point(254, 3);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(70, 24);
            buttonOk.TabIndex = 5;
            buttonOk.Text = "Save";
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new System.Drawing.Point(330, 3);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(74, 24);
            buttonCancel.TabIndex = 6;
            buttonCancel.Text = "Close";
            buttonCancel.Click += ButtonCancel_Click;
            // 
            // panelContents
            // 
            panelContents.Dock = DockStyle.Fill;
            panelContents.Location = new System.Drawing.Point(0, 0);
            panelContents.Name = "panelContents";
            panelContents.Size = new System.Drawing.Size(409, 72);
            panelContents.TabIndex = 8;
            panelContents.GetChildAt(0).GetChildAt(1).Visibility = ElementVisibility.Collapsed;
            // 
            // buttonsPanel
            // 
            buttonsPanel.Controls.Add(buttonOk);
            buttonsPanel.Controls.Add(buttonCancel);
            buttonsPanel.Dock = DockStyle.Bottom;
            buttonsPanel.Location = new System.Drawing.Point(0, 39);
            buttonsPanel.Name = "buttonsPanel";
            buttonsPanel.Size = new System.Drawing.Size(409, 33);
            buttonsPanel.TabIndex = 9;
            buttonsPanel.GetChildAt(0).GetChildAt(1).Visibility = ElementVisibility.Collapsed;
            // 
            // progressPanel
            // 
            progressPanel.Controls.Add(amProgressControl1);
            progressPanel.Dock = DockStyle.Bottom;
            progressPanel.Location = new System.Drawing.Point(0, 9);
            progressPanel.Name = "progressPanel";
            progressPanel.Padding = new Padding(5, 0, 5, 0);
            progressPanel.Size = new System.Drawing.Size(409, 30);
            progressPanel.TabIndex = 7;
            progressPanel.Visible = false;
            progressPanel.GetChildAt(0).Padding = new Padding(5, 0, 5, 0);
            progressPanel.GetChildAt(0).GetChildAt(1).Visibility = ElementVisibility.Collapsed;
            // 
            // amProgressControl1
            // 
            amProgressControl1.ConstantLabel = null;
            amProgressControl1.Dock = DockStyle.Fill;
            amProgressControl1.Location = new System.Drawing.Point(5, 0);
            amProgressControl1.Name = "amProgressControl1";
            amProgressControl1.ShowPercentage = false;
            amProgressControl1.Size = new System.Drawing.Size(399, 30);
            amProgressControl1.TabIndex = 7;
            // 
            // AMEditMediaRevisionDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(409, 72);
            Controls.Add(progressPanel);
            Controls.Add(buttonsPanel);
            Controls.Add(panelContents);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "AMEditMediaRevisionDialog";
            RootElement.ApplyShapeToControl = true;
            ShowIcon = false;
            Text = "Edit media";
            ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)buttonOk).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelContents).EndInit();
            panelContents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)buttonsPanel).EndInit();
            buttonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)progressPanel).EndInit();
            progressPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
