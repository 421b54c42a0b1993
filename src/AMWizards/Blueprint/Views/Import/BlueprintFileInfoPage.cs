/*
 * Reads a blueprint archive on a worker thread and shows its metadata. On the UI thread it stores
 * the read blueprint as the wizard's blueprint, resets assigned computers, and records Success or
 * Error. The load state, the loaded path and the last error are shared by the members.
 * ShowBlueprint uses them to fill the labels and show the error panel. ValidatePage turns the
 * state into the wizard's decision to go on. The error link reads the stored error. A revisit with
 * the same path after a successful read only redraws the labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data.Validation;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data.Blueprints;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import
{
    /// <summary>
    /// Second import page: reads the blueprint archive chosen on the first page and shows its
    /// metadata (file, name, version, author, corporation, description). The blueprint read
    /// becomes the wizard's blueprint; when it cannot be read the page says so, offers the error
    /// details through a link and does not let the wizard go on.
    /// </summary>
    public class BlueprintFileInfoPage : BaseBlueprintWizardPage
    {
        #region Fields

        /// <summary>
        /// Starts as Loading, so ValidatePage refuses the page until the first read has finished.
        /// </summary>
        private BlueprintLoadingInfo _loadingInfo = BlueprintLoadingInfo.Loading;

        /// <summary>
        /// The file the shown blueprint (or the error) comes from.
        /// </summary>
        private string _loadedFilePath;

        /// <summary>
        /// Set only by a failed read and cleared whenever a new read starts.
        /// </summary>
        private Exception _loadingError;

        /// <summary>
        /// The cast throws InvalidCastException if the handler stored by the constructor does not
        /// implement the import interface.
        /// </summary>
        private IBlueprintImportCallbackHandler Callback => (IBlueprintImportCallbackHandler)CallBackHandler;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the controls and sets their captions; the public constructor chains here before
        /// it stores the callback.
        /// </summary>
        private BlueprintFileInfoPage()
        {
            InitializeComponent();
            SetUpVisualElements();
        }

        public BlueprintFileInfoPage(IBlueprintImportCallbackHandler callback)
            : this()
        {
            CallBackHandler = callback;
        }

        private void SetUpVisualElements()
        {
            labelFile.Text = WizardMessages.BpImportBlueprintFileInfoPage_LabelFile;
            labelName.Text = WizardMessages.BpImportBlueprintFileInfoPage_LabelName;
            labelVersion.Text = WizardMessages.BpImportBlueprintFileInfoPage_LabelVersion;
            labelAuthor.Text = WizardMessages.BpImportBlueprintFileInfoPage_LabelAuthor;
            labelCorporation.Text = WizardMessages.BpImportBlueprintFileInfoPage_LabelCorporation;
            labelDescription.Text = WizardMessages.BpImportBlueprintFileInfoPage_LabelDescription;
            // The same trimmed text is what ValidatePage reports after a failed read.
            linkLabelError.Text = WizardMessages.BpImportBlueprintFileInfoPage_LabelError.Trim();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the chosen file unless the blueprint shown was read from it already, so coming
        /// back to this page keeps the choices made on the later pages.
        /// </summary>
        public override async void LoadData()
        {
            base.LoadData();
            PageDescription = WizardMessages.BpImport_BlueprintFileInfoPage_PageDescription;

            var filePath = Callback.FilePath;
            // Ordinal comparison treats paths that differ only in letter case as different files
            // and triggers a new read.
            if (_loadingInfo == BlueprintLoadingInfo.Success && string.Equals(filePath, _loadedFilePath, StringComparison.Ordinal))
            {
                ShowBlueprint(ActiveBlueprint);
                return;
            }

            // The state is reset before the await, so a validation during the read gets the
            // Loading answer. The file label already shows the new path while the other labels are
            // cleared.
            _loadingInfo = BlueprintLoadingInfo.Loading;
            _loadingError = null;
            _loadedFilePath = filePath;
            ShowBlueprint(null);
            ShowLoadingLabel(WizardMessages.BpImport_BlueprintFileInfoPage_BlueprintLoadingFailed);

            try
            {
                // Reading unpacks the archive's description, which can take a while for a large
                // file, so it runs off the UI thread.
                var blueprint = await Task.Run(() => AMBlueprint.Load(filePath));

                // When LoadData runs on the UI thread, the code after the await resumes there, so
                // the labels and the wizard state are updated on that thread.
                SetBlueprint(blueprint);
                // Computers assigned to the collections of an earlier blueprint do not apply.
                Callback.ResetAssignedComputers();
                // Set before ShowBlueprint so the error panel from an earlier failed read is
                // hidden.
                _loadingInfo = BlueprintLoadingInfo.Success;
                ShowBlueprint(blueprint);
            }
            catch (Exception ex)
            {
                // Clears the wizard's blueprint so later pages do not keep one read from a
                // previous file. Error is set before ShowBlueprint so the panel appears.
                SetBlueprint(null);
                _loadingError = ex;
                _loadingInfo = BlueprintLoadingInfo.Error;
                ShowBlueprint(null);
            }
            finally
            {
                // Runs after both success and failure.
                HideLoadingLabel();
            }
        }

        /// <summary>
        /// Fills the value labels from the blueprint; null clears them. The error link shows only
        /// after a failed read.
        /// </summary>
        private void ShowBlueprint(AMBlueprint blueprint)
        {
            // The path is shown even after a failed read, because it is recorded before reading
            // starts.
            valueFile.Text = _loadedFilePath ?? string.Empty;
            valueName.Text = blueprint?.Name ?? string.Empty;
            valueVersion.Text = blueprint?.Version ?? string.Empty;
            valueAuthor.Text = blueprint?.Author ?? string.Empty;
            valueCorporation.Text = blueprint?.Company ?? string.Empty;
            valueDescription.Text = blueprint?.Description ?? string.Empty;
            panelError.Visible = _loadingInfo == BlueprintLoadingInfo.Error;
        }

        /// <summary>
        /// The page is valid only once the blueprint has been read.
        /// </summary>
        protected override ValidationResult ValidatePage()
        {
            // Loading falls through to the default branch, so the wizard cannot go on while a read
            // is still running.
            switch (_loadingInfo)
            {
                case BlueprintLoadingInfo.Success:
                    return new ValidationResult(true);
                case BlueprintLoadingInfo.Error:
                    return new ValidationResult(WizardMessages.BpImportBlueprintFileInfoPage_LabelError.Trim());
                default:
                    return new ValidationResult(WizardMessages.BpImport_BlueprintFileInfoPage_BlueprintLoadingFailed);
            }
        }

        /// <summary>
        /// Shows why the file could not be read: the message of the error and of each error
        /// behind it.
        /// </summary>
        private void LinkLabelErrorLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_loadingError == null)
            {
                return;
            }

            var details = new StringBuilder();
            // Example: an exception wrapping one inner exception yields two lines, outer message
            // first.
            for (var ex = _loadingError; ex != null; ex = ex.InnerException)
            {
                details.AppendLine(ex.Message);
            }

            // TrimEnd drops the newline left by the last AppendLine.
            AMMessageBox.ShowErrorMessage(ParentForm, details.ToString().TrimEnd());
        }

        #endregion

        #region Designer

        private IContainer components;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private TableLayoutPanel tableLayoutPanelInfo;
        private Telerik.WinControls.UI.RadLabel labelFile;
        private Telerik.WinControls.UI.RadLabel valueFile;
        private Telerik.WinControls.UI.RadLabel labelName;
        private Telerik.WinControls.UI.RadLabel valueName;
        private Telerik.WinControls.UI.RadLabel labelVersion;
        private Telerik.WinControls.UI.RadLabel valueVersion;
        private Telerik.WinControls.UI.RadLabel labelAuthor;
        private Telerik.WinControls.UI.RadLabel valueAuthor;
        private Telerik.WinControls.UI.RadLabel labelCorporation;
        private Telerik.WinControls.UI.RadLabel valueCorporation;
        private Telerik.WinControls.UI.RadLabel labelDescription;
        private Telerik.WinControls.UI.RadLabel valueDescription;
        private Panel panelError;
        private PictureBox pictureBoxError;
        private LinkLabel linkLabelError;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Caption and value labels share a font; only value labels wrap, so a long description
        /// breaks over several lines.
        /// </summary>
        private static Telerik.WinControls.UI.RadLabel CreateCaptionLabel(string name)
        {
            return new Telerik.WinControls.UI.RadLabel
            {
                AutoSize = false,
                Dock = DockStyle.Fill,
                Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186))),
                ForeColor = Color.FromArgb(43, 87, 154),
                Name = name,
                TextAlignment = ContentAlignment.TopLeft
            };
        }

        private static Telerik.WinControls.UI.RadLabel CreateValueLabel(string name)
        {
            return new Telerik.WinControls.UI.RadLabel
            {
                AutoSize = false,
                Dock = DockStyle.Fill,
                Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186))),
                Name = name,
                TextAlignment = ContentAlignment.TopLeft,
                TextWrap = true
            };
        }

        /// <summary>
        /// The table has a 170-pixel caption column and a value column that fills the rest. Five
        /// rows are 24 pixels high, and the description row takes the remaining height. The error
        /// panel, docked below the table, starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.tableLayoutPanelInfo = new TableLayoutPanel();
            this.labelFile = CreateCaptionLabel("labelFile");
            this.valueFile = CreateValueLabel("valueFile");
            this.labelName = CreateCaptionLabel("labelName");
            this.valueName = CreateValueLabel("valueName");
            this.labelVersion = CreateCaptionLabel("labelVersion");
            this.valueVersion = CreateValueLabel("valueVersion");
            this.labelAuthor = CreateCaptionLabel("labelAuthor");
            this.valueAuthor = CreateValueLabel("valueAuthor");
            this.labelCorporation = CreateCaptionLabel("labelCorporation");
            this.valueCorporation = CreateValueLabel("valueCorporation");
            this.labelDescription = CreateCaptionLabel("labelDescription");
            this.valueDescription = CreateValueLabel("valueDescription");
            this.panelError = new Panel();
            this.pictureBoxError = new PictureBox();
            this.linkLabelError = new LinkLabel();
            ((ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            this.tableLayoutPanelInfo.SuspendLayout();
            this.panelError.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxError)).BeginInit();
            this.SuspendLayout();
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.tableLayoutPanelInfo);
            this.radPanel1.Controls.Add(this.panelError);
            this.radPanel1.Dock = DockStyle.Fill;
            this.radPanel1.Location = new Point(0, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Padding = new Padding(1);
            this.radPanel1.Size = new Size(694, 300);
            this.radPanel1.TabIndex = 0;
            // 
            // tableLayoutPanelInfo
            // 
            this.tableLayoutPanelInfo.ColumnCount = 2;
            this.tableLayoutPanelInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
            this.tableLayoutPanelInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelInfo.Controls.Add(this.labelFile, 0, 0);
            this.tableLayoutPanelInfo.Controls.Add(this.valueFile, 1, 0);
            this.tableLayoutPanelInfo.Controls.Add(this.labelName, 0, 1);
            this.tableLayoutPanelInfo.Controls.Add(this.valueName, 1, 1);
            this.tableLayoutPanelInfo.Controls.Add(this.labelVersion, 0, 2);
            this.tableLayoutPanelInfo.Controls.Add(this.valueVersion, 1, 2);
            this.tableLayoutPanelInfo.Controls.Add(this.labelAuthor, 0, 3);
            this.tableLayoutPanelInfo.Controls.Add(this.valueAuthor, 1, 3);
            this.tableLayoutPanelInfo.Controls.Add(this.labelCorporation, 0, 4);
            this.tableLayoutPanelInfo.Controls.Add(this.valueCorporation, 1, 4);
            this.tableLayoutPanelInfo.Controls.Add(this.labelDescription, 0, 5);
            this.tableLayoutPanelInfo.Controls.Add(this.valueDescription, 1, 5);
            this.tableLayoutPanelInfo.Dock = DockStyle.Fill;
            this.tableLayoutPanelInfo.Location = new Point(1, 1);
            this.tableLayoutPanelInfo.Name = "tableLayoutPanelInfo";
            this.tableLayoutPanelInfo.Padding = new Padding(10);
            this.tableLayoutPanelInfo.RowCount = 6;
            this.tableLayoutPanelInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanelInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanelInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanelInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanelInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanelInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelInfo.Size = new Size(692, 268);
            this.tableLayoutPanelInfo.TabIndex = 1;
            // 
            // panelError
            // 
            this.panelError.Controls.Add(this.linkLabelError);
            this.panelError.Controls.Add(this.pictureBoxError);
            this.panelError.Dock = DockStyle.Bottom;
            this.panelError.Location = new Point(1, 269);
            this.panelError.Name = "panelError";
            this.panelError.Padding = new Padding(10, 5, 10, 5);
            this.panelError.Size = new Size(692, 30);
            this.panelError.TabIndex = 2;
            this.panelError.Visible = false;
            // 
            // pictureBoxError
            // 
            this.pictureBoxError.Dock = DockStyle.Left;
            this.pictureBoxError.Image = SystemIcons.Error.ToBitmap();
            this.pictureBoxError.Location = new Point(10, 5);
            this.pictureBoxError.Name = "pictureBoxError";
            this.pictureBoxError.Size = new Size(26, 20);
            this.pictureBoxError.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxError.TabIndex = 0;
            this.pictureBoxError.TabStop = false;
            // 
            // linkLabelError
            // 
            this.linkLabelError.Dock = DockStyle.Fill;
            this.linkLabelError.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.linkLabelError.Location = new Point(36, 5);
            this.linkLabelError.Name = "linkLabelError";
            this.linkLabelError.Size = new Size(646, 20);
            this.linkLabelError.TabIndex = 1;
            this.linkLabelError.TabStop = true;
            this.linkLabelError.Text = "Errors occured during blueprint open. Click on link to see details.";
            this.linkLabelError.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLabelError.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabelErrorLinkClicked);
            // 
            // BlueprintFileInfoPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.radPanel1);
            this.Name = "BlueprintFileInfoPage";
            this.Size = new Size(694, 300);
            ((ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.tableLayoutPanelInfo.ResumeLayout(false);
            this.panelError.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxError)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
