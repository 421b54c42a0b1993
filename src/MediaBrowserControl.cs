/*
 * Loads media records on a worker thread, shows them in a sortable, filterable list, and binds the
 * revisions of the selected media into a second list. The Load event awaits SetupMediaViewAsync,
 * which runs SetupMediaView on the thread pool. That method refills MediaList from the data
 * manager, then rebinds the list, applies a preselection and hides the loading label, each step
 * calling Invoke to run on the UI thread. Selecting media rebinds the revisions and raises
 * SelectedMediaChanged, and selecting a revision updates SelectedRevision. The delete commands
 * receive SetupMediaViewAsync so they can reload the view afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Data;
using BraviDor.UI.Controls.AMContextMenus;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class MediaBrowserControl : UserControl, IMediaBrowser
    {
        /// <summary>
        /// Names of the bound MediaInfo columns that the filter box searches; the filter
        /// descriptors refer to columns by these names.
        /// </summary>
        private const string VendorColumnName = "Vendor";
        private const string SoftwareColumnName = "SoftwareName";
        private const string VersionColumnName = "Version";
        private const string LanguageColumnName = "Language";
        /// <summary>
        /// Set only while Dispose runs, so revision-selection changes raised during teardown are
        /// ignored.
        /// </summary>
        private bool _refreshing;
        private bool _disposed;

        private System.ComponentModel.IContainer components;
        private RadPanel contentsPanel;
        private RadPanel revisionsPanel;
        private RadListView revisionsListView;
        private RadPanel treeDisplayPanel;
        private RadPanel treeviewPanel;
        private RadPanel textBoxPanel;
        private RadTextBox filterTextBox;
        private Label labelLoading;
        private Panel panelRevisionsLabel;
        private Label labelRevisions;
        private RadTreeView mediaTreeView;
        private RadListView mediaListView;

	    /// <summary>
	    /// These delegates let a method call itself again through Invoke when it is reached from a
	    /// non-UI thread.
	    /// </summary>
	    private delegate void PopulateListview();

	    private delegate void PreselectItems();

	    private delegate void SetLoadingLabelVisibility(bool loadingLabelShown);

        /// <summary>
        /// Static, so every instance shares it; PreselectMedia reads it once and resets it to
        /// Guid.Empty, so it applies to the next load only.
        /// </summary>
        public static Guid InitialMediaId { get; set; }

        /// <summary>
        /// Zero means no revision; PreselectMedia only looks up values above zero.
        /// </summary>
        public static int InitialRevisionId { get; set; }

        /// <summary>
        /// Bound as the media list's data source and searched by GetSelectedMedias; SetupMediaView
        /// refills this same list instance.
        /// </summary>
        public List<MediaInfo> MediaList { get; set; }
        
        public MediaRevision InitialMediaRevision { get; set; }

        /// <summary>
        /// Set only by UpdateRevisionListView; it keeps the last media when the list selection is
        /// cleared.
        /// </summary>
        public MediaInfo SelectedMediaInfo { get; private set; }

        /// <summary>
        /// Builds a new object on every read from the selected media's Id and SelectedRevision.
        /// </summary>
        public MediaRevision SelectedMediaRevision =>
            SelectedMediaInfo != null ? new MediaRevision(SelectedMediaInfo.Id, SelectedRevision) : null;

        /// <summary>
        /// Starts at 0 and changes only when a revision item whose value parses as an int is
        /// selected.
        /// </summary>
        public int SelectedRevision { get; internal set; }

        /// <summary>
        /// Gets raised when control is ready to be interacted with.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Behavior")]
        public event EventHandler Loaded;

        public void OnLoaded(EventArgs e)
		{
			Loaded?.Invoke(this, e);
		}

        /// <summary>
        /// Gets raised when media selection has been changed.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Behavior")]
        public event EventHandler SelectedMediaChanged;

		public void OnSelectedMediaChanged(EventArgs e)
		{
			SelectedMediaChanged?.Invoke(this, e);
		}

        /// <summary>
        /// Only wires handlers here; reading data waits for the Load event.
        /// </summary>
        public MediaBrowserControl()
        {
            InitializeComponent();

            Load += OnLoad;
            MediaList = new List<MediaInfo>();

            // Setup revisions list view
            revisionsListView.AllowEdit = false;
            filterTextBox.TextChanged += FilterTextBoxOnTextChanged;
            revisionsListView.VisualItemFormatting += RevisionsListViewOnVisualItemFormatting;
            revisionsListView.SelectedItemChanged += RevisionsListViewOnSelectedItemChanged;
            // Removing a revision is intercepted and routed through a command; see
            // RevisionsListViewOnItemRemoving.
            revisionsListView.ItemRemoving += RevisionsListViewOnItemRemoving;

            // Setup media list view
            mediaListView.ViewType = ListViewType.DetailsView;
            mediaListView.EnableSorting = true;
            mediaListView.AllowArbitraryItemWidth = true;
            mediaListView.SelectedItemChanged += MediaListViewOnSelectedItemChanged;
            mediaListView.KeyDown += MediaListViewOnKeyDown;
            mediaListView.ItemEdited += MediaListViewOnItemEdited;
            
            //Setup Filter
            mediaListView.EnableFiltering = true;
        }

        /// <summary>
        /// The record written back is taken from the current selection, not from the event
        /// arguments.
        /// </summary>
        private void MediaListViewOnItemEdited(object sender, ListViewItemEditedEventArgs e)
        {
            UIDataController.Controller.Manager.UpdateMedia(mediaListView.SelectedItem.DataBoundItem as MediaInfo);
        }

        public async Task SetupMediaViewAsync()
        {
            // Task.Run keeps the blocking read off the UI thread; an exception from it rethrows at
            // this await and skips OnLoaded.
            await Task.Run(SetupMediaView);
            OnLoaded(new EventArgs());
        }

        private void ShowLoadingLabel(bool loadingLabelShown)
        {
            // Invoke is synchronous, so the worker thread waits until the panels have switched.
            if (InvokeRequired)
            {
                var a = new SetLoadingLabelVisibility(ShowLoadingLabel);
                Invoke(a, loadingLabelShown);
            }
            else
            {
                labelLoading.Visible = loadingLabelShown;
                // The label and the contents panel both fill the control, so exactly one of them
                // is shown.
                contentsPanel.Visible = !loadingLabelShown;
            }
        }

        private void FillListView()
        {
            if (mediaListView.InvokeRequired)
            {
                var d = new PopulateListview(FillListView);
                mediaListView.Invoke(d);
            }
            else
            {
                // The data source is cleared before reassignment because MediaList is the same
                // list object each time; the reassignment then rebinds it.
                mediaListView.BeginUpdate();

                // Set the dataSource to null
                mediaListView.DataSource = null;

                // Apply the source again
                mediaListView.DataSource = MediaList;

                // Columns are addressed by position in the bound MediaInfo properties: 0, 5 and 6
                // are hidden, and 1 to 4 stay visible at 120 pixels each.
                mediaListView.Columns[0].Visible = false;
                mediaListView.Columns[5].Visible = false;
                mediaListView.Columns[6].Visible = false;

                mediaListView.Columns[1].Width = 120;
                mediaListView.Columns[2].Width = 120;
                mediaListView.Columns[3].Width = 120;
                mediaListView.Columns[4].Width = 120;
                mediaListView.EndUpdate();

                // Rebinding can change the selection, so the revision list is refreshed to match.
                UpdateRevisionListView();
            }
        }

        private void SetupMediaView()
        {
            // The order matters: the label shows while reading, and preselection needs the list
            // already filled.
            ShowLoadingLabel(true);

            if (MediaList == null)
            {
                MediaList = new List<MediaInfo>();
            }

            // Clear plus AddRange keeps the instance that is bound as the data source.
            MediaList.Clear();
            MediaList.AddRange(UIDataController.Controller.Manager.ReadMedia());
            FillListView();
            PreselectMedia();
            ShowLoadingLabel(false);
        }

        private void PreselectMedia()
        {
            if (InvokeRequired)
            {
                var e = new PreselectItems(PreselectMedia);
                Invoke(e);
            }
            else
            {
                var mediaId = InitialMediaId;
                var revisionId = InitialRevisionId;
                // The request is reset before the lookup, so a missing id or a failure does not
                // repeat on later loads.
                InitialMediaId = Guid.Empty;
                InitialRevisionId = 0;
                try
                {
                    if (mediaId != Guid.Empty)
                    {
                        var selectedMedia = mediaListView.Items.FirstOrDefault(item => ((MediaInfo)item.Value).Id == mediaId);
                        if (selectedMedia != null)
                        {
                            // Setting the selection fires MediaListViewOnSelectedItemChanged,
                            // which binds this media's revisions, so the lookup below searches the
                            // new revision list.
                            mediaListView.SelectedItem = selectedMedia;
                        }
                        if (revisionId > 0)
                        {
                            // Revision items hold plain int values.
                            var selectedRevision = revisionsListView.Items.FirstOrDefault(item => (int)item.Value == revisionId);
                            if (selectedRevision != null)
                            {
                                revisionsListView.SelectedItem = selectedRevision;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // NOt important
                }
            }
        }

        private void RevisionsListViewOnSelectedItemChanged(object sender, EventArgs e)
		{
            // Ignores selection changes raised while the control is being disposed.
            if (_refreshing) return;

			if (revisionsListView.SelectedItem != null)
			{
				// The bound item's text is parsed, e.g. "3" becomes 3; text that isn't a number
				// leaves SelectedRevision unchanged.
				if (int.TryParse(revisionsListView.SelectedItem.DataBoundItem.ToString(), out var revision))
				{
					SelectedRevision = revision;
				}
			}
		}

		private void MediaListViewOnSelectedItemChanged(object sender, EventArgs ev)
		{
			UpdateRevisionListView();
		}

        private void UpdateRevisionListView()
		{
			// With nothing selected, only the revisions are cleared and no event is raised.
			if (mediaListView.SelectedItem != null)
			{
                var selectedInfo = (MediaInfo)mediaListView.SelectedItem.DataBoundItem;
                if (selectedInfo != null)
                {
                    SelectedMediaInfo = selectedInfo;
                    // Media with no revisions unbinds the revision list instead of binding an
                    // empty collection.
                    if (selectedInfo.Revisions.Any())
                    {
                        revisionsListView.DataSource = selectedInfo.Revisions;
                    }
                    else
                    {
                        revisionsListView.DataSource = null;
                    }
                }

                // This is raised whenever an item is selected, even when its bound item is null.
                OnSelectedMediaChanged(new EventArgs());
            }
            else
            {
                revisionsListView.DataSource = null;
            }
        }

        private void FilterTextBoxOnTextChanged(object sender, EventArgs eventArgs)
        {
            // The filter is rebuilt on every text change, so exactly one composite filter is
            // active. With Or, a row passes if any of the four columns contains the text, e.g.
            // "64" matches on either Version or Language.
            mediaListView.FilterDescriptors.Clear();

            var compositeFilter = new CompositeFilterDescriptor();
            compositeFilter.FilterDescriptors.Add(new FilterDescriptor(VendorColumnName, FilterOperator.Contains, filterTextBox.Text));
            compositeFilter.FilterDescriptors.Add(new FilterDescriptor(SoftwareColumnName, FilterOperator.Contains, filterTextBox.Text));
            compositeFilter.FilterDescriptors.Add(new FilterDescriptor(VersionColumnName, FilterOperator.Contains, filterTextBox.Text));
            compositeFilter.FilterDescriptors.Add(new FilterDescriptor(LanguageColumnName, FilterOperator.Contains, filterTextBox.Text));
            compositeFilter.LogicalOperator = FilterLogicalOperator.Or;
            mediaListView.FilterDescriptors.Add(compositeFilter);
        }

        /// <summary>
        /// The handler returns at its first await, and the Loaded event fires later when loading
        /// completes. If reading the media fails while the browser is still shown, the error is
        /// shown, the empty list replaces the loading label and Loaded is still raised; a browser
        /// closed meanwhile (its handle gone) has nothing left to update.
        /// </summary>
        private async void OnLoad(object sender, EventArgs eventArgs)
        {
            try
            {
                await SetupMediaViewAsync();
            }
            catch (Exception exception)
            {
                // Once the handle is gone the browser was closed during loading, and there is no
                // UI left to update.
                if (!IsHandleCreated) return;
                AMMessageBox.ShowErrorMessage(exception);
                ShowLoadingLabel(false);
                OnLoaded(new EventArgs());
            }
        }

        private void RevisionsListViewOnVisualItemFormatting(object sender, ListViewVisualItemEventArgs e)
        {
            // Changes only the displayed text: a bound value 4 shows as "Revision 4".
            e.VisualItem.Text = @"Revision " + e.VisualItem.Text;
        }

        private void RevisionsListViewOnItemRemoving(object sender, ListViewItemCancelEventArgs e)
        {
            // Cancels the list's own removal; the command does the removal and reloads the view
            // through SetupMediaViewAsync.
            e.Cancel = true;

            var removeCommand = new AMMenuRemoveOpenMediaRevisionCommand(SelectedMediaInfo, GetSelectedMediaRevision, SetupMediaViewAsync);
            removeCommand.Execute();
        }

        private void MediaListViewOnKeyDown(object sender, KeyEventArgs e)
        {
            if (mediaListView.SelectedItem != null && e.KeyCode == Keys.Delete)
            {
                // Delete removes every entry that GetSelectedMedias groups with the selection, not
                // only the selected row.
                var removeCommand = new AMMenuRemoveMediaCommand(GetSelectedMedias(), SetupMediaViewAsync);
                removeCommand.Execute();
            }
        }

        public int GetSelectedMediaRevision()
        {
            return SelectedRevision;
        }

        /// <summary>
        /// Matches case-insensitively on Vendor, then on each of SoftwareName, Version and Language
        /// that is non-empty on the selection; an empty field matches anything. For example, if the
        /// selection has Version "2.0" and an empty SoftwareName, the result is every entry with
        /// the same vendor and version "2.0", whatever its name. Returns null when nothing is
        /// selected.
        /// </summary>
        public List<MediaInfo> GetSelectedMedias()
        {
            // Sanity check
            if (SelectedMediaInfo == null)
            {
                return null;
            }

            // Gather other revisions with same media
            var MatchingMedia = MediaList.Where(m => m.Vendor.Equals(SelectedMediaInfo.Vendor, StringComparison.OrdinalIgnoreCase));

            if (!string.IsNullOrEmpty(SelectedMediaInfo.SoftwareName))
            {
                MatchingMedia = MatchingMedia.Where(m => m.SoftwareName.Equals(SelectedMediaInfo.SoftwareName, StringComparison.OrdinalIgnoreCase));
            }

            if (!string.IsNullOrEmpty(SelectedMediaInfo.Version))
            {
                MatchingMedia = MatchingMedia.Where(m => m.Version.Equals(SelectedMediaInfo.Version, StringComparison.OrdinalIgnoreCase));
            }

            if (!string.IsNullOrEmpty(SelectedMediaInfo.Language))
            {
                MatchingMedia = MatchingMedia.Where(m => m.Language.Equals(SelectedMediaInfo.Language, StringComparison.OrdinalIgnoreCase));
            }

            return MatchingMedia.ToList();
        }

        ~MediaBrowserControl()
        {
            // With false, the handler unhooking and the component disposal in Dispose are skipped.
            Dispose(false); // as a service to those who might inherit from us
        }

        protected override void Dispose(bool disposing)
        {
            // The flag suppresses revision-selection handling while child controls are torn down,
            // and it is reset at the end.
            _refreshing = true;
            
            // Repeated calls only toggle the flags; the base class is disposed once.
            if (!_disposed)
            {
                if (disposing)
                {
                    revisionsListView.VisualItemFormatting -= RevisionsListViewOnVisualItemFormatting;
                    revisionsListView.SelectedItemChanged -= RevisionsListViewOnSelectedItemChanged;
                    mediaListView.SelectedItemChanged -= MediaListViewOnSelectedItemChanged;
                    mediaListView.KeyDown -= MediaListViewOnKeyDown;
                    mediaListView.ItemEdited -= MediaListViewOnItemEdited;
                    Load -= OnLoad;

                    if (filterTextBox != null)
                    {
                        filterTextBox.TextChanged -= FilterTextBoxOnTextChanged;
                    }
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            _disposed = true;
            _refreshing = false;
        }

        /// <summary>
        /// Builds the layout: a filter box above the media list, which sits inside the tree view, a
        /// revisions list to the right, and a loading label that covers the same area as the
        /// contents panel.
        /// </summary>
        private void InitializeComponent()
        {
            contentsPanel = new RadPanel();
            revisionsPanel = new RadPanel();
            revisionsListView = new RadListView();
            panelRevisionsLabel = new Panel();
            labelRevisions = new Label();
            treeDisplayPanel = new RadPanel();
            treeviewPanel = new RadPanel();
            mediaTreeView = new RadTreeView();
            mediaListView = new RadListView();
            textBoxPanel = new RadPanel();
            filterTextBox = new RadTextBox();
            labelLoading = new Label();
            ((System.ComponentModel.ISupportInitialize)contentsPanel).BeginInit();
            contentsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)revisionsPanel).BeginInit();
            revisionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)revisionsListView).BeginInit();
            panelRevisionsLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)treeDisplayPanel).BeginInit();
            treeDisplayPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)treeviewPanel).BeginInit();
            treeviewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mediaTreeView).BeginInit();
            mediaTreeView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mediaListView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textBoxPanel).BeginInit();
            textBoxPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)filterTextBox).BeginInit();
            SuspendLayout();

            // contentsPanel
            contentsPanel.Controls.Add(revisionsPanel);
            contentsPanel.Controls.Add(treeDisplayPanel);
            contentsPanel.Dock = DockStyle.Fill;
            contentsPanel.Location = new Point(0, 0);
            contentsPanel.Name = "contentsPanel";
            contentsPanel.Size = new Size(470, 318);
            contentsPanel.TabIndex = 2;
            ((BorderPrimitive)contentsPanel.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;

            // revisionsPanel
            revisionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            revisionsPanel.Controls.Add(revisionsListView);
            revisionsPanel.Controls.Add(panelRevisionsLabel);
            revisionsPanel.Location = new Point(243, 4);
            revisionsPanel.Name = "revisionsPanel";
            revisionsPanel.Padding = new Padding(0, 0, 0, 3);
            revisionsPanel.Size = new Size(224, 311);
            revisionsPanel.TabIndex = 1;
            ((RadPanelElement)revisionsPanel.GetChildAt(0)).Padding = new Padding(0, 0, 0, 3);
            ((BorderPrimitive)revisionsPanel.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;

            // revisionsListView
            revisionsListView.Dock = DockStyle.Fill;
            revisionsListView.Location = new Point(0, 22);
            revisionsListView.Name = "revisionsListView";
            revisionsListView.Padding = new Padding(2);
            revisionsListView.Size = new Size(224, 286);
            revisionsListView.TabIndex = 0;
            revisionsListView.Text = "radListView1";

            // panelRevisionsLabel
            panelRevisionsLabel.Controls.Add(labelRevisions);
            panelRevisionsLabel.Dock = DockStyle.Top;
            panelRevisionsLabel.Location = new Point(0, 0);
            panelRevisionsLabel.Name = "panelRevisionsLabel";
            panelRevisionsLabel.Size = new Size(224, 22);
            panelRevisionsLabel.TabIndex = 1;

            // labelRevisions
            labelRevisions.AutoSize = true;
            labelRevisions.Location = new Point(0, 3);
            labelRevisions.Name = "labelRevisions";
            labelRevisions.Size = new Size(58, 13);
            labelRevisions.TabIndex = 0;
            labelRevisions.Text = "Revisions:";

            // treeDisplayPanel
            treeDisplayPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            treeDisplayPanel.Controls.Add(treeviewPanel);
            treeDisplayPanel.Controls.Add(textBoxPanel);
            treeDisplayPanel.Location = new Point(1, 1);
            treeDisplayPanel.Name = "treeDisplayPanel";
            treeDisplayPanel.Padding = new Padding(3);
            treeDisplayPanel.Size = new Size(235, 314);
            treeDisplayPanel.TabIndex = 0;
            ((RadPanelElement)treeDisplayPanel.GetChildAt(0)).Padding = new Padding(3);
            ((BorderPrimitive)treeDisplayPanel.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;

            // treeviewPanel
            treeviewPanel.Controls.Add(mediaTreeView);
            treeviewPanel.Dock = DockStyle.Fill;
            treeviewPanel.Location = new Point(3, 25);
            treeviewPanel.Name = "treeviewPanel";
            treeviewPanel.Size = new Size(229, 286);
            treeviewPanel.TabIndex = 0;
            ((BorderPrimitive)treeviewPanel.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;

            // mediaTreeView
            mediaTreeView.AllowEdit = true;
            mediaTreeView.Controls.Add(mediaListView);
            mediaTreeView.Dock = DockStyle.Fill;
            mediaTreeView.Font = new Font("Segoe UI", 10f);
            mediaTreeView.LineColor = Color.LightSlateGray;
            mediaTreeView.Location = new Point(0, 0);
            mediaTreeView.Name = "mediaTreeView";
            mediaTreeView.Padding = new Padding(3);
            mediaTreeView.ShowLines = true;
            mediaTreeView.Size = new Size(229, 286);
            mediaTreeView.SpacingBetweenNodes = -1;
            mediaTreeView.TabIndex = 2;

            // mediaListView
            mediaListView.AllowColumnReorder = false;
            mediaListView.AllowRemove = false;
            mediaListView.Dock = DockStyle.Fill;
            mediaListView.EnableColumnSort = true;
            mediaListView.EnableFiltering = true;
            mediaListView.GroupItemSize = new Size(100, 20);
            mediaListView.ItemSize = new Size(100, 20);
            mediaListView.Location = new Point(3, 3);
            mediaListView.Name = "mediaListView";
            mediaListView.Size = new Size(223, 280);
            mediaListView.TabIndex = 0;

            // textBoxPanel
            textBoxPanel.Controls.Add(filterTextBox);
            textBoxPanel.Dock = DockStyle.Top;
            textBoxPanel.Location = new Point(3, 3);
            textBoxPanel.Name = "textBoxPanel";
            textBoxPanel.Size = new Size(229, 22);
            textBoxPanel.TabIndex = 1;
            ((BorderPrimitive)textBoxPanel.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;

            // filterTextBox
            filterTextBox.Dock = DockStyle.Fill;
            filterTextBox.Location = new Point(0, 0);
            filterTextBox.Name = "filterTextBox";
            filterTextBox.NullText = "Type here to filter";
            filterTextBox.Padding = new Padding(1);
            filterTextBox.Size = new Size(229, 22);
            filterTextBox.TabIndex = 0;
            filterTextBox.TabStop = false;

            // labelLoading
            labelLoading.Dock = DockStyle.Fill;
            labelLoading.Location = new Point(0, 0);
            labelLoading.Name = "labelLoading";
            labelLoading.Size = new Size(470, 318);
            labelLoading.TabIndex = 3;
            labelLoading.Text = "Reading media...";
            labelLoading.TextAlign = ContentAlignment.MiddleCenter;

            // MediaBrowserControl
            AutoScaleDimensions = new SizeF(6f, 13f);
            Controls.Add(contentsPanel);
            Controls.Add(labelLoading);
            Name = "MediaBrowserControl";
            Size = new Size(470, 318);
            ((System.ComponentModel.ISupportInitialize)contentsPanel).EndInit();
            contentsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)revisionsPanel).EndInit();
            revisionsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)revisionsListView).EndInit();
            panelRevisionsLabel.ResumeLayout(false);
            panelRevisionsLabel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)treeDisplayPanel).EndInit();
            treeDisplayPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)treeviewPanel).EndInit();
            treeviewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)mediaTreeView).EndInit();
            mediaTreeView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)mediaListView).EndInit();
            ((System.ComponentModel.ISupportInitialize)textBoxPanel).EndInit();
            textBoxPanel.ResumeLayout(false);
            textBoxPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)filterTextBox).EndInit();
            ResumeLayout(false);
        }
    }
}
