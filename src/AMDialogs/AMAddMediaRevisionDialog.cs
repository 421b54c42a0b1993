/*
 * A dialog that imports a new revision for a media item: the user picks a source file or folder,
 * and Import is enabled only while the typed path exists on disk. Pressing Import hides the button
 * row, shows the progress panel and passes the path, plus the revision folder the manager gives
 * for the media id, to the manager's MoveFilesTask with a fresh cancellation token. Closing the
 * window while the progress control reports work in progress asks for confirmation and either
 * cancels that token or keeps the window open. Whether the transfer succeeds or throws, the dialog
 * ends with DialogResult.OK.
 */
using System;
using BraviDor.Data;
using BraviDor.Data.Threading;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using BraviDor.UI.Controls.Properties;

namespace BraviDor.UI.Controls.AMDialogs
{
	public class AMAddMediaRevisionDialog : RadForm
	{
		/// <summary>
		/// Created anew in PerformFileOperations for each run and null until then, which is why the
		/// closing handler checks it before cancelling.
		/// </summary>
		protected CancellationTokenSource CancellationTokenSource;
		private System.ComponentModel.IContainer components;
		protected RadTextBox textboxSourcePath;
		protected RadButton buttonOk;
		protected RadButton buttonCancel;
		protected AMProgressControl amProgressControl1;
		protected RadPanel panelContents;
		protected RadPanel buttonsPanel;
		protected RadPanel progressPanel;
		protected RadButton buttonBrowseFile;
		protected RadButton buttonBrowseFolder;
		private ToolTip toolTipInfo;
		/// <summary>
		/// Set only by the parameterized constructor; the parameterless one leaves it null and does
		/// not wire the TextChanged handler that enables Import.
		/// </summary>
		private MediaInfo Media { get; set; }
		public AMAddMediaRevisionDialog(MediaInfo media)
		{
			InitializeDialog();
			Media = media;
			Text = "Add new revision: " + Media;
			// Subscribed after InitializeDialog has cleared the text box, so validation runs on
			// the user's later edits.
			textboxSourcePath.TextChanged += RadBrowseEditor1OnTextChanged;
		}
		public AMAddMediaRevisionDialog()
		{
			InitializeDialog();
		}

		private void InitializeDialog()
		{
			InitializeComponent();
			amProgressControl1.ConstantLabel = "Importing";
			amProgressControl1.ShowPercentage = true;
			// Stays disabled until RadBrowseEditor1OnTextChanged sees an existing path.
			buttonOk.Enabled = false;
			this.MaximizeBox = false;
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			toolTipInfo.SetToolTip(buttonBrowseFile, "Browse File");
			toolTipInfo.SetToolTip(buttonBrowseFolder, "Browse Folder");
			this.textboxSourcePath.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			// Suggestions cover directories only; files still reach the box through the file
			// browser.
			this.textboxSourcePath.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
			textboxSourcePath.Text = "";
		}

		private void RadBrowseEditor1OnTextChanged(object sender, EventArgs eventArgs)
		{
			if (!(sender is RadTextBox radTextbox))
			{
				return;
			}
			var src = radTextbox.Text;
			// Either kind of path passes: an existing .iso file or an existing folder enables
			// Import, while empty text or a path not on disk disables it.
			buttonOk.Enabled = !string.IsNullOrEmpty(src) && 
				(Directory.Exists(src) || File.Exists(src));
		}

		protected virtual async void ButtonOk_Click(object sender, EventArgs e)
		{
			textboxSourcePath.Enabled = false;
			buttonBrowseFolder.Enabled = false;
			buttonBrowseFile.Enabled = false;
			buttonOk.Enabled = false;
			// The Close button lives in the hidden row, so during the import the user can only
			// cancel by closing the window, which goes through the FormClosing handler.
			buttonsPanel.Visible = false;
			progressPanel.Visible = true;
		    var sourceDir = textboxSourcePath.Text;
		    var targetDir = UIDataController.Controller.Manager.GetRevisionFolder(Media.Id, sourceDir);
            PerformFileOperations(sourceDir, targetDir);
        }

        protected async void PerformFileOperations(string sourceDir, string targetDir)
		{
            CancellationTokenSource = new CancellationTokenSource();
            try
			{
				await UIDataController.Controller.Manager.MoveFilesTask(sourceDir,targetDir, amProgressControl1.ReportProgress, CancellationTokenSource.Token);
			}
			catch (Exception ex)
			{
				AMMessageBox.ShowErrorMessage(ex.Message);
			}
			// Reached after success and after the error message alike; setting OK also makes the
			// closing handler return early without a prompt.
			DialogResult = DialogResult.OK;
		}

		protected void ButtonCancel_Click(object sender, EventArgs e)
		{
            Close();
		}
		protected void AMProgressControlTestDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				return;
			// Before Import is pressed, or once the work has stopped, the window closes without
			// asking.
			if (!amProgressControl1.InProgress)
			{
				return;
			}
			if (AMMessageBox.ShowConfirmationMessage("Are you sure you want to cancel?", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
              if (CancellationTokenSource!=null)
                  CancellationTokenSource.Cancel();				
			}
			else
			{
				// Keeps the dialog open and lets the transfer run on.
				e.Cancel = true;
			}
		}

