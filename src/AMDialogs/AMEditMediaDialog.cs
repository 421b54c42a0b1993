/*
 * Collects vendor, software name, version and language for a media entry through four editable
 * drop-downs. Their choices are filled from distinct values in a media list. Every text change
 * shows a tooltip for empty or invalid input and re-checks whether OK may be enabled. OK copies
 * the fields into a new MediaInfo, keeping the edited entry's Id, and passes it to the inherited
 * PerformUpdate. Closing the form cancels the inherited token source if one exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;

namespace BraviDor.UI.Controls.AMDialogs
{
    public class AMEditMediaDialog : AMEditMediaRevisionDialog
    {
        /// <summary>
        /// The entry being edited. Only its Id is carried into Media. It is null after the
        /// parameterless constructor, so the Id then comes from a fresh MediaInfo.
        /// </summary>
        private MediaInfo _mediaInfo;
        public int Revision { get; set; }
        /// <summary>
        /// Stays null until OK is clicked.
        /// </summary>
        public MediaInfo Media { get; private set; }
        private IContainer components;
        private Telerik.WinControls.UI.RadDropDownList dropDownListLanguage;
        private Telerik.WinControls.UI.RadLabel languageLabel;
        private Telerik.WinControls.UI.RadLabel versionLabel;
        private Telerik.WinControls.UI.RadLabel softwareLabel;
        private Telerik.WinControls.UI.RadLabel vendorLabel;
        private ToolTip toolTip1;
        private Telerik.WinControls.UI.RadDropDownList dropDownListVendor;
        private Telerik.WinControls.UI.RadDropDownList dropDownListVersion;
        private Telerik.WinControls.UI.RadDropDownList dropDownListSoftware;

        /// <summary>
        /// The drop-downs get no data source here, so they start with no choices. Language is
        /// preset to EN.
        /// </summary>
        public AMEditMediaDialog()
        {
            InitializeComponent();

            Text = @"Edit media";

            dropDownListLanguage.Text = @"EN";

            AttachEvents();
        }

        /// <summary>
        /// Builds de-duplicated choice lists that keep first-seen order. For example, vendors A, B,
        /// A give [A, B]. A null mediaList leaves every list empty.
        /// </summary>
        public AMEditMediaDialog(IEnumerable<MediaInfo> mediaList, MediaInfo mediaInfo)
        {
            InitializeComponent();

            Text = @"Edit media";
            _mediaInfo = mediaInfo;

            var vendors = new List<string>();
            var softwareNames = new List<string>();
            var versions = new List<string>();
            var languages = new List<string>();

            if (mediaList != null)
            {
                foreach (var media in mediaList)
                {
                    if (vendors.All((v => v != media.Vendor)))
                    {
                        vendors.Add(media.Vendor);
                    }
                    if (softwareNames.All((v => v != media.SoftwareName)))
                    {
                        softwareNames.Add(media.SoftwareName);
                    }
                    if (versions.All((v => v != media.Version)))
                    {
                        versions.Add(media.Version);
                    }
                    if (languages.All((lng => lng != media.Language)))
                    {
                        languages.Add(media.Language);
                    }
                }
            }

            dropDownListVendor.DataSource = vendors;
            dropDownListSoftware.DataSource = softwareNames;
            dropDownListVersion.DataSource = versions;
            // Adds EN when it is missing, so the default language is always among the choices.
            if (languages.All((lng => lng != @"EN")))
            {
                languages.Add(@"EN");
            }
            dropDownListLanguage.DataSource = languages;

            if (mediaInfo != null)
            {
                dropDownListVendor.Text = mediaInfo.Vendor;
                dropDownListSoftware.Text = mediaInfo.SoftwareName;
                dropDownListVersion.Text = mediaInfo.Version;
                dropDownListLanguage.Text = mediaInfo.Language;
            }

            // The handlers are attached only after the data sources and preset texts are set. This
            // means those assignments do not trigger validation.
            AttachEvents();
        }

        /// <summary>
        /// Chains with an empty list and a new MediaInfo, so _mediaInfo is non-null and its Id is
        /// that default. The suggested texts are set after the chained constructor has attached the
        /// handlers, so each assignment fires validation. The drop-downs are then locked.
        /// </summary>
        public AMEditMediaDialog(MediaInfo suggestedMediaInfo):this(new List<MediaInfo>(), new MediaInfo())
        {
            dropDownListVendor.Text = suggestedMediaInfo.Vendor;
            dropDownListSoftware.Text = suggestedMediaInfo.SoftwareName;
            dropDownListVersion.Text = suggestedMediaInfo.Version;
            dropDownListLanguage.Text = suggestedMediaInfo.Language;

            DisableDropDowns();
        }

        private void DisableDropDowns()
        {
            dropDownListVendor.Enabled = false;
            dropDownListSoftware.Enabled = false;
            dropDownListVersion.Enabled = false;
            dropDownListLanguage.Enabled = false;
        }

        private void AttachEvents()
        {
            dropDownListVendor.TextChanged += RadDropDownListOnTextChanged;
            dropDownListSoftware.TextChanged += RadDropDownListOnTextChanged;
            dropDownListVersion.TextChanged += RadDropDownListOnTextChanged;
            dropDownListLanguage.TextChanged += RadDropDownListOnTextChanged;

            buttonOk.Click += ButtonOk_Click;
        }

        /// <summary>
        /// Disabling OK and swapping the button panel for the progress panel happens before
        /// PerformUpdate. This keeps the same data from being submitted twice while the update
        /// runs.
        /// </summary>
        protected override void ButtonOk_Click(object sender, EventArgs eventArgs)
        {
            buttonOk.Enabled = false;
            buttonsPanel.Visible = false;
            progressPanel.Visible = true;

            Media = new MediaInfo
            {
                Id = (_mediaInfo ?? new MediaInfo()).Id,
                Vendor = dropDownListVendor.Text,
                SoftwareName = dropDownListSoftware.Text,
                Language = dropDownListLanguage.Text,
                Version = dropDownListVersion.Text
            };

            PerformUpdate(Media);
        }

        /// <summary>
        /// The old tip is hidden first, so only the latest message stays. It appears 20 pixels
        /// above the control for 3000 ms, and the message uses the control's Tag. An empty text
        /// contains no characters at all, so at most one of the two messages applies.
        /// </summary>
        private void RadDropDownListOnTextChanged(object sender, EventArgs eventArgs)
        {
            if (sender is Telerik.WinControls.UI.RadDropDownList radTextBox)
            {
                toolTip1.Hide(radTextBox);
                if (String.IsNullOrEmpty(radTextBox.Text))
                {
                    toolTip1.Show($"{radTextBox.Tag} field cannot be empty.", radTextBox, 0, -20, 3000);
                }

                if (!ValidateTextBoxText(radTextBox.Text))
                {
                    toolTip1.Show($"{radTextBox.Tag} field contains illegal characters.", radTextBox, 0, -20, 3000);
                }
            }

            CheckIfOkCanBeEnabled();
        }

        /// <summary>
        /// Enables OK only when every RadDropDownList in panelContents is non-empty and passes
        /// ValidateTextBoxText. CheckIfAllFieldsAreFilled repeats the emptiness test.
        /// </summary>
        private void CheckIfOkCanBeEnabled()
        {
            buttonOk.Enabled = panelContents.Controls.OfType<Telerik.WinControls.UI.RadDropDownList>().All(t => !String.IsNullOrEmpty(t.Text) && ValidateTextBoxText(t.Text)) && CheckIfAllFieldsAreFilled();
        }

        private bool CheckIfAllFieldsAreFilled()
        {
            return panelContents.Controls.OfType<Telerik.WinControls.UI.RadDropDownList>().All(t => !String.IsNullOrEmpty(t.Text));
        }

        /// <summary>
        /// Rejects text containing any of [ ] ; | = + * ? &lt; &gt; @ or a double quote; the
        /// doubled quote in the verbatim string stands for one quote character. For example, "v1.0"
        /// passes and "a+b" fails.
        /// </summary>
        private static bool ValidateTextBoxText(string text)
        {
            var illegalCharacters = @"[];|=+*?<>@""".ToCharArray();
            return text.IndexOfAny(illegalCharacters) == -1;
        }

        /// <summary>
        /// Stops any pending update started through the inherited token source when the dialog
        /// closes.
        /// </summary>
        private void AMImportMediaDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (CancellationTokenSource != null)
            {
                CancellationTokenSource.Cancel();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// toolTip1 is created with the components container, so Dispose releases it along with the
        /// container.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AMEditMediaDialog));
            this.vendorLabel = new Telerik.WinControls.UI.RadLabel();
            this.softwareLabel = new Telerik.WinControls.UI.RadLabel();
            this.versionLabel = new Telerik.WinControls.UI.RadLabel();
            this.languageLabel = new Telerik.WinControls.UI.RadLabel();
            this.dropDownListLanguage = new Telerik.WinControls.UI.RadDropDownList();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dropDownListVendor = new Telerik.WinControls.UI.RadDropDownList();
            this.dropDownListSoftware = new Telerik.WinControls.UI.RadDropDownList();
            this.dropDownListVersion = new Telerik.WinControls.UI.RadDropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContents)).BeginInit();
            this.panelContents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsPanel)).BeginInit();
            this.buttonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressPanel)).BeginInit();
            this.progressPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vendorLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.softwareLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.versionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.languageLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListVendor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListSoftware)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(335, 4);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(5);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(436, 4);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(5);
            // 
            // amProgressControl1
            // 
            this.amProgressControl1.Location = new System.Drawing.Point(9, 0);
            this.amProgressControl1.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.amProgressControl1.Size = new System.Drawing.Size(512, 37);
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.dropDownListVersion);
            this.panelContents.Controls.Add(this.dropDownListSoftware);
            this.panelContents.Controls.Add(this.dropDownListVendor);
            this.panelContents.Controls.Add(this.dropDownListLanguage);
            this.panelContents.Controls.Add(this.languageLabel);
            this.panelContents.Controls.Add(this.versionLabel);
            this.panelContents.Controls.Add(this.softwareLabel);
            this.panelContents.Controls.Add(this.vendorLabel);
            this.panelContents.Margin = new System.Windows.Forms.Padding(5);
            this.panelContents.Size = new System.Drawing.Size(530, 200);
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Location = new System.Drawing.Point(0, 159);
            this.buttonsPanel.Margin = new System.Windows.Forms.Padding(5);
            this.buttonsPanel.Size = new System.Drawing.Size(530, 41);
            // 
            // progressPanel
            // 
            this.progressPanel.Location = new System.Drawing.Point(0, 122);
            this.progressPanel.Margin = new System.Windows.Forms.Padding(5);
            this.progressPanel.Padding = new System.Windows.Forms.Padding(9, 0, 9, 0);
            this.progressPanel.Size = new System.Drawing.Size(530, 37);
            // 
            // vendorLabel
            // 
            this.vendorLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.vendorLabel.Location = new System.Drawing.Point(5, 14);
            this.vendorLabel.Margin = new System.Windows.Forms.Padding(4);
            this.vendorLabel.Name = "vendorLabel";
            this.vendorLabel.Size = new System.Drawing.Size(45, 18);
            this.vendorLabel.TabIndex = 1;
            this.vendorLabel.Text = "Vendor:";
            // 
            // softwareLabel
            // 
            this.softwareLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.softwareLabel.Location = new System.Drawing.Point(5, 46);
            this.softwareLabel.Margin = new System.Windows.Forms.Padding(4);
            this.softwareLabel.Name = "softwareLabel";
            this.softwareLabel.Size = new System.Drawing.Size(52, 18);
            this.softwareLabel.TabIndex = 2;
            this.softwareLabel.Text = "Software:";
            // 
            // versionLabel
            // 
            this.versionLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.versionLabel.Location = new System.Drawing.Point(5, 79);
            this.versionLabel.Margin = new System.Windows.Forms.Padding(4);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(46, 18);
            this.versionLabel.TabIndex = 3;
            this.versionLabel.Text = "Version:";
            // 
            // languageLabel
            // 
            this.languageLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.languageLabel.Location = new System.Drawing.Point(5, 112);
            this.languageLabel.Margin = new System.Windows.Forms.Padding(4);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Size = new System.Drawing.Size(58, 18);
            this.languageLabel.TabIndex = 4;
            this.languageLabel.Text = "Language:";
            // 
            // dropDownListLanguage
            // 
            this.dropDownListLanguage.AutoCompleteDisplayMember = null;
            this.dropDownListLanguage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.dropDownListLanguage.AutoCompleteValueMember = null;
            this.dropDownListLanguage.DropDownAnimationEnabled = true;
            this.dropDownListLanguage.Location = new System.Drawing.Point(111, 112);
            this.dropDownListLanguage.Margin = new System.Windows.Forms.Padding(4);
            this.dropDownListLanguage.Name = "dropDownListLanguage";
            this.dropDownListLanguage.Size = new System.Drawing.Size(400, 20);
            this.dropDownListLanguage.TabIndex = 11;
            this.dropDownListLanguage.Tag = "Language";
            // 
            // dropDownListVendor
            // 
            this.dropDownListVendor.AutoCompleteDisplayMember = null;
            this.dropDownListVendor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.dropDownListVendor.AutoCompleteValueMember = null;
            this.dropDownListVendor.DropDownAnimationEnabled = true;
            this.dropDownListVendor.Location = new System.Drawing.Point(111, 14);
            this.dropDownListVendor.Margin = new System.Windows.Forms.Padding(4);
            this.dropDownListVendor.Name = "dropDownListVendor";
            this.dropDownListVendor.RootElement.StretchVertically = true;
            this.dropDownListVendor.Size = new System.Drawing.Size(400, 20);
            this.dropDownListVendor.TabIndex = 8;
            // 
            // dropDownListSoftware
            // 
            this.dropDownListSoftware.AutoCompleteDisplayMember = null;
            this.dropDownListSoftware.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.dropDownListSoftware.AutoCompleteValueMember = null;
            this.dropDownListSoftware.DropDownAnimationEnabled = true;
            this.dropDownListSoftware.Location = new System.Drawing.Point(111, 46);
            this.dropDownListSoftware.Margin = new System.Windows.Forms.Padding(4);
            this.dropDownListSoftware.Name = "dropDownListSoftware";
            this.dropDownListSoftware.RootElement.StretchVertically = true;
            this.dropDownListSoftware.Size = new System.Drawing.Size(400, 20);
            this.dropDownListSoftware.TabIndex = 9;
            // 
            // dropDownListVersion
            // 
            this.dropDownListVersion.AutoCompleteDisplayMember = null;
            this.dropDownListVersion.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.dropDownListVersion.AutoCompleteValueMember = null;
            this.dropDownListVersion.DropDownAnimationEnabled = true;
            this.dropDownListVersion.Location = new System.Drawing.Point(111, 79);
            this.dropDownListVersion.Margin = new System.Windows.Forms.Padding(4);
            this.dropDownListVersion.Name = "dropDownListVersion";
            this.dropDownListVersion.Size = new System.Drawing.Size(400, 20);
            this.dropDownListVersion.TabIndex = 10;
            this.dropDownListVersion.Tag = "Version";
            // 
            // AMEditMediaDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(530, 200);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "AMEditMediaDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Edit Media";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AMImportMediaDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContents)).EndInit();
            this.panelContents.ResumeLayout(false);
            this.panelContents.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsPanel)).EndInit();
            this.buttonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressPanel)).EndInit();
            this.progressPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vendorLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.softwareLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.versionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.languageLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListVendor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListSoftware)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
