/*
 * Lists each distinct media referenced by the blueprint's package media storage and lets the user
 * attach a media revision to it, either by choosing an existing revision or by importing new
 * media. LoadData clears old rows, reads the storage entries, and either builds one row per
 * distinct media or shows a message when none are present. A row's button opens a dialog and, on
 * OK, SetMediaRevision points the matching packages at the chosen revision and records the entry's
 * new state. ValidatePage lets the wizard continue only when no entry is left in the NotStored
 * state.
 */
#nullable disable

#region

using AM.Data.Types;
using BraviDor.Data;
using BraviDor.Data.Validation;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Blueprints;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

#endregion

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import.AssignMedia
{
    public class Page : BaseBlueprintWizardPage
    {
        #region Fields

        private IContainer components;
        private RadPanel topLabelPanel;
        private RadLabel topInfoLabel;
        private RadPanel contentsPanel;
        private readonly string _assignmentRequiredString = WizardMessages.BpImportPage_AssignmentRequiredString;
        private readonly string _noMediaAssignmentRequiredMessage = WizardMessages.BpImportPage_NoMediaAssignmentRequiredMessage;

        #endregion

        #region Properties

        /// <summary>
        /// Every read goes through CallBackHandler, so the handler must be set before LoadData
        /// runs. Only the public constructor sets it.
        /// </summary>
        private AMBlueprint Blueprint => CallBackHandler.Blueprint;

        #endregion

        #region Constructors

        private Page()
        {
            InitializeComponent();
            SetUpVisualElements();
        }

        private void SetUpVisualElements()
        {
            topInfoLabel.Text = WizardMessages.BpViewsImportAssignMediaPage_TopInfoLabelText;
        }

        /// <summary>
        /// Chains to the private constructor so the designer controls exist before the handler is
        /// stored.
        /// </summary>
        public Page(IBlueprintCallbackHandler callback) : this()
        {
            CallBackHandler = callback;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Old rows are cleared first so that reloading the page does not stack duplicate rows. The
        /// storage is read on a pool thread, and the code after the await updates the controls.
        /// </summary>
        public override async void LoadData()
        {
            PageDescription = WizardMessages.BpImportPage_PageDescription;

            ClearControls();

            var packageMediaStorageEntries = await Task.Run(() => Blueprint.PackageMediaStorage);

            if (packageMediaStorageEntries.Any())
            {
                topInfoLabel.Text = _assignmentRequiredString;
                // Clears any message text left in the panel by an earlier load that found no
                // entries.
                contentsPanel.Text = "";
                PopulateControls();
                return;
            }

            topInfoLabel.Text = _noMediaAssignmentRequiredMessage;
            contentsPanel.Text = _noMediaAssignmentRequiredMessage;
            contentsPanel.TextAlignment = ContentAlignment.MiddleCenter;
        }

        private void PopulateControls()
        {
            contentsPanel.SuspendLayout();

            // Several packages can share one media, so entries are collapsed per media. For
            // example, three entries naming two media give two rows, and the first entry of each
            // group decides that row's icon.
            var distinctMediaEntries = Blueprint.PackageMediaStorage.DistinctBy(pms => pms.Item3.MediaInfo, new MediaComparer());

            foreach (var mediaEntry in distinctMediaEntries)
            {
                var textAndTwoButtonsControl = new TextAndTwoButtonsControl(mediaEntry.Item3.MediaInfo, mediaEntry.Item3.MediaInfo.ToStringVendorNameLanguageVersion())
                {
                    Dock = DockStyle.Top
                };

                contentsPanel.Controls.Add(textAndTwoButtonsControl);

                // A check on the left button means an existing revision was assigned, and one on
                // the right means new media was imported. NotStored leaves both unchecked, which
                // is the state ValidatePage blocks on.
                switch (mediaEntry.Item2)
                {
                    case MediaImportState.ExistsInEnvironment:
                        textAndTwoButtonsControl.ImagePanelVisible = true;
                        textAndTwoButtonsControl.ImagePanelText = WizardMessages.BpViewsImportAssignMediaPage_ExistsInEnvironment;
                        break;

                    case MediaImportState.ExistsInBlueprint:
                        textAndTwoButtonsControl.ImagePanelVisible = true;
                        textAndTwoButtonsControl.ImagePanelText = WizardMessages.BpViewsImportAssignMediaPage_ExistsInBlueprint;
                        break;

                    case MediaImportState.MediaAssigned:
                        textAndTwoButtonsControl.LeftButtonImage = Resources.complete;
                        break;

                    case MediaImportState.MediaIsNew:
                        textAndTwoButtonsControl.RightButtonImage = Resources.complete;
                        break;

                    case MediaImportState.NotStored:
                        break;
                }

                // These handlers are detached again in ClearControls when the page reloads.
                textAndTwoButtonsControl.LeftButtonClick += OnAssignButtonClick;
                textAndTwoButtonsControl.RightButtonClick += OnBrowseButtonClick;
            }

            contentsPanel.ResumeLayout();
        }

        private void ClearControls()
        {
            contentsPanel.SuspendLayout();
            // The cast assumes every child of contentsPanel is a row control. A child of any other
            // type would make the loop throw.
            foreach (TextAndTwoButtonsControl control in contentsPanel.Controls)
            {
                control.CleanUp();
                control.LeftButtonClick -= OnAssignButtonClick;
                control.RightButtonClick -= OnBrowseButtonClick;
            }
            contentsPanel.Controls.Clear();
            contentsPanel.ResumeLayout();
        }

        /// <summary>
        /// Imports new media and then re-reads all media from the manager to find it by id. If the
        /// media is not found, nothing changes.
        /// </summary>
        private void OnBrowseButtonClick(object sender, EventArgs eventArgs)
        {
            if (sender is TextAndTwoButtonsControl r)
            {
                BraviDor.Data.MediaInfo mediaInfo = (BraviDor.Data.MediaInfo)r.Tag;
                AMImportMediaDialog importDialog = new AMImportMediaDialog(mediaInfo) { StartPosition = FormStartPosition.CenterScreen };
                if (importDialog.ShowDialog() == DialogResult.OK)
                {
                    BraviDor.Data.MediaInfo importedMedia = UIDataController.Controller.Manager.ReadMedia().FirstOrDefault(m => m.Id == importDialog.Media.Id);
                    if (importedMedia == null) return;

                    // Takes the highest revision number, so revisions {1, 2, 5} give 5. The
                    // imported media must have at least one revision.
                    int newVerion = importedMedia.Revisions.Max();
                    BraviDor.Data.MediaRevision newRevision = new BraviDor.Data.MediaRevision(importedMedia.Id, newVerion);

                    SetMediaRevision(mediaInfo, newRevision);

                    // Moves the check to the right button and resets the left one, so only the
                    // latest choice shows as done.
                    r.RightButtonImage = Resources.complete;
                    r.ResetLeftButtonImage();
                }
            }
        }

        /// <summary>
        /// Assigns an already stored revision chosen in the browser, so the entry state becomes
        /// MediaAssigned instead of MediaIsNew.
        /// </summary>
        private void OnAssignButtonClick(object sender, EventArgs eventArgs)
        {
            if (sender is TextAndTwoButtonsControl r)
            {
                BraviDor.Data.MediaInfo mediaInfo = (BraviDor.Data.MediaInfo)r.Tag;
                MediaBrowserDialog importDialog = new MediaBrowserDialog();
                if (importDialog.ShowDialog() == DialogResult.OK)
                {
                    BraviDor.Data.MediaRevision newRevision = importDialog.SelectedMediaRevision;
                    SetMediaRevision(mediaInfo, newRevision, false);

                    r.LeftButtonImage = Resources.complete;
                    r.ResetRightButtonImage();
                }
            }
        }

        private void SetMediaRevision(BraviDor.Data.MediaInfo blueprintsMediaInfo, BraviDor.Data.MediaRevision newRevision, bool mediaIsNew = true)
        {
            // ToList takes a copy first because the loop removes and adds items in this same
            // collection.
            var packageMediaStorageEntries = Blueprint.PackageMediaStorage.Where(p => p.Item3.MediaInfo.Equals(blueprintsMediaInfo)).ToList();
            foreach (var mediaEntry in packageMediaStorageEntries)
            {
                // Each package whose Id equals the entry's package id gets new storage that
                // carries only the media id and revision number.
                foreach (var package in Blueprint.Packages.Where(p => Equals(p.Id, mediaEntry.Item1)))
                {
                    if (package != null)
                    {
                        package.MediaStorage = new PackageMediaStorage { RevisionNo = newRevision.Revision, MediaInfo = new BraviDor.Data.MediaInfo { Id = newRevision.MediaId } };
                    }

                    // Tuples are immutable, so the state changes by swapping in a new tuple. The
                    // original storage object is kept as Item3, so a later click still matches
                    // this entry by its MediaInfo. If no package matches, the entry keeps its old
                    // state.
                    Tuple<Guid, MediaImportState, PackageMediaStorage> tuple = Tuple.Create(mediaEntry.Item1, mediaIsNew ? MediaImportState.MediaIsNew : MediaImportState.MediaAssigned, mediaEntry.Item3);
                    Blueprint.PackageMediaStorage.Remove(mediaEntry);
                    Blueprint.PackageMediaStorage.Add(tuple);
                }
            }
        }

        #endregion

        protected override ValidationResult ValidatePage()
        {
            // All returns true on an empty collection, so a blueprint with no media passes.
            if (Blueprint.PackageMediaStorage.All(p => p.Item2 != MediaImportState.NotStored))
                return new ValidationResult(true);

            return new ValidationResult(false) { ValidationMessage = WizardMessages.BpImportPage_ValidationMessage };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.topLabelPanel = new Telerik.WinControls.UI.RadPanel();
            this.topInfoLabel = new Telerik.WinControls.UI.RadLabel();
            this.contentsPanel = new Telerik.WinControls.UI.RadPanel();
            ((System.ComponentModel.ISupportInitialize)(this.topLabelPanel)).BeginInit();
            this.topLabelPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topInfoLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // topLabelPanel
            // 
            this.topLabelPanel.Controls.Add(this.topInfoLabel);
            this.topLabelPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topLabelPanel.Location = new System.Drawing.Point(0, 0);
            this.topLabelPanel.Name = "topLabelPanel";
            this.topLabelPanel.Size = new System.Drawing.Size(595, 31);
            this.topLabelPanel.TabIndex = 2;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.topLabelPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // topInfoLabel
            // 
            this.topInfoLabel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.topInfoLabel.Location = new System.Drawing.Point(15, 3);
            this.topInfoLabel.Name = "topInfoLabel";
            this.topInfoLabel.Padding = new System.Windows.Forms.Padding(3);
            this.topInfoLabel.Size = new System.Drawing.Size(151, 24);
            this.topInfoLabel.TabIndex = 0;
            this.topInfoLabel.Text = "Provide values for variables:";
            // 
            // contentsPanel
            // 
            this.contentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentsPanel.Location = new System.Drawing.Point(0, 31);
            this.contentsPanel.Name = "contentsPanel";
            this.contentsPanel.Padding = new System.Windows.Forms.Padding(3);
            this.contentsPanel.Size = new System.Drawing.Size(595, 321);
            this.contentsPanel.TabIndex = 3;
            ((Telerik.WinControls.UI.RadPanelElement)(this.contentsPanel.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(3);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.contentsPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.contentsPanel);
            this.Controls.Add(this.topLabelPanel);
            this.Name = "Page";
            this.Size = new System.Drawing.Size(595, 352);
            ((System.ComponentModel.ISupportInitialize)(this.topLabelPanel)).EndInit();
            this.topLabelPanel.ResumeLayout(false);
            this.topLabelPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topInfoLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
