/*
 * Collects vendor, software, version, language and a source path for a media import, then creates
 * the media folder and starts copying into it. The list constructor fills each dropdown with the
 * distinct values from existing media, and the suggestion constructor pre-fills and locks them.
 * Every dropdown or path edit re-runs validation, which enables OK only when the path exists and
 * all fields are non-empty and free of illegal characters. OK builds Media, reads Revision from
 * the folder name, and hands the path and folder to PerformFileOperations.
 */
using BraviDor.Data;
using BraviDor.UI.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMDialogs
{
    /// <summary>
    /// Reuses the base dialog's path box, browse buttons, OK button and progress panel, and adds
    /// the four metadata dropdowns.
    /// </summary>
    public class AMImportMediaDialog : AMAddMediaRevisionDialog
    {
        /// <summary>
        /// Raw path as typed; the property getter decides whether it is reported.
        /// </summary>
        private string _mediaSourcePath;
        private IContainer components;
        private Telerik.WinControls.UI.RadDropDownList dropDownListLanguage;
        private Telerik.WinControls.UI.RadLabel languageLabel;
        private Telerik.WinControls.UI.RadLabel versionLabel;
        private Telerik.WinControls.UI.RadLabel softwareLabel;
        private Telerik.WinControls.UI.RadLabel vendorLabel;
        private ToolTip toolTip1;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadDropDownList dropDownListVendor;
        private Telerik.WinControls.UI.RadDropDownList dropDownListVersion;
        private Telerik.WinControls.UI.RadDropDownList dropDownListSoftware;

        /// <summary>
        /// Set only in ButtonOk_Click, from the last segment of the media folder path.
        /// </summary>
        public int Revision { get; set; }

        public string MediaSourcePath
        {
            get
            {
                // A path that is neither an existing directory nor an existing file reads back as
                // empty, so an empty value means "not usable" to CheckIfOkCanBeEnabled.
                if (!Directory.Exists(_mediaSourcePath) && !File.Exists(_mediaSourcePath))
                    return string.Empty;
                return _mediaSourcePath;
            }
            set
            {
                _mediaSourcePath = value;
            }
        }

        /// <summary>
        /// Null until OK is clicked; each click-through gets a fresh Guid.
        /// </summary>
        public MediaInfo Media { get; private set; }

        public AMImportMediaDialog()
        {
            this.InitializeComponent();
            this.Text = "Import media";
            this.dropDownListLanguage.Text = "EN";
            // Events are attached after the default text is set, so that assignment raises no
            // validation tooltip.
            this.AttachEvents();
        }

        public AMImportMediaDialog(IEnumerable<MediaInfo> mediaList)
        {
            this.InitializeComponent();
            this.Text = "Import media";
            List<string> vendors = new List<string>();
            List<string> softwareNames = new List<string>();
            List<string> versions = new List<string>();
            List<string> languages = new List<string>();
            if (mediaList != null)
            {
                foreach (MediaInfo media in mediaList)
                {
                    // All(v != x) adds a value only the first time it is seen, keeping first-seen
                    // order; a null vendor is added at most once.
                    if (vendors.All<string>((Func<string, bool>)(v => v != media.Vendor)))
                        vendors.Add(media.Vendor);
                    if (softwareNames.All<string>((Func<string, bool>)(v => v != media.SoftwareName)))
                        softwareNames.Add(media.SoftwareName);
                    if (versions.All<string>((Func<string, bool>)(v => v != media.Version)))
                        versions.Add(media.Version);
                    if (languages.All<string>((Func<string, bool>)(v => v != media.Language)))
                        languages.Add(media.Language);
                }
            }
            this.dropDownListVendor.DataSource = (object)vendors;
            this.dropDownListSoftware.DataSource = (object)softwareNames;
            this.dropDownListVersion.DataSource = (object)versions;
            // EN is always offered, even when no existing media uses it or the list is empty.
            if (languages.All<string>((Func<string, bool>)(lng => lng != "EN")))
                languages.Add("EN");
            this.dropDownListLanguage.DataSource = (object)languages;
            // Clearing the text after binding leaves no item preselected, so the user must choose
            // or type each field.
            this.dropDownListVendor.Text = "";
            this.dropDownListSoftware.Text = "";
            this.dropDownListVersion.Text = "";
            this.dropDownListLanguage.Text = "";
            this.AttachEvents();
        }

        /// <summary>
        /// Goes through the list constructor with an empty list, so each dropdown holds no items
        /// except EN in the language list, and events are already attached.
        /// </summary>
        public AMImportMediaDialog(MediaInfo suggestedMediaInfo)
          : this((IEnumerable<MediaInfo>)new List<MediaInfo>())
        {
            // These assignments raise TextChanged, so validation and the OK state are recomputed
            // for the suggested values.
            this.dropDownListVendor.Text = suggestedMediaInfo.Vendor;
            this.dropDownListSoftware.Text = suggestedMediaInfo.SoftwareName;
            this.dropDownListVersion.Text = suggestedMediaInfo.Version;
            this.dropDownListLanguage.Text = suggestedMediaInfo.Language;
            this.DisableDropDowns();
        }

        private void DisableDropDowns()
        {
            this.dropDownListVendor.Enabled = false;
            this.dropDownListSoftware.Enabled = false;
            this.dropDownListVersion.Enabled = false;
            this.dropDownListLanguage.Enabled = false;
        }

        private void AttachEvents()
        {
            this.dropDownListVendor.TextChanged += new EventHandler(this.RadDropDownListOnTextChanged);
            this.dropDownListSoftware.TextChanged += new EventHandler(this.RadDropDownListOnTextChanged);
            this.dropDownListVersion.TextChanged += new EventHandler(this.RadDropDownListOnTextChanged);
            this.dropDownListLanguage.TextChanged += new EventHandler(this.RadDropDownListOnTextChanged);
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);
            this.textboxSourcePath.TextChanged += new EventHandler(this.RadBrowseEditor1OnTextChanged);
        }

        /// <summary>
        /// Only a RadTextBox with non-null text updates the path, but the OK state is rechecked for
        /// any sender.
        /// </summary>
        private void RadBrowseEditor1OnTextChanged(object sender, EventArgs eventArgs)
        {
            Telerik.WinControls.UI.RadTextBox radTextBox = sender as Telerik.WinControls.UI.RadTextBox;
            if (radTextBox != null && radTextBox.Text != null)
                this.MediaSourcePath = radTextBox.Text;
            this.CheckIfOkCanBeEnabled();
        }

        protected override void ButtonOk_Click(object sender, EventArgs eventArgs)
        {
            // The path box is disabled below, so a second click while files are being processed
            // returns here.
            if (!this.textboxSourcePath.Enabled)
                return;
            this.textboxSourcePath.Enabled = false;
            this.buttonBrowseFolder.Enabled = false;
            this.buttonBrowseFile.Enabled = false;
            this.buttonOk.Enabled = false;
            // Swaps the button row for the progress panel for the rest of the import.
            this.buttonsPanel.Visible = false;
            this.progressPanel.Visible = true;
            this.Media = new MediaInfo()
            {
                Id = Guid.NewGuid(),
                Vendor = this.dropDownListVendor.Text,
                SoftwareName = this.dropDownListSoftware.Text,
                Language = this.dropDownListLanguage.Text,
                Version = this.dropDownListVersion.Text
            };
            // The target folder comes from the data controller's manager for this media and source
            // path.
            string mediaFolder = UIDataController.Controller.Manager.GetMediaFolder(this.Media, this.MediaSourcePath);
            // The last separator-separated segment of the media folder must be an integer; for
            // "...\Media\3" Revision becomes 3, and a non-numeric segment makes Convert.ToInt32
            // throw before any file operation starts.
            this.Revision = Convert.ToInt32(((IEnumerable<string>)mediaFolder.Split(Path.DirectorySeparatorChar)).Last<string>());
            this.PerformFileOperations(this.MediaSourcePath, mediaFolder);
        }

        private void RadDropDownListOnTextChanged(object sender, EventArgs eventArgs)
        {
            Telerik.WinControls.UI.RadDropDownList radDropDownList = sender as Telerik.WinControls.UI.RadDropDownList;
            if (radDropDownList != null)
            {
                // The previous tooltip is hidden first so a stale message does not stay up. An
                // empty field shows only the "cannot be empty" message, because an empty string
                // contains no illegal characters.
                this.toolTip1.Hide((IWin32Window)radDropDownList);
                if (string.IsNullOrEmpty(radDropDownList.Text))
                    this.toolTip1.Show(string.Format("{0} field cannot be empty.", (object)radDropDownList.Tag), (IWin32Window)radDropDownList, 0, -20, 3000);
                if (!AMImportMediaDialog.ValidateTextBoxText(radDropDownList.Text))
                    this.toolTip1.Show(string.Format("{0} field contains illegal characters.", (object)radDropDownList.Tag), (IWin32Window)radDropDownList, 0, -20, 3000);
            }
            this.CheckIfOkCanBeEnabled();
        }

        private void CheckIfOkCanBeEnabled()
        {
            // OK needs an existing source path, every text box in the contents panel non-empty and
            // free of illegal characters, and every dropdown likewise.
            this.buttonOk.Enabled = !string.IsNullOrEmpty(this.MediaSourcePath) && this.panelContents.Controls.OfType<Telerik.WinControls.UI.RadTextBox>().All<Telerik.WinControls.UI.RadTextBox>((Func<Telerik.WinControls.UI.RadTextBox, bool>)(t =>
            {
                // An empty text box fails here, because ValidateTextBoxText alone accepts an empty
                // string.
                if (!string.IsNullOrEmpty(t.Text))
                    return AMImportMediaDialog.ValidateTextBoxText(t.Text);
                return false;
            })) && this.CheckIfAllFieldsAreFilled();
        }

        private bool CheckIfAllFieldsAreFilled()
        {
            return this.panelContents.Controls.OfType<Telerik.WinControls.UI.RadDropDownList>().All<Telerik.WinControls.UI.RadDropDownList>((Func<Telerik.WinControls.UI.RadDropDownList, bool>)(t => !string.IsNullOrEmpty(t.Text) && AMImportMediaDialog.ValidateTextBoxText(t.Text)));
        }

        /// <summary>
        /// Returns false if any listed character appears; "A+B" fails, while "" and "Office 2016"
        /// pass.
        /// </summary>
        private static bool ValidateTextBoxText(string text)
        {
            return text.IndexOfAny("[];|=+*?<>@\"".ToCharArray()) == -1;
        }

        /// <summary>
        /// Closing the dialog cancels the token source when one has been created, and otherwise
        /// does nothing.
        /// </summary>
        private void AMImportMediaDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.CancellationTokenSource == null)
                return;
            this.CancellationTokenSource.Cancel();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The new dropdowns are added to panelContents, which is where the validation methods look
        /// for controls. The base dialog's inherited controls are only repositioned here, and the
        /// title set here is replaced by the constructors.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = (IContainer)new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resourceManager = new System.ComponentModel.ComponentResourceManager(typeof(AMImportMediaDialog));
            this.vendorLabel = new Telerik.WinControls.UI.RadLabel();
            this.softwareLabel = new Telerik.WinControls.UI.RadLabel();
            this.versionLabel = new Telerik.WinControls.UI.RadLabel();
            this.languageLabel = new Telerik.WinControls.UI.RadLabel();
            this.dropDownListLanguage = new Telerik.WinControls.UI.RadDropDownList();
            this.toolTip1 = new ToolTip(this.components);
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.dropDownListVendor = new Telerik.WinControls.UI.RadDropDownList();
            this.dropDownListSoftware = new Telerik.WinControls.UI.RadDropDownList();
            this.dropDownListVersion = new Telerik.WinControls.UI.RadDropDownList();
            this.textboxSourcePath.BeginInit();
            this.buttonOk.BeginInit();
            this.buttonCancel.BeginInit();
            this.panelContents.BeginInit();
            this.panelContents.SuspendLayout();
            this.buttonsPanel.BeginInit();
            this.buttonsPanel.SuspendLayout();
            this.progressPanel.BeginInit();
            this.progressPanel.SuspendLayout();
            this.buttonBrowseFile.BeginInit();
            this.buttonBrowseFolder.BeginInit();
            this.vendorLabel.BeginInit();
            this.softwareLabel.BeginInit();
            this.versionLabel.BeginInit();
            this.languageLabel.BeginInit();
            this.dropDownListLanguage.BeginInit();
            this.radLabel1.BeginInit();
            this.dropDownListVendor.BeginInit();
            this.dropDownListSoftware.BeginInit();
            this.dropDownListVersion.BeginInit();
            this.BeginInit();
            this.SuspendLayout();
            this.textboxSourcePath.Location = new System.Drawing.Point(83, 10);
            this.textboxSourcePath.Size = new System.Drawing.Size(238, 20);
            this.buttonOk.Location = new System.Drawing.Point(251, 3);
            this.buttonCancel.Location = new System.Drawing.Point(327, 3);
            this.amProgressControl1.Size = new System.Drawing.Size(396, 30);
            this.panelContents.Controls.Add((Control)this.dropDownListVersion);
            this.panelContents.Controls.Add((Control)this.dropDownListSoftware);
            this.panelContents.Controls.Add((Control)this.dropDownListVendor);
            this.panelContents.Controls.Add((Control)this.radLabel1);
            this.panelContents.Controls.Add((Control)this.dropDownListLanguage);
            this.panelContents.Controls.Add((Control)this.languageLabel);
            this.panelContents.Controls.Add((Control)this.versionLabel);
            this.panelContents.Controls.Add((Control)this.softwareLabel);
            this.panelContents.Controls.Add((Control)this.vendorLabel);
            this.panelContents.Size = new System.Drawing.Size(406, 175);
            this.panelContents.Controls.SetChildIndex((Control)this.vendorLabel, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.softwareLabel, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.versionLabel, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.languageLabel, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.dropDownListLanguage, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.radLabel1, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.dropDownListVendor, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.dropDownListSoftware, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.dropDownListVersion, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.buttonBrowseFolder, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.buttonBrowseFile, 0);
            this.panelContents.Controls.SetChildIndex((Control)this.textboxSourcePath, 0);
            this.buttonsPanel.Location = new System.Drawing.Point(0, 142);
            this.buttonsPanel.Size = new System.Drawing.Size(406, 33);
            this.progressPanel.Location = new System.Drawing.Point(0, 112);
            this.progressPanel.Size = new System.Drawing.Size(406, 30);
            this.buttonBrowseFile.Location = new System.Drawing.Point(367, 10);
            this.buttonBrowseFolder.Location = new System.Drawing.Point(327, 10);
            this.vendorLabel.Font = new System.Drawing.Font("Segoe UI", 8.25f);
            this.vendorLabel.Location = new System.Drawing.Point(4, 36);
            this.vendorLabel.Name = "vendorLabel";
            this.vendorLabel.Size = new System.Drawing.Size(45, 18);
            this.vendorLabel.TabIndex = 1;
            this.vendorLabel.Text = "Vendor:";
            this.vendorLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.softwareLabel.Font = new System.Drawing.Font("Segoe UI", 8.25f);
            this.softwareLabel.Location = new System.Drawing.Point(4, 62);
            this.softwareLabel.Name = "softwareLabel";
            this.softwareLabel.Size = new System.Drawing.Size(52, 18);
            this.softwareLabel.TabIndex = 2;
            this.softwareLabel.Text = "Software:";
            this.versionLabel.Font = new System.Drawing.Font("Segoe UI", 8.25f);
            this.versionLabel.Location = new System.Drawing.Point(4, 88);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(46, 18);
            this.versionLabel.TabIndex = 3;
            this.versionLabel.Text = "Version:";
            this.languageLabel.Font = new System.Drawing.Font("Segoe UI", 8.25f);
            this.languageLabel.Location = new System.Drawing.Point(4, 114);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Size = new System.Drawing.Size(58, 18);
            this.languageLabel.TabIndex = 4;
            this.languageLabel.Text = "Language:";
            this.dropDownListLanguage.AllowShowFocusCues = false;
            this.dropDownListLanguage.AutoCompleteDisplayMember = (string)null;
            this.dropDownListLanguage.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.dropDownListLanguage.AutoCompleteValueMember = (string)null;
            this.dropDownListLanguage.Location = new System.Drawing.Point(83, 114);
            this.dropDownListLanguage.Name = "dropDownListLanguage";
            this.dropDownListLanguage.Size = new System.Drawing.Size(318, 20);
            this.dropDownListLanguage.TabIndex = 11;
            this.dropDownListLanguage.Tag = (object)"Language";
            this.radLabel1.Location = new System.Drawing.Point(4, 12);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(74, 18);
            this.radLabel1.TabIndex = 7;
            this.radLabel1.Text = "Select source:";
            this.dropDownListVendor.AllowShowFocusCues = false;
            this.dropDownListVendor.AutoCompleteDisplayMember = (string)null;
            this.dropDownListVendor.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.dropDownListVendor.AutoCompleteValueMember = (string)null;
            this.dropDownListVendor.Location = new System.Drawing.Point(83, 36);
            this.dropDownListVendor.Name = "dropDownListVendor";
            this.dropDownListVendor.RootElement.StretchVertically = true;
            this.dropDownListVendor.Size = new System.Drawing.Size(318, 20);
            this.dropDownListVendor.TabIndex = 8;
            this.dropDownListSoftware.AllowShowFocusCues = false;
            this.dropDownListSoftware.AutoCompleteDisplayMember = (string)null;
            this.dropDownListSoftware.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.dropDownListSoftware.AutoCompleteValueMember = (string)null;
            this.dropDownListSoftware.Location = new System.Drawing.Point(83, 62);
            this.dropDownListSoftware.Name = "dropDownListSoftware";
            this.dropDownListSoftware.RootElement.StretchVertically = true;
            this.dropDownListSoftware.Size = new System.Drawing.Size(318, 20);
            this.dropDownListSoftware.TabIndex = 9;
            this.dropDownListVersion.AllowShowFocusCues = false;
            this.dropDownListVersion.AutoCompleteDisplayMember = (string)null;
            this.dropDownListVersion.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.dropDownListVersion.AutoCompleteValueMember = (string)null;
            this.dropDownListVersion.Location = new System.Drawing.Point(83, 88);
            this.dropDownListVersion.Name = "dropDownListVersion";
            this.dropDownListVersion.Size = new System.Drawing.Size(318, 20);
            this.dropDownListVersion.TabIndex = 10;
            this.dropDownListVersion.Tag = (object)"Version";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(406, 175);
            this.Icon = (System.Drawing.Icon)resourceManager.GetObject("$this.Icon");
            this.Name = "AMImportMediaDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Import Media";
            this.FormClosing += new FormClosingEventHandler(this.AMImportMediaDialog_FormClosing);
            this.textboxSourcePath.EndInit();
            this.buttonOk.EndInit();
            this.buttonCancel.EndInit();
            this.panelContents.EndInit();
            this.panelContents.ResumeLayout(false);
            this.panelContents.PerformLayout();
            this.buttonsPanel.EndInit();
            this.buttonsPanel.ResumeLayout(false);
            this.progressPanel.EndInit();
            this.progressPanel.ResumeLayout(false);
            this.buttonBrowseFile.EndInit();
            this.buttonBrowseFolder.EndInit();
            this.vendorLabel.EndInit();
            this.softwareLabel.EndInit();
            this.versionLabel.EndInit();
            this.languageLabel.EndInit();
            this.dropDownListLanguage.EndInit();
            this.radLabel1.EndInit();
            this.dropDownListVendor.EndInit();
            this.dropDownListSoftware.EndInit();
            this.dropDownListVersion.EndInit();
            this.EndInit();
            this.ResumeLayout(false);
        }
    }
}
