/*
 * Scans every environment for the media revisions its packages use, then lists every stored media
 * revision that no package uses in a checkbox grid and deletes the ones the user checks. The scan
 * button starts a background worker; DoWork fills _allMedia and _unusedMediaRevisions off the UI
 * thread, and RunWorkerCompleted builds and binds a table from them. The hidden MediaId column
 * holds a sequential row key, not a media id, and removal uses it to index back into
 * _unusedMediaRevisions. Removal also reuses the DataManager created by the scan, so a scan must
 * finish before anything can be deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs
{
  public partial class AMScanMediaDialog : RadForm
  {
    /// <summary>
    /// Names shared by table building, template setup and the checkbox lookups, so they must stay
    /// in step.
    /// </summary>
    private const string CheckBoxColumnString = "CheckBoxColumn";
    private const string MediaIdString = "MediaId";
    private const string MediaTableString = "MediaTable";
    /// <summary>
    /// While true, CellFormatting leaves the remove button alone during the grid rebuild.
    /// </summary>
    private bool _loadingScanResults = false;
    /// <summary>
    /// Written on the worker thread and read on the UI thread only after the worker completes.
    /// </summary>
    private List<MediaInfo> _allMedia = null;
    private List<MediaRevision> _unusedMediaRevisions = null;
    /// <summary>
    /// Created during the scan and reused by the remove handler for deletes.
    /// </summary>
    private DataManager _dataManager = null;
    private DataTable _mediaTable = null;
    /// <summary>
    /// Set in Dispose so a completion that arrives after closing does not touch disposed controls.
    /// </summary>
    private bool _formClosed = false;

    private List<Guid> _environmentIds;

    private IContainer components;
    private RadLabel labelInfo;
    private RadButton scanButton;
    private RadButton removeButton;
    private RadButton closeButton;
    private RadGridView radDashboardGrid;
    private RadPanel panel;
    private RadWaitingBar waitingBar;
    private BackgroundWorker backgroundWorker;
    private WaitingBarSeparatorElement dash;

    public AMScanMediaDialog()
    {
      InitializeComponent();
      SetUpVisualElements();
    }

    private void SetUpVisualElements()
    {
      radDashboardGrid.GridViewElement.TableElement.BorderColor = Color.LightGray;
      radDashboardGrid.GridViewElement.TableElement.BorderColor3 = Color.LightGray;
      radDashboardGrid.GridViewElement.TableElement.BorderColor3 = Color.LightGray;
      radDashboardGrid.GridViewElement.TableElement.BorderColor4 = Color.LightGray;
      radDashboardGrid.GridViewElement.TableElement.BorderWidth = 1;
      radDashboardGrid.GridViewElement.TableElement.DrawBorder = true;

      BackColor = Color.White;

      dash = waitingBar.WaitingBarElement.SeparatorElement;
      dash.BackColor = Color.LightSteelBlue;
      dash.BackColor2 = Color.LightSteelBlue;
      dash.SeparatorWidth = 10;

      radDashboardGrid.Visible = true;
      waitingBar.Visible = false;

      // Stays disabled until CellFormatting sees at least one checked row.
      removeButton.Enabled = false;
    }

    private void ButtonScanClick(object sender, EventArgs eventArgs)
    {
      waitingBar.StartWaiting();
      scanButton.Enabled = false;
      waitingBar.Visible = true;
      LoadUnusedMedia();
    }

    public void LoadUnusedMedia()
    {
      try
      {
        _loadingScanResults = true;
        // Clears the previous columns and rows so stale results are not shown during a rescan.
        radDashboardGrid.MasterTemplate.Reset();
        // The scan button is disabled before this call, so a second click cannot start the worker
        // while it is busy.
        backgroundWorker.RunWorkerAsync();
      }
      catch (Exception)
      {
      }
    }

    private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      _unusedMediaRevisions = GetUnusedMediaRevisions();
    }

    /// <summary>
    /// Gathers the MediaId/Revision pairs used by packages in all environments, then returns every
    /// revision of every media not in that set; for example, media A with revisions 1 and 2, where
    /// one environment uses A revision 1, yields only A revision 2.
    /// </summary>
    private List<MediaRevision> GetUnusedMediaRevisions()
    {
      EnvironmentDataManager envDataManager = new EnvironmentDataManager();
      _environmentIds = envDataManager.Environments.Select(env => env.Id).ToList();

      _dataManager = new DataManager();
      List<MediaRevision> usedMedia = new List<MediaRevision>();

      foreach (Guid appEnvironmentId in _environmentIds)
      {
        // Each read replaces _dataManager.Environment, so its packages are copied into usedMedia
        // before the next environment is loaded.
        _dataManager.ReadEnvironmentMedia(appEnvironmentId);

        foreach (Package package in _dataManager.Environment.Packages) usedMedia.Add(package.MediaRevision);
      }

      List<MediaRevision> unusedMedia = new List<MediaRevision>();
      // Remove duplicates and null entries
      if (usedMedia.Count > 0)
        usedMedia = usedMedia.Where(x => x != null).DistinctBy(x => new {x.MediaId, x.Revision}).ToList();

      // Read all media from the data base
      _allMedia = _dataManager.ReadMedia();
      foreach (MediaInfo media in _allMedia)
      {
        foreach (int revision in media.Revisions)
        {
          MediaRevision revisionMedia = new MediaRevision(media.Id, revision);
          // With no used media, every revision counts as unused.
          if (usedMedia.Count == 0 || !usedMedia.Any(prod => prod.MediaId == media.Id && prod.Revision == revision))
            unusedMedia.Add(revisionMedia);
        }
      }

      return unusedMedia;
    }

    /// <summary>
    /// Runs on the UI thread, so the controls can be updated here.
    /// </summary>
    private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (!_formClosed)
      {
        // On error the grid stays in its reset, empty state and only the controls are restored.
        if (e.Error != null)
        {
          _loadingScanResults = false;
          scanButton.Enabled = true;
          waitingBar.StopWaiting();
          waitingBar.Visible = false;
          return;
        }

        _mediaTable = new DataTable(MediaTableString);

        // Create and load columns
        _mediaTable.Columns.Add(MediaIdString, typeof(String));
        // The key makes each row value unique; the rows get 0, 1, 2 and so on.
        _mediaTable.PrimaryKey = new[] { _mediaTable.Columns[MediaIdString] };
        _mediaTable.Columns.Add("Vendor", typeof(String));
        _mediaTable.Columns.Add("Software Name", typeof(String));
        _mediaTable.Columns.Add("Language", typeof(String));
        _mediaTable.Columns.Add("Version", typeof(String));
        _mediaTable.Columns.Add("Revision", typeof(String));

        // Counts only rows that are actually added; the remove handler reads this value back as an
        // index into _unusedMediaRevisions.
        int key = 0;
        foreach (MediaRevision mediaRevision in _unusedMediaRevisions)
        {
          // A revision whose media is not in _allMedia gets no row.
          MediaInfo media = _allMedia.Find(media => media.Id == mediaRevision.MediaId);
          if (media != null)
          {
            _mediaTable.Rows.Add(key, media.Vendor, media.SoftwareName, media.Language, media.Version, "Revision " + mediaRevision.Revision);
            key++;
          }
        }

        if (_mediaTable.Rows.Count > 0)
        {
          DataSet mediaDataSet = new DataSet();
          mediaDataSet.Tables.Add(_mediaTable);
          radDashboardGrid.DataSource = mediaDataSet;
          SetupMasterTemplate();
        }
        else
        {
          // With nothing unused, the grid is unbound and emptied rather than left showing bare
          // headers.
          radDashboardGrid.DataSource = null;
          radDashboardGrid.Columns.Clear();
        }

        _loadingScanResults = false;
        scanButton.Enabled = true;
        waitingBar.StopWaiting();
        waitingBar.Visible = false;
      }
    }

    /// <summary>
    /// Must run after DataSource is set, because the named columns exist only once selecting
    /// MediaTable as DataMember has generated them.
    /// </summary>
    private void SetupMasterTemplate()
    {
      radDashboardGrid.DataMember = MediaTableString;
      MasterGridViewTemplate masterTemplate = radDashboardGrid.MasterTemplate;
      masterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
      masterTemplate.Columns[MediaIdString].IsVisible = false;
      masterTemplate.ShowRowHeaderColumn = false;
      masterTemplate.EnableGrouping = false;
      masterTemplate.Columns["Revision"].MaxWidth = 100;
      masterTemplate.Columns["Version"].MaxWidth = 100;
      masterTemplate.Columns["Language"].MaxWidth = 100;

      // Add checkbox column in front of Id and Vendor
      RadGridCustomCheckBoxColumn checkBoxColumn = new RadGridCustomCheckBoxColumn
      {
        Name = CheckBoxColumnString,
        MinWidth = 35,
        MaxWidth = 35
      };
      masterTemplate.Columns.Insert(0, checkBoxColumn);

      foreach (GridViewDataColumn column in masterTemplate.Columns)
        column.TextAlignment = ContentAlignment.MiddleCenter;
      foreach (GridViewRowInfo rowInfo in masterTemplate.Rows)
      {
        rowInfo.Height = 23;
        // Gives every checkbox an explicit false so that IsRevisionChecked sees a value instead of
        // null.
        rowInfo.Cells[CheckBoxColumnString].Value = false;
      }
    }

    /// <summary>
    /// Fires as cells are drawn, including after a checkbox toggles, so the remove button follows
    /// the checked state without a separate change handler.
    /// </summary>
    private void CellFormatting(object sender, CellFormattingEventArgs e)
    {
      if (!_loadingScanResults)
        if (e.Column.Name == CheckBoxColumnString)
          removeButton.Enabled = !IsAllMediaUnchecked();
    }

    private bool IsAllMediaUnchecked()
    {
      return radDashboardGrid.Rows.Select(rowInfo => rowInfo.Cells[CheckBoxColumnString])
        .All(checkBoxColumn => !IsRevisionChecked(checkBoxColumn));
    }

    private List<GridViewRowInfo> FindCheckedRows()
    {
      List<GridViewRowInfo> checkedRows = new List<GridViewRowInfo>();
      foreach (GridViewRowInfo rowInfo in radDashboardGrid.Rows)
        if (IsRevisionChecked(rowInfo.Cells[CheckBoxColumnString]))
          checkedRows.Add(rowInfo);

      return checkedRows;
    }

    private static bool IsRevisionChecked(GridViewCellInfo checkBoxColumn)
    {
      // Compares the text form with "True" so that a boxed true counts; a missing cell or null
      // value counts as unchecked.
      return checkBoxColumn != null && checkBoxColumn.Value != null && checkBoxColumn.Value.ToString() == "True";
    }

    /// <summary>
    /// For each checked row, deletes that revision from storage, drops it from the cached media,
    /// deletes the whole media once it has no revisions left, and removes the row; a row that
    /// throws is left in place and the loop continues.
    /// </summary>
    private void ButtonRemoveClick(object sender, EventArgs eventArgs)
    {
      removeButton.Enabled = false;
      foreach (GridViewRowInfo rowInfo in FindCheckedRows())
        try
        {
          // If the parse fails, key stays 0.
          int.TryParse(rowInfo.Cells[MediaIdString].Value.ToString(), out int key);
          MediaRevision revisionMedia = _unusedMediaRevisions[key];
          MediaInfo media = _allMedia.Find(m => m.Id == revisionMedia.MediaId);
          if (media != null)
          {
            _dataManager.DeleteRevision(media, revisionMedia.Revision);
            // Keeps the cached revision list in step so that a later row for the same media sees
            // the right count.
            media.Revisions.Remove(revisionMedia.Revision);

            if (media.Revisions.Count == 0)
              _dataManager.DeleteMedia(media);

            radDashboardGrid.Rows.Remove(rowInfo);
          }
        }
        catch (Exception)
        {
        }

      if (radDashboardGrid.Rows.Count == 0)
      {
        radDashboardGrid.DataSource = null;
        radDashboardGrid.Columns.Clear();
      }
    }

    private void ButtonFinishClick(object sender, EventArgs e)
    {
      Close();
    }

    protected override void Dispose(bool disposing)
    {
      // Set before cancelling so that the completion handler skips all UI work.
      _formClosed = true;
      if (backgroundWorker.IsBusy) backgroundWorker.CancelAsync();

      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }
  }
}
