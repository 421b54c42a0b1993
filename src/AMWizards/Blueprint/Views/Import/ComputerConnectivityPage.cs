/*
 * Shows this PC and every computer of each non-empty blueprint collection in a grouped list,
 * checks each one's connectivity, and lets the wizard continue only when every check passes.
 * LoadData builds one row per computer: the UiComputer goes in the row's Tag, and a status object
 * goes in both the second cell and _computerStatuses. RunConnectivityTest checks the local machine
 * first (CredSSP and service account). Only if that passes does it start remote checks (ping and
 * CredSSP) on background tasks, at most eight at a time; otherwise remote rows are marked
 * undetermined. Background work replaces entries in the shared dictionary under a lock and sends
 * cell updates to the UI thread, and cell formatting turns each status object into text or a
 * pass/fail icon with a tooltip.
 */
#nullable disable

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Validation;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Blueprints;
using BraviDor.Utilities.Windows;
using Telerik.WinControls.UI;
using Environment = System.Environment;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import;

public class ComputerConnectivityPage : BaseBlueprintWizardPage
{
    #region Constants

    /// <summary>
    /// Cap on concurrent remote checks; the scheduling loop in TestConnectivity() sleeps for a
    /// second whenever this many entries are Retrieving.
    /// </summary>
    private const int MaxSimultaneousChecks = 8;

    #endregion

    #region Fields & Properties

    /// <summary>
    /// Status per row, keyed by the same UiComputer stored in the row's Tag. The local machine's
    /// key wraps a Computer whose Id is Guid.Empty. Background tasks replace values here, so the
    /// test and cell-update methods lock on this dictionary.
    /// </summary>
    private readonly Dictionary<UiComputer, IComputerConnectivityInfo> _computerStatuses;

    /// <summary>
    /// The cast holds when the page was built with the public constructor, which stores an
    /// IBlueprintImportCallbackHandler.
    /// </summary>
    private IBlueprintImportCallbackHandler Callback => (IBlueprintImportCallbackHandler)CallBackHandler;

    /// <summary>
    /// Header text of the status column; it also serves as the cell key in UpdateComputerStatusCell
    /// and ValidatePage and identifies the column in cell formatting.
    /// </summary>
    private readonly string _statusColumnName =
        WizardMessages.BpImportComputerConnectivityPage_StatusColumnName;

    #endregion

    #region Constructors

    /// <summary>
    /// Shared setup for the public constructor. Column order matters: index 0 holds the name and
    /// index 1 the status object, which LoadData and cell formatting address by index.
    /// </summary>
    private ComputerConnectivityPage()
    {
        InitializeComponent();
        SetUpVisualElements();

        _computerStatuses = new Dictionary<UiComputer, IComputerConnectivityInfo>();

        listViewComputers.Columns.Add(WizardMessages.BpImportComputerConnectivityPage_ComputersListColumnComputer);
        listViewComputers.Columns.Add(_statusColumnName);

        listViewComputers.ShowColumnHeaders = true;
        listViewComputers.ShowGroups = true;
        // Custom grouping lets each item's Group property place it under the This PC group or
        // under its collection's group.
        listViewComputers.EnableCustomGrouping = true;
        listViewComputers.EnableSorting = false;
        listViewComputers.AllowEdit = false;
        listViewComputers.AllowRemove = false;

        listViewComputers.CellFormatting += ListViewComputersOnCellFormatting;

        buttonCheckConnectivity.Click += ButtonCheckConnectivityOnClick;
    }

    private void SetUpVisualElements()
    {
        buttonCheckConnectivity.Text = WizardMessages.BpImportComputerConnectivityPage_ButtonCheckConnectivityText;
    }

    public ComputerConnectivityPage(IBlueprintImportCallbackHandler callback)
        : this()
    {
        CallBackHandler = callback;
    }

    #endregion

    #region Operations

