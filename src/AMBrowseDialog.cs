/*
 * A dialog for picking an output path, either typed into an autocompleting text box or chosen with
 * a standard open or save file dialog, which then runs an asynchronous export of ExportItem to
 * that path. The OK button stays disabled until the typed text passes the path checks or a file
 * dialog returns OK. Pressing OK locks the inputs, shows the progress control and awaits the data
 * manager's export with a cancellation token. The Cancel handler trips that token after the user
 * confirms. It tells idle from exporting by comparing the label text, so the label strings set
 * here must match the ones it checks.
 */
namespace BraviDor.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using BraviDor.Data;
    using BraviDor.Data.Threading;
    using BraviDor.UI.Data;

    /// <summary> Dialog to browse and select any file/path. </summary>
    public class AMBrowseDialog : AMDialog
    {
        /// <summary>
        /// Fixed at construction. True makes the browse button show the save dialog, seeded from
        /// the typed text, and false makes it show the open dialog.
        /// </summary>
        private readonly bool needToSave;

        /// <summary>
        /// Replaced with a new source on each OK click and null before the first one. The Cancel
        /// handler only calls Cancel when it is non-null.
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource;
        private IContainer components;
        private SaveFileDialog saveFileDialog1;
        private ToolTip toolTip1;
        private OpenFileDialog openFileDialog1;
        protected AMProgressControl amProgressControl1;
        protected AMCheckBox checkBoxIncludeMedia;
        protected Telerik.WinControls.UI.RadPanel radPanel1;
        private TableLayoutPanel tableLayoutPanel1;
        private Telerik.WinControls.UI.RadTextBox radPathTextBox;
        private Telerik.WinControls.UI.RadButton radButtonBrowse;
        private Telerik.WinControls.UI.RadLabel radSelectLabel;

        /// <summary>
        /// Gets the path chosen by user.
        /// </summary>
        public string ReturnedPath
        {
            get
            {
                // The extension is appended with a dot only when the text does not already end
                // with it. For example, with text C:\out\data and Extension xml the result is
                // C:\out\data.xml, while C:\out\data.xml comes back unchanged.
                if (!string.IsNullOrEmpty(this.Extension))
                {
                    return !this.radPathTextBox.Text.EndsWith(this.Extension) ?
                     string.Format("{0}.{1}", this.radPathTextBox.Text, this.Extension) :
                     this.radPathTextBox.Text;
                }

                return this.radPathTextBox.Text;
            }
        }

        /// <summary>
        /// Sets the import label text on left side form.
        /// </summary>
        public string LabelText
        {
            set { this.radSelectLabel.Text = value; }
        }

        /// <summary>
        /// Sets the filter of file dialog when saving.
        /// </summary>
        public string SaveDialogFilter
        {
            set { this.saveFileDialog1.Filter = value; }
        }

        /// <summary>
        /// Sets the filter of file dialog when opening.
        /// </summary>
        public string OpenDialogFilter
        {
            set { this.openFileDialog1.Filter = value; }
        }

        /// <summary>
        /// Sets the text of dialog.
        /// </summary>
        public string DialogText
        {
            set { this.Text = value; }
        }

        /// <summary> Gets/Sets the file extension. </summary>
        public string Extension
        {
            // When null or empty, ReturnedPath is the text box content exactly as typed.
            get;
            set;
        }

        /// <summary>
        /// Sets the text of ok button.
        /// </summary>
        public string OkButtonText
        {
            set { this.ButtonOkText = value; }
        }

        /// <summary>
        /// Sets the initial file name of the save dialog.
        /// </summary>
        public string SaveDialogInitialFileName
        {
            set { this.saveFileDialog1.FileName = value; }
        }

        /// <summary>
        /// Sets availability of button for browsing in file dialog.
        /// </summary>
        public bool BrowseButtonEnabled
        {
            set { this.radButtonBrowse.Enabled = value; }
        }

        /// <summary>
        /// Gets OpenFileDialog control.
        /// </summary>
        protected OpenFileDialog OpenFileDialog => this.openFileDialog1;

        /// <summary>
        /// Gets the textbox holding the path.
        /// </summary>
        protected Telerik.WinControls.UI.RadTextBox PathTextBox => this.radPathTextBox;

        /// <summary>
        /// Gets or sets the item that will be exported.
        /// </summary>
        public object ExportItem { get; set; }

        /// <summary> Gets/Sets the export package category. </summary>
        public PackageCategory packageCategory { get; set; }

        /// <summary>
        /// Gets or sets Label on left side of form.
        /// </summary>
        protected string SelectLabelText
        {
            get { return this.radSelectLabel.Text; }
            set { this.radSelectLabel.Text = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AMBrowseDialog"/> class.
        /// </summary>
        public AMBrowseDialog() : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AMBrowseDialog"/> class.
        /// </summary>
        /// <param name="needToSave">Is dialog for save operation.</param>
        public AMBrowseDialog(bool needToSave)
        {
            this.needToSave = needToSave;
            this.InitializeComponent();

            this.ButtonOkClick += this.ButtonOkClickClick;

            // The designer sets the box to read-only. This makes it editable again so a path can
            // be typed with file-system autocompletion.
            this.radPathTextBox.ReadOnly = false;
            this.radPathTextBox.TextChanged += this.radPathTextBox_TextChanged;
            this.radPathTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.radPathTextBox.AutoCompleteSource = AutoCompleteSource.FileSystem;

            this.radPathTextBox.Select();
            // With no accept button, pressing Enter in the path box does not click any default
            // button.
            this.AcceptButton = null;
            this.radButtonBrowse.Click += this.RadButtonBrowseClick;

            this.ButtonCancelClick += this.CancelButtonClick;
            // OK starts disabled and is enabled only by the TextChanged check or by a file dialog
            // returning OK.
            this.ButtonOkEnabled = false;
        }

        /// <summary>
        /// Handles text change of textbox with path.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Parameters of event.</param>
        protected virtual void radPathTextBox_TextChanged(object sender, EventArgs e)
        {
            // The checks run left to right and stop at the first failure, so invalid characters
            // are rejected before IsPathRooted and GetDirectoryName see the text. Only the folder
            // has to exist, not the file. For example, C:\exports\a.dat enables OK when C:\exports
            // exists. A bare root such as C:\ has no directory name, so OK stays off.
            this.ButtonOkEnabled = !string.IsNullOrEmpty(this.radPathTextBox.Text) && this.radPathTextBox.Text.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Path.IsPathRooted(this.radPathTextBox.Text) && Directory.Exists(Path.GetDirectoryName(this.radPathTextBox.Text));
        }

        /// <summary>
        /// Handles click of button for browsing.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Parameters of event.</param>
        protected virtual void RadButtonBrowseClick(object sender, EventArgs e)
        {
            if (this.needToSave)
            {
                if (!string.IsNullOrWhiteSpace(this.radPathTextBox.Text) && this.radPathTextBox.Text.IndexOfAny(Path.GetInvalidPathChars()) < 0)
                {
                    // Seeds the save dialog from whatever is typed. If the text is an existing
                    // file, it reuses that file's folder and name. If it is an existing directory,
                    // that directory is used. Otherwise the parent folder is used when it exists.
                    // Blank text, or text with illegal path characters, is not used as a seed.
                    var currentDirectory = Directory.GetParent(this.radPathTextBox.Text);
                    // A root path has no parent, so the seed folder becomes empty and the third
                    // branch below is skipped.
                    var initialDirectory = currentDirectory == null ? string.Empty : currentDirectory.FullName;
                    if (File.Exists(this.radPathTextBox.Text))
                    {
                        // Only the name without its extension is put into the dialog's file name
                        // box.
                        this.saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(this.radPathTextBox.Text);
                        this.saveFileDialog1.InitialDirectory = initialDirectory;
                    }
                    else if (Directory.Exists(this.radPathTextBox.Text))
                    {
                        this.saveFileDialog1.InitialDirectory = this.radPathTextBox.Text;
                    }
                    else if (!string.IsNullOrEmpty(initialDirectory) && Directory.Exists(initialDirectory))
                    {
                        this.saveFileDialog1.InitialDirectory = initialDirectory;
                        this.saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(this.radPathTextBox.Text);
                    }
                }

                // Setting the text fires TextChanged, which re-runs the path check. OK is then
                // forced on afterwards, so the dialog's choice wins even when that check would
                // disable it.
                if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.radPathTextBox.Text = this.saveFileDialog1.FileName;
                    this.ButtonOkEnabled = true;
                }
            }
            else
            {
                // The open dialog is shown with whatever state it already has, without reading the
                // typed text.
                if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.radPathTextBox.Text = this.openFileDialog1.FileName;
                    this.ButtonOkEnabled = true;
                }
            }
        }

        /// <summary>
        /// Handles of click of ok button.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Parameters of event.</param>
        protected virtual async void ButtonOkClickClick(object sender, EventArgs e)
        {
            // Declared outside the try so the cancel branch can tell a pre-existing file from one
            // the export created.
            var existedBefore = false;
            try
            {
                // A fresh source per click, so a token cancelled on an earlier run is not reused.
                this.CancellationTokenSource = new CancellationTokenSource();
                this.ButtonOkEnabled = false;
                this.radPathTextBox.Enabled = false;
                this.radButtonBrowse.Enabled = false;
                // CancelButtonClick compares against this exact string to know an export is
                // running.
                this.radSelectLabel.Text = "Exporting...";
                this.amProgressControl1.Visible = true;
                this.checkBoxIncludeMedia.Enabled = false;
                // Export progress reports go straight to the progress control's ReportProgress.
                var progress = new AMProgress(this.amProgressControl1.ReportProgress);
                // Read before the export starts, using the extension-adjusted path that the export
                // also writes to.
                existedBefore = File.Exists(this.ReturnedPath);
                // The include-media checkbox value is read here, and the checkbox has been
                // disabled so it cannot change mid-export.
                await UIDataController.Controller.Manager.ExportAMData(this.ExportItem, this.ReturnedPath, this.CancellationTokenSource.Token, this.checkBoxIncludeMedia.Checked, progress);
            }
            catch (OperationCanceledException)
            {
                // On cancel the possibly partial file at the returned path is removed, so a
                // cancelled export leaves no output. A file with that name that was already there
                // is kept.
                if (!existedBefore && File.Exists(this.ReturnedPath))
                {
                    File.Delete(this.ReturnedPath);
                }
            }
            catch (Exception ex)
            {
                // Any other failure is only shown as a message. Execution still reaches the line
                // below.
                AMMessageBox.ShowErrorMessage(ex.Message);
            }

            // Reached after success, cancellation or a reported error alike, so the modal dialog
            // closes with OK in every case. The disabled controls are not re-enabled before that.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles click of cancel button.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Parameters of event.</param>
        protected void CancelButtonClick(object sender, EventArgs e)
        {
            // The designer's default label text marks the idle state, and Cancel simply closes the
            // dialog.
            if (this.radSelectLabel.Text == "Select Output File:")
            {
                this.Close();
            }

            // While exporting, Cancel asks for confirmation and on Yes signals the token passed to
            // ExportAMData. The dialog stays open here. It closes only when the OK handler's await
            // returns or throws.
            if (this.radSelectLabel.Text == "Exporting...")
            {
                var result = AMMessageBox.ShowConfirmationMessage("Are you sure you want to cancel?", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    if (this.CancellationTokenSource != null)
                    {
                        this.CancellationTokenSource.Cancel();
                    }
                }
            }
        }

        /// <summary>
        /// Disposes all components.
        /// </summary>
        /// <param name="disposing">Is disposing form or not.</param>
        protected override void Dispose(bool disposing)
        {
            // The container holds the tooltip, the only component built with it. Child controls
            // are disposed by the base form.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes all the components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radSelectLabel = new Telerik.WinControls.UI.RadLabel();
            this.radPathTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.radButtonBrowse = new Telerik.WinControls.UI.RadButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.amProgressControl1 = new AMProgressControl();
            this.checkBoxIncludeMedia = new AMCheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSelectLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPathTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIncludeMedia)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // panelContent
            //
            this.panelContent.Controls.Add(this.radPanel1);
            this.panelContent.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelContent.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.panelContent.Size = new System.Drawing.Size(303, 163);
            //
            // radSelectLabel
            //
            this.radSelectLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.radSelectLabel.Location = new System.Drawing.Point(0, 0);
            this.radSelectLabel.Margin = new System.Windows.Forms.Padding(4);
            this.radSelectLabel.Name = "radSelectLabel";
            this.radSelectLabel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.radSelectLabel.Size = new System.Drawing.Size(97, 22);
            this.radSelectLabel.TabIndex = 1;
            this.radSelectLabel.Text = "Select Output File:";
            //
            // radPathTextBox
            //
            this.radPathTextBox.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.radPathTextBox.Location = new System.Drawing.Point(4, 4);
            this.radPathTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.radPathTextBox.Name = "radPathTextBox";
            this.radPathTextBox.ReadOnly = true;
            this.radPathTextBox.Size = new System.Drawing.Size(244, 20);
            this.radPathTextBox.TabIndex = 2;
            this.radPathTextBox.TabStop = false;
            //
            // radButtonBrowse
            //
            this.radButtonBrowse.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.radButtonBrowse.Location = new System.Drawing.Point(256, 4);
            this.radButtonBrowse.Margin = new System.Windows.Forms.Padding(4);
            this.radButtonBrowse.Name = "radButtonBrowse";
            this.radButtonBrowse.Size = new System.Drawing.Size(31, 22);
            this.radButtonBrowse.TabIndex = 3;
            this.radButtonBrowse.Text = ". . .";
            this.toolTip1.SetToolTip(this.radButtonBrowse, "Opens file selection dialog");
            //
            // radPanel1
            //
            this.radPanel1.Controls.Add(this.amProgressControl1);
            this.radPanel1.Controls.Add(this.checkBoxIncludeMedia);
            this.radPanel1.Controls.Add(this.tableLayoutPanel1);
            this.radPanel1.Controls.Add(this.radSelectLabel);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(6, 0);
            this.radPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(291, 163);
            this.radPanel1.TabIndex = 4;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).Width = 0F;
            //
            // amProgressControl1
            //
            this.amProgressControl1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.amProgressControl1.ConstantLabel = null;
            this.amProgressControl1.Location = new System.Drawing.Point(3, 108);
            this.amProgressControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.amProgressControl1.Name = "amProgressControl1";
            this.amProgressControl1.ShowPercentage = false;
            this.amProgressControl1.Size = new System.Drawing.Size(284, 22);
            this.amProgressControl1.TabIndex = 1;
            this.amProgressControl1.Visible = false;
            //
            // checkBoxIncludeMedia
            //
            this.checkBoxIncludeMedia.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeMedia.Location = new System.Drawing.Point(4, 64);
            this.checkBoxIncludeMedia.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxIncludeMedia.Name = "checkBoxIncludeMedia";
            this.checkBoxIncludeMedia.Size = new System.Drawing.Size(137, 18);
            this.checkBoxIncludeMedia.TabIndex = 5;
            this.checkBoxIncludeMedia.Text = "Include assigned media";
            this.checkBoxIncludeMedia.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.radPathTextBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radButtonBrowse, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 22);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(291, 37);
            this.tableLayoutPanel1.TabIndex = 4;
            //
            // AMBrowseDialog
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(303, 200);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "AMBrowseDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "AMBrowseDialog";
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radSelectLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPathTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIncludeMedia)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