		private void buttonBrowseFolder_Click(object sender, EventArgs e)
		{
			var fb = new FolderBrowserDialogEx()
			{
				SelectedPath = textboxSourcePath.Text
			};
			if (fb.ShowDialog() == DialogResult.OK)
			{
				// Assigning the text raises TextChanged, so the chosen path is validated like
				// typed input.
				textboxSourcePath.Text = fb.SelectedPath;
			}
		}

		private void buttonBrowseFile_Click(object sender, EventArgs e)
		{
            var sfd = new OpenFileDialog
            {
                Filter = @"Media Files |*.zip;*.iso"
            };
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				textboxSourcePath.Text = sfd.FileName;
			}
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
			textboxSourcePath = new RadTextBox();
			buttonOk = new RadButton();
			buttonCancel = new RadButton();
			panelContents = new RadPanel();
			buttonBrowseFile = new RadButton();
			buttonBrowseFolder = new RadButton();
			buttonsPanel = new RadPanel();
			progressPanel = new RadPanel();
			amProgressControl1 = new AMProgressControl();
			toolTipInfo = new ToolTip(components);
			((System.ComponentModel.ISupportInitialize)textboxSourcePath).BeginInit();
			((System.ComponentModel.ISupportInitialize)buttonOk).BeginInit();
			((System.ComponentModel.ISupportInitialize)buttonCancel).BeginInit();
			((System.ComponentModel.ISupportInitialize)panelContents).BeginInit();
			panelContents.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)buttonBrowseFile).BeginInit();
			((System.ComponentModel.ISupportInitialize)buttonBrowseFolder).BeginInit();
			((System.ComponentModel.ISupportInitialize)buttonsPanel).BeginInit();
			buttonsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)progressPanel).BeginInit();
			progressPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			SuspendLayout();
			// 
			// textboxSourcePath
			// 
			textboxSourcePath.Location = new System.Drawing.Point(12, 10);
			textboxSourcePath.Name = "textboxSourcePath";
			textboxSourcePath.Size = new System.Drawing.Size(312, 20);
			textboxSourcePath.TabIndex = 0;
			// 
			// buttonOk
			// 
			buttonOk.Location = new System.Drawing.Point(254, 3);
			buttonOk.Name = "buttonOk";
			buttonOk.Size = new System.Drawing.Size(70, 24);
			buttonOk.TabIndex = 5;
			buttonOk.Text = "Import";
			buttonOk.Click += ButtonOk_Click;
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
			panelContents.Controls.Add(buttonBrowseFile);
			panelContents.Controls.Add(textboxSourcePath);
			panelContents.Controls.Add(buttonBrowseFolder);
			panelContents.Dock = DockStyle.Fill;
			panelContents.Location = new System.Drawing.Point(0, 0);
			panelContents.Name = "panelContents";
			panelContents.Size = new System.Drawing.Size(409, 72);
			panelContents.TabIndex = 8;
			panelContents.GetChildAt(0).GetChildAt(1).Visibility = ElementVisibility.Collapsed;
			// 
			// buttonBrowseFile
			// 
			buttonBrowseFile.Image = Resources.file1;
			buttonBrowseFile.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			buttonBrowseFile.Location = new System.Drawing.Point(370, 10);
			buttonBrowseFile.Name = "buttonBrowseFile";
			buttonBrowseFile.Size = new System.Drawing.Size(34, 20);
			buttonBrowseFile.TabIndex = 7;
			buttonBrowseFile.Click += buttonBrowseFile_Click;
			// 
			// buttonBrowseFolder
			// 
			buttonBrowseFolder.Image = Resources.Folder;
			buttonBrowseFolder.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			buttonBrowseFolder.Location = new System.Drawing.Point(330, 10);
			buttonBrowseFolder.Name = "buttonBrowseFolder";
			buttonBrowseFolder.Size = new System.Drawing.Size(34, 20);
			buttonBrowseFolder.TabIndex = 6;
			buttonBrowseFolder.Click += buttonBrowseFolder_Click;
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
			// AMAddMediaRevisionDialog
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			BackColor = System.Drawing.Color.White;
			ClientSize = new System.Drawing.Size(409, 72);
			Controls.Add(progressPanel);
			Controls.Add(buttonsPanel);
			Controls.Add(panelContents);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "AMAddMediaRevisionDialog";
			RootElement.ApplyShapeToControl = true;
			ShowIcon = false;
			Text = "Import:";
			ThemeName = "ControlDefault";
			FormClosing += AMProgressControlTestDialog_FormClosing;
			((System.ComponentModel.ISupportInitialize)textboxSourcePath).EndInit();
			((System.ComponentModel.ISupportInitialize)buttonOk).EndInit();
			((System.ComponentModel.ISupportInitialize)buttonCancel).EndInit();
			((System.ComponentModel.ISupportInitialize)panelContents).EndInit();
			panelContents.ResumeLayout(false);
			panelContents.PerformLayout();
			((System.ComponentModel.ISupportInitialize)buttonBrowseFile).EndInit();
			((System.ComponentModel.ISupportInitialize)buttonBrowseFolder).EndInit();
			((System.ComponentModel.ISupportInitialize)buttonsPanel).EndInit();
			buttonsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)progressPanel).EndInit();
			progressPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			ResumeLayout(false);
		}
	}
}