    /// <summary>
    /// Rebuilds the whole list on every load and then starts a check. Clearing first keeps the
    /// dictionary Add calls below from meeting keys left by an earlier load, since Add throws on a
    /// duplicate key.
    /// </summary>
    public override async void LoadData()
    {
        base.LoadData();

        PageDescription = WizardMessages.BpImportComputerConnectivityPage_PageDescription;

        _computerStatuses.Clear();
        listViewComputers.Items.Clear();
        listViewComputers.Groups.Clear();

        var group = new ListViewDataItemGroup(WizardMessages.BpImportComputerConnectivityPage_ThisPcGroup);
        // The local row is marked by a Computer with Id Guid.Empty; TestCurrentComputer,
        // RunConnectivityTest and the dispatcher use that Id to tell it apart from collection
        // computers.
        var thisPcItem = new ListViewDataItem(Environment.MachineName)
        {
            Tag = new UiComputer(new Computer
            {
                Id = System.Guid.Empty
            }),
            Group = group
        };
        var localComputerCi = new LocalComputerConnectivityInfo();
        _computerStatuses.Add((UiComputer)thisPcItem.Tag, localComputerCi);
        // The cell and the dictionary share one status object, so changes made to it in
        // TestCurrentComputer show up when the cell is refreshed.
        thisPcItem[0] = thisPcItem.Text;
        thisPcItem[1] = localComputerCi;

        var groups = new List<ListViewDataItemGroup> { group };
        // Collections with no computers are dropped so no empty group appears, and the rest follow
        // OrderNumber; the query runs off the UI thread.
        groups
            .AddRange(await Task.Run(() =>
                Callback.Blueprint.Collections.Where(c => c.Computers.Any()).OrderBy(c => c.OrderNumber)
                    .Select(c => new ListViewDataItemGroup(c.Name) { Tag = c })
                    .ToArray()));

        var items = new List<ListViewDataItem>();
        // The This PC group has no Tag and is filtered out, so this yields one item per computer
        // of each collection group.
        foreach (var item in groups
                     .Select(g => new { group = g, collection = (UiCollection)g.Tag })
                     .Where(a => a.group.Tag != null)
                     .SelectMany(a => a.collection.Computers,
                         (a, computer) => new ListViewDataItem(computer.Computer.Name)
                         {
                             Tag = computer,
                             Group = a.group
                         }))
        {
            // Each remote row starts Pending, which is the state the dispatcher in
            // TestConnectivity() looks for.
            var cci = new ComputerConnectivityInfo();
            item[0] = item.Text;
            item[1] = cci;
            items.Add(item);
            _computerStatuses.Add((UiComputer)item.Tag, cci);
        }

        // Groups and items are added in one batch, then both columns are fitted to their content,
        // each no narrower than its minimum width.
        listViewComputers.BeginUpdate();
        listViewComputers.Groups.AddRange(groups.ToArray());
        listViewComputers.Items.Add(thisPcItem);
        listViewComputers.Items.AddRange(items.ToArray());
        listViewComputers.Columns[0].MinWidth = 100;
        listViewComputers.Columns[0].BestFit();
        listViewComputers.Columns[1].MinWidth = 80;
        listViewComputers.Columns[1].BestFit();
        listViewComputers.EndUpdate();

        await RunConnectivityTest();
    }

    /// <summary>
    /// The button stays disabled until the run ends, so a click cannot start a second run on top of
    /// this one.
    /// </summary>
    private async Task RunConnectivityTest()
    {
        buttonCheckConnectivity.Enabled = false;

        ShowLoadingLabel(WizardMessages.BpImportComputerConnectivityPage_VerifyingCommunications);

        // Remote checks run only when the local machine has a valid service account and CredSSP.
        // Otherwise every remote row is set to Undetermined, which the formatter shows as not
        // available.
        if (await Task.Run(() => TestCurrentComputer()))
        {
            await Task.Run(() => TestConnectivity());
        }
        else
        {
            await Task.Run(() =>
            {
                foreach (var item in listViewComputers.Items.Where(i => ((UiComputer)i.Tag).Computer.Id != System.Guid.Empty))
                {
                    if (item[1] is not IComputerConnectivityInfo ci)
                    {
                        continue;
                    }

                    ci.RetrievingStatus = RetrievingStatus.Undetermined;
                    // Empty text makes UpdateComputerStatusCell show the dictionary's status
                    // object, now Undetermined.
                    UpdateComputerStatusCell(item, "");
                }
            });
        }

        HideLoadingLabel();

        buttonCheckConnectivity.Enabled = true;
    }

    /// <summary>
    /// Runs on the thread pool; cell updates go through UpdateComputerStatusCell, which hands them
    /// to the UI thread. Setting Retrieving first makes the cell read "Retrieving..." while the
    /// tests run.
    /// </summary>
    private bool TestCurrentComputer()
    {
        var currentComputerItem = listViewComputers.Items.FirstOrDefault(i => i.Tag != null
                                                                              && ((UiComputer)i.Tag).Computer.Id ==
                                                                              System.Guid.Empty);
        var localComputerCi =
            (LocalComputerConnectivityInfo)_computerStatuses
                .FirstOrDefault(s => s.Key.Computer.Id == System.Guid.Empty).Value;
        localComputerCi.RetrievingStatus = RetrievingStatus.Retrieving;
        // A null item is ignored by UpdateComputerStatusCell.
        UpdateComputerStatusCell(currentComputerItem);

        localComputerCi.IsCredSspEnabled = Connectivity.TestCredSsp();
        // Falls back to Guid.Empty when the local row is absent.
        var currentComputerCollectionId = currentComputerItem != null
            ? ((UiComputer)currentComputerItem.Tag).Computer.CollectionId
            : System.Guid.Empty;
        localComputerCi.IsServiceAccoutValid =
            Connectivity.TestCredentials(UIDataController.Controller.Environment.GetServiceAccount(
                currentComputerCollectionId));

        localComputerCi.RetrievingStatus = RetrievingStatus.Retrieved;
        if (currentComputerItem != null)
        {
            UpdateComputerStatusCell(currentComputerItem);
        }

        // True only when both CredSSP and the service account check passed.
        return localComputerCi.IsValid;
    }

    /// <summary>
    /// Dispatcher: each pass snapshots the dictionary under the lock. If fewer than
    /// MaxSimultaneousChecks are Retrieving, it starts the first Pending entry; otherwise it sleeps
    /// one second. For example, with 20 pending computers the first eight passes start eight tasks
    /// and the ninth sleeps; each finished task frees a slot for the next. The second loop returns
    /// only after no entry is Retrieving, so the caller hides the loading label when all checks are
    /// done.
    /// </summary>
    private void TestConnectivity()
    {
        while (true)
        {
            List<KeyValuePair<UiComputer, IComputerConnectivityInfo>> snapshot;
            lock (_computerStatuses)
            {
                snapshot = _computerStatuses.ToList();
            }

            if (snapshot.Count(cs => cs.Value.RetrievingStatus == RetrievingStatus.Retrieving) <
                MaxSimultaneousChecks)
            {
                var pendingComputer = snapshot
                    .FirstOrDefault(cs => cs.Value.RetrievingStatus == RetrievingStatus.Pending);
                // A default pair (null key) means no entry is Pending, so nothing is left to
                // start.
                if (pendingComputer.Equals(default(KeyValuePair<UiComputer, IComputerConnectivityInfo>)))
                {
                    break;
                }

                var item = listViewComputers.Items.FirstOrDefault(i =>
                    ((UiComputer)i.Tag).Computer.Id == pendingComputer.Key.Computer.Id);
                // Marked before the task starts, so the next snapshot counts it and cannot pick
                // the same entry twice.
                pendingComputer.Value.RetrievingStatus = RetrievingStatus.Retrieving;
                UpdateComputerStatusCell(item);
                // Not awaited; the dispatcher sees completion only through the Retrieved status in
                // the dictionary.
                Task.Run(() => TestConnectivity(item));
            }
            else
            {
                Thread.Sleep(1000);
            }
        }

        while (true)
        {
            lock (_computerStatuses)
            {
                if (!_computerStatuses.Any(cs => cs.Value.RetrievingStatus == RetrievingStatus.Retrieving))
                {
                    break;
                }
            }

            Thread.Sleep(1000);
        }
    }

    /// <summary>
    /// Builds a fresh result rather than changing the existing object. It swaps the result into the
    /// dictionary under the lock, then refreshes the row so its cell holds the new object.
    /// </summary>
    private void TestConnectivity(ListViewDataItem item)
    {
        var computer = (UiComputer)item.Tag;
        var cci = TestConnectivity(computer.Computer.Name);
        cci.RetrievingStatus = RetrievingStatus.Retrieved;

        lock (_computerStatuses)
        {
            _computerStatuses[computer] = cci;
        }

        UpdateComputerStatusCell(item);
    }

    /// <summary>
    /// Validity needs both a successful ping and CredSSP with the service account of the collection
    /// found for this computer name.
    /// </summary>
    private ComputerConnectivityInfo TestConnectivity(string computerName)
    {
        var cci = new ComputerConnectivityInfo
        {
            IsPingable = Connectivity.Ping(computerName)
        };
        var computerCollectionId = UIDataController.Controller.Environment.GetComputerCollectionId(computerName);
        cci.IsCredSspEnabled = Connectivity.TestCredSsp(computerName,
            UIDataController.Controller.Environment.GetServiceAccount(computerCollectionId));

        return cci;
    }

    /// <summary>
    /// Called from both UI and background threads. Off the UI thread it calls itself again through
    /// Invoke, which waits for the update. Empty text shows the dictionary's current status object,
    /// or the not-available text if the computer is not a key; other text is written as given.
    /// </summary>
    private void UpdateComputerStatusCell(ListViewDataItem item, string text = "")
    {
        if (listViewComputers.InvokeRequired)
        {
            var d = new UpdateStatus(UpdateComputerStatusCell);

            Invoke(d, item, text);
        }
        else
        {
            if (item is not null)
            {
                if (string.IsNullOrEmpty(text))
                {
                    var computer = (UiComputer)item.Tag;

                    lock (_computerStatuses)
                    {
                        if (_computerStatuses.ContainsKey(computer))
                        {
                            var cci = _computerStatuses[computer];
                            item[_statusColumnName] = cci;
                        }
                        else
                        {
                            item[_statusColumnName] = Messages.NotAvailableAbbreviation;
                        }
                    }
                }
                else
                {
                    item[_statusColumnName] = text;
                }
            }
        }
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Formats only cells of the status column. Pending, Retrieving and Undetermined show text
    /// without an image, while a Retrieved status shows a pass/fail icon with details in the
    /// tooltip.
    /// </summary>
    private void ListViewComputersOnCellFormatting(object sender, ListViewCellFormattingEventArgs e)
    {
        if ((e.CellElement as DetailListViewDataCellElement) is not { } cell)
        {
            return;
        }

        if (cell.Data.HeaderText == _statusColumnName)
        {
            cell.TextAlignment = ContentAlignment.MiddleCenter;
            cell.ImageAlignment = ContentAlignment.MiddleCenter;

            // Reads the status by index 1, the same cell addressed by the status column name.
            var value = cell.Row[1];
            if (value is IComputerConnectivityInfo
                {
                    RetrievingStatus: RetrievingStatus.Pending or RetrievingStatus.Retrieving
                    or RetrievingStatus.Undetermined
                })
            {
                switch (((IComputerConnectivityInfo)value).RetrievingStatus)
                {
                    case RetrievingStatus.Pending:
                        cell.Text = ((IComputerConnectivityInfo)value).RetrievingStatus.ToString();
                        break;
                    case RetrievingStatus.Retrieving:
                        cell.Text = ((IComputerConnectivityInfo)value).RetrievingStatus + "...";
                        break;
                    case RetrievingStatus.Undetermined:
                        cell.Text = Messages.NotAvailableAbbreviation;
                        break;
                }

                cell.ToolTipText = cell.Text;
                cell.Image = null;
            }
            else if (value is LocalComputerConnectivityInfo { RetrievingStatus: RetrievingStatus.Retrieved })
            {
                var localComputerCi = (LocalComputerConnectivityInfo)value;
                cell.Text = "";
                cell.ToolTipText = string
                    .Format(
                        "{0} {1}\n{2} {3}",
                        WizardMessages.BpImportComputerConnectivityPage_LocalComputerConnectivityInfoServiceAccount,
                        localComputerCi.IsServiceAccoutValid
                            ? WizardMessages.BpImportComputerConnectivityPage_IsServiceAccoutValidTrue
                            : WizardMessages.BpImportComputerConnectivityPage_IsServiceAccoutValidFalse,
                        WizardMessages.BpImportComputerConnectivityPage_LocalComputerConnectivityInfoCredSSPEnabled,
                        localComputerCi.IsCredSspEnabled);

                cell.Image = localComputerCi.IsValid ? Resources.finished : Resources.failed;
            }
            else if (value is ComputerConnectivityInfo info)
            {
                var computerCi = (ComputerConnectivityInfo)value;
                cell.Text = "";
                cell.ToolTipText = string
                    .Format(
                        "{0} {1}\n{2} {3}",
                        WizardMessages.BpImportComputerConnectivityPage_ComputerConnectivityInfoPingable,
                        computerCi.IsPingable,
                        WizardMessages.BpImportComputerConnectivityPage_ComputerConnectivityInfoCredSSPEnabled,
                        computerCi.IsCredSspEnabled);

                cell.Image = info.IsValid ? Resources.finished : Resources.failed;
            }
        }
    }

    /// <summary>
    /// Returns every status to Pending (the local one also clears its service-account flag), then
    /// runs the full check again.
    /// </summary>
    private async void ButtonCheckConnectivityOnClick(object sender, System.EventArgs eventArgs)
    {
        await Task.Run(() =>
        {
            foreach (var cis in _computerStatuses)
            {
                cis.Value.Reset();
            }
        });

        await RunConnectivityTest();
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Every row must hold a valid status object. Rows holding text, or left Pending or
    /// Undetermined with false flags, fail the check.
    /// </summary>
    protected override ValidationResult ValidatePage()
    {
        if (listViewComputers.Items.All(item =>
                item[_statusColumnName] is IComputerConnectivityInfo localComputerCi && localComputerCi.IsValid))
        {
            return new ValidationResult(true);
        }

        return new ValidationResult(WizardMessages.BpImportComputerConnectivityPage_ValidatePageResult);
    }

    #endregion

    #region Disposing

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    private IContainer components;

    private RadListView listViewComputers;

    private RadButton buttonCheckConnectivity;

    private RadPanel radPanel1;

    private RadPanel radPanel2;

    private RadPanel radPanel3;

    /// <summary>
    /// Layout: the list fills the main panel, and the check button sits at the right of a bottom
    /// strip with a one-pixel top panel.
    /// </summary>
    private void InitializeComponent()
    {
        listViewComputers = new RadListView();
        buttonCheckConnectivity = new Telerik.WinControls.UI.RadButton();
        radPanel1 = new Telerik.WinControls.UI.RadPanel();
        radPanel2 = new Telerik.WinControls.UI.RadPanel();
        radPanel3 = new Telerik.WinControls.UI.RadPanel();

        ((ISupportInitialize)listViewComputers).BeginInit();
        ((ISupportInitialize)buttonCheckConnectivity).BeginInit();
        ((ISupportInitialize)radPanel1).BeginInit();
        radPanel1.SuspendLayout();
        ((ISupportInitialize)radPanel2).BeginInit();
        radPanel2.SuspendLayout();
        ((ISupportInitialize)radPanel3).BeginInit();
        SuspendLayout();
        // 
        // listViewComputers
        // 
        listViewComputers.Dock = DockStyle.Fill;
        listViewComputers.ItemSpacing = -1;
        listViewComputers.Location = new Point(1, 1);
        listViewComputers.Name = "listViewComputers";
        listViewComputers.Size = new Size(692, 263);
        listViewComputers.TabIndex = 0;
        listViewComputers.Text = "listViewComputers";
        listViewComputers.ViewType = ListViewType.DetailsView;
        ((RadListViewElement)listViewComputers.GetChildAt(0)).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
        ((RadListViewElement)listViewComputers.GetChildAt(0)).BorderWidth = 0F;
        // 
        // buttonCheckConnectivity
        // 
        buttonCheckConnectivity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        buttonCheckConnectivity.Location = new Point(571, 6);
        buttonCheckConnectivity.Name = "buttonCheckConnectivity";
        buttonCheckConnectivity.Size = new Size(110, 24);
        buttonCheckConnectivity.TabIndex = 1;
        buttonCheckConnectivity.Text = "Check connectivity";
        // 
        // radPanel1
        // 
        radPanel1.Controls.Add(listViewComputers);
        radPanel1.Controls.Add(radPanel2);
        radPanel1.Dock = DockStyle.Fill;
        radPanel1.Location = new Point(0, 0);
        radPanel1.Name = "radPanel1";
        radPanel1.Padding = new Padding(1);
        radPanel1.Size = new Size(694, 300);
        radPanel1.TabIndex = 2;
        ((RadPanelElement)radPanel1.GetChildAt(0)).Padding = new Padding(1);
        ((Telerik.WinControls.Primitives.BorderPrimitive)radPanel1.GetChildAt(0).GetChildAt(1)).Visibility = Telerik.WinControls.ElementVisibility.Visible;
        // 
        // radPanel2
        // 
        radPanel2.Controls.Add(radPanel3);
        radPanel2.Controls.Add(buttonCheckConnectivity);
        radPanel2.Dock = DockStyle.Bottom;
        radPanel2.Location = new Point(1, 264);
        radPanel2.Name = "radPanel2";
        radPanel2.Padding = new Padding(10, 0, 10, 0);
        radPanel2.Size = new Size(692, 35);
        radPanel2.TabIndex = 2;
        ((RadPanelElement)radPanel2.GetChildAt(0)).Padding = new Padding(10, 0, 10, 0);
        ((Telerik.WinControls.Primitives.BorderPrimitive)(radPanel2.GetChildAt(0).GetChildAt(1))).BoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
        ((Telerik.WinControls.Primitives.BorderPrimitive)(radPanel2.GetChildAt(0).GetChildAt(1))).LeftWidth = 0F;
        ((Telerik.WinControls.Primitives.BorderPrimitive)(radPanel2.GetChildAt(0).GetChildAt(1))).RightWidth = 0F;
        ((Telerik.WinControls.Primitives.BorderPrimitive)(radPanel2.GetChildAt(0).GetChildAt(1))).BottomWidth = 0F;
        ((Telerik.WinControls.Primitives.BorderPrimitive)radPanel2.GetChildAt(0).GetChildAt(1)).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        // 
        // radPanel3
        // 
        radPanel3.Dock = DockStyle.Top;
        radPanel3.Location = new Point(10, 0);
        radPanel3.Name = "radPanel3";
        radPanel3.Size = new Size(672, 1);
        radPanel3.TabIndex = 3;
        // 
        // ComputerConnectivityPage
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        Controls.Add(radPanel1);
        Name = "ComputerConnectivityPage";
        Size = new Size(694, 300);
        ((ISupportInitialize)listViewComputers).EndInit();
        ((ISupportInitialize)buttonCheckConnectivity).EndInit();
        ((ISupportInitialize)radPanel1).EndInit();
        radPanel1.ResumeLayout(false);
        ((ISupportInitialize)radPanel2).EndInit();
        radPanel2.ResumeLayout(false);
        ((ISupportInitialize)radPanel3).EndInit();
        ResumeLayout(false);
    }

    #endregion

    #region Classes

    /// <summary>
    /// Status of the machine running the wizard. It is always treated as pingable, and its validity
    /// depends on CredSSP and the service account, so the base Reset clearing IsPingable does not
    /// change IsValid.
    /// </summary>
    private class LocalComputerConnectivityInfo : ComputerConnectivityInfo
    {
        #region Constructors

        public LocalComputerConnectivityInfo()
        {
            IsPingable = true;
        }

        #endregion

        #region Fields & Properties

        public bool IsServiceAccoutValid { get; set; }

        public override bool IsValid => IsCredSspEnabled && IsServiceAccoutValid;

        #endregion

        #region Operations

        public override void Reset()
        {
            base.Reset();

            IsServiceAccoutValid = false;
        }

        #endregion
    }

    /// <summary>
    /// Status of a remote computer. New instances start Pending, and IsValid needs both ping and
    /// CredSSP.
    /// </summary>
    private class ComputerConnectivityInfo : IComputerConnectivityInfo
    {
        #region Constructors

        public ComputerConnectivityInfo()
        {
            RetrievingStatus = RetrievingStatus.Pending;
        }

        #endregion

        #region Fields & Properties

        public bool IsPingable { get; set; }

        public bool IsCredSspEnabled { get; set; }

        public virtual bool IsValid => IsPingable && IsCredSspEnabled;

        public RetrievingStatus RetrievingStatus { get; set; }

        #endregion

        #region Operations

        public virtual void Reset()
        {
            IsPingable = false;
            IsCredSspEnabled = false;
            RetrievingStatus = RetrievingStatus.Pending;
        }

        #endregion
    }

    /// <summary>
    /// Pending, then Retrieving, then Retrieved; Undetermined is set only when the local check
    /// fails.
    /// </summary>
    private enum RetrievingStatus
    {
        Pending,
        Retrieving,
        Retrieved,
        Undetermined
    }

    private interface IComputerConnectivityInfo
    {
        bool IsValid { get; }

        RetrievingStatus RetrievingStatus { get; set; }

        void Reset();
    }

    #endregion

    /// <summary>
    /// Matches UpdateComputerStatusCell so the method can be re-invoked on the UI thread.
    /// </summary>
    private delegate void UpdateStatus(ListViewDataItem item, string text);
}
