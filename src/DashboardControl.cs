/*
 * Shows collections and their computers in a two-level grid bound to a DataSet of two tables
 * joined by a relation, and reloads it on a 30-second countdown kept in the shared status label.
 * The first load binds a new DataSet; each later load builds a fresh DataSet and merges its rows
 * into the bound one, so the grid keeps its rows instead of rebinding. Static lists of expanded
 * ids, checked computer ids and the last selected collection/computer pair outlive a reload, and
 * RowFormatting and KeepRowSelected reapply them while _refreshing is true. Clicking a computer
 * row fills a bottom panel with its metrics, a ping result and the package/plugin entries read
 * from its remote registry. A request counter drops panel results from older clicks, and
 * StopWorker or Dispose halts the timer and raises the flag that ends a running load early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using BraviDor.Data;
using BraviDor.Data.Maintenance;
using BraviDor.UI.Controls.AMContextMenus;
using static BraviDor.UI.Controls.AMContextMenus.AMDelegates;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data;
using BraviDor.UI.Data.SpeedMenu;
using BraviDor.UI.Entities;
using Microsoft.Win32;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Implements IAMMenuCommandViewsProvider, so the menu controller can ask it for command views
    /// through CommandViews, whose refresh command reruns SetDataPreload.
    /// </summary>
    public class DashboardControl : UserControl, IAMMenuCommandViewsProvider, IDisposable
    {
        private delegate void DisposeDashboard();

        private delegate Task UpdateDashboard();

        /// <summary>
        /// Set in the constructor, so it refers to the most recently created dashboard.
        /// </summary>
        public static DashboardControl ActiveDashboardControl { get; private set; }

        /// <summary>
        /// Ids of rows the user expanded: CollectionId for a top-level row and ComputerId for a
        /// child row. The list is static, so it is shared by all instances. ChildViewExpanded fills
        /// it outside a refresh, and RowFormatting reads it during one.
        /// </summary>
        private static readonly List<string> ExpandedItems = new List<string>();

        /// <summary>
        /// Checked computer ids, stored as Guid strings. SetCheckedComputers replaces the list,
        /// CellValueChanged adds and removes ids, and UncheckAllCheckBoxes clears it. The checkbox
        /// column is unbound, so RowFormatting restores the check marks from this list after a
        /// reload.
        /// </summary>
        private static List<string> _checkedComputers = new List<string>();

        /// <summary>
        /// Taken from the menu controller, and made visible by CellValueChanged when more than one
        /// computer is checked.
        /// </summary>
        public readonly RadLabel MultipleSelectionLabel;
        /// <summary>
        /// Holds (CollectionId, ComputerId) of the last checkbox change made outside a refresh. It
        /// is null until then, and KeepRowSelected uses it to reselect that row after a reload.
        /// </summary>
        private static Tuple<Guid, Guid> _currentComputerId;
        /// <summary>
        /// Seconds between automatic reloads. The timer ticks once a second, so the countdown runs
        /// from 30 down to the reload.
        /// </summary>
        private const int WaitTime = 30;
        /// <summary>
        /// Prefix of the countdown text. TimerTick strips it and parses the rest, so the label text
        /// is the only place the remaining seconds are kept.
        /// </summary>
        private const string RefreshText = "Refresh in: ";
        /// <summary>
        /// Name of the unbound checkbox column that SetupGridTemplates appends to the computer
        /// template.
        /// </summary>
        private const string CheckBoxColumn = "CheckBoxColumn";
        /// <summary>
        /// Status label shared through the menu controller. It shows the countdown, "Reading
        /// data..." or the disabled-refresh text.
        /// </summary>
        private readonly RadLabelElement _radStatusLabel;
        private readonly Timer _dashboardTimer;
        /// <summary>
        /// The header indent cell element last formatted in the grid. ViewCellFormatting sets it
        /// and SetIndentCellIcon draws the expand/collapse arrow into it.
        /// </summary>
        private GridHeaderIndentCellElement _indentCell;
        /// <summary>
        /// Read anew on every access, so a changed setting takes effect at the next StartTimer
        /// call.
        /// </summary>
        private static bool AutoRefresh => BraviDor.UI.Data.Properties.Settings.Default.AutoDashboardRefresh;
        /// <summary>
        /// True while SetDataPreload runs, and from the start of Dispose onward. Handlers check it
        /// to tell grid changes caused by a reload apart from user actions.
        /// </summary>
        private bool _refreshing;
        private bool _disposed;
        /// <summary>
        /// Incremented by each UpdatePanel call. Each await compares its own copy with this field,
        /// so only the latest click writes to the panels.
        /// </summary>
        private int _panelRequest;
        /// <summary>
        /// Created on first use in SetIndentCellIcon and reused afterwards; Dispose releases them.
        /// </summary>
        private Bitmap _collapsedIcon;
        private Bitmap _expandedIcon;

        private IContainer components;
        private RadGridView radDashboardGrid;
        private System.Windows.Forms.Label lblMessage;
        private RadSplitContainer radSplitContainerMain;
        private SplitPanel splitPanelTop;
        private SplitPanel splitPanelBottom;
        private SplitPanel splitPanel1;
        private RadSplitContainer radSplitContainerBottom;
        private SplitPanel splitPanel2;
        private RadListView radListPackages;
        private RadListView radListViewMetrics;
        private RadLabel radLabelConnection;

        /// <summary>
        /// IsLoading is raised before the components exist and is lowered only when the first load
        /// finishes or fails. The timer is created stopped; StartTimer starts it after data has
        /// loaded. Dispose detaches the handlers wired here together with those the designer code
        /// wires.
        /// </summary>
        public DashboardControl()
        {
            AMMenuController.Controller.IsLoading = true;
            InitializeComponent();
            ActiveDashboardControl = this;
            radDashboardGrid.CellClick += radDashboardGrid_CellClick;
            radDashboardGrid.CellDoubleClick += radDashboardGrid_CellDoubleClick;
            radDashboardGrid.RowFormatting += radDashboardGrid_RowFormatting;
            radDashboardGrid.ChildViewExpanded += radDashboardGrid_ChildViewExpanded;
            radDashboardGrid.ViewCellFormatting += radDashboardGrid_ViewCellFormatting;
            _radStatusLabel = AMMenuController.GetStatusLabel();
            MultipleSelectionLabel = AMMenuController.GetMultipleSelectionLabel();
            // A one-second interval means each tick takes one second off the countdown.
            _dashboardTimer = new Timer { Interval = 1000 };
            _dashboardTimer.Tick += TimerTick;
            radListViewMetrics.Columns[0].BestFit();
            radListViewMetrics.Columns[1].BestFit();
            radListPackages.Columns[0].BestFit();
            radListPackages.EnableGrouping = true;
            radListPackages.ShowGroups = true;
            radListPackages.GroupDescriptors.Clear();
            // Groups the package list items with a descriptor on the Type property, sorted
            // descending. Any existing descriptors are cleared first.
            var descriptor = new GroupDescriptor();
            descriptor.GroupNames.Add("Type", ListSortDirection.Descending);
            radListPackages.GroupDescriptors.Add(descriptor);
        }

        /// <summary>
        /// Loads or reloads the grid. It is reached from the Load event, from TimerTick and from
        /// the refresh command built in CommandViews. Grid visibility picks the path: a hidden grid
        /// means nothing is bound yet. The finally block clears _refreshing and re-enables the grid
        /// on every path.
        /// </summary>
        private async Task SetDataPreload()
        {
            try
            {
                _refreshing = true;
                // Blocks user clicks while rows are replaced, so clicks cannot interleave with the
                // merge.
                radDashboardGrid.Enabled = false;
                if (!radDashboardGrid.Visible) //The first time when we load it, the grid needs to be loaded, otherwise we are only updating the available datasource.
                {
                    // Clears templates left from any earlier binding, so AutoGenerateHierarchy can
                    // build the child template anew from the DataSet relation.
                    radDashboardGrid.MasterTemplate.Reset();
                    radDashboardGrid.DataSource = await GetData();
                    // Must follow the DataSource assignment, because it indexes Templates[0] and
                    // columns that are generated from the bound data.
                    SetupGridTemplates();
                    radDashboardGrid.Visible = true;
                    lblMessage.Visible = false;
                    StartTimer();
                    AMActionMenuController.Controller.Selected(this);

                    // The checked list is static, so computers checked in an earlier instance can
                    // enable the commands right away.
                    AMActionMenuController.Controller.EnableCommandViews(_checkedComputers.Any());
                    // Runs while _refreshing is still true. The replayed click therefore keeps
                    // existing check marks, and it checks the row only if its id is in the saved
                    // list.
                    KeepRowSelected();
                    AMMenuController.Controller.IsLoading = false;
                }
                else
                {
                    // A refresh reloads the data whether or not auto refresh is on; StartTimer
                    // restarts the countdown only when it is. The timer is stopped so ticks do not
                    // count down, or start a second load, while this one is awaited.
                    _dashboardTimer.Stop();
                    // Relies on the DataSource still being the DataSet bound on the first load.
                    var oldDashboardDataset = (DataSet)radDashboardGrid.DataSource;
                    var newDataset = await GetData();
                    // The columns copied into an existing collection row whose CollectionId
                    // matches. The key itself is not rewritten.
                    var collectionFields = new List<string>()
                    {
                        "Collection",
                        "Computers",
                        "Computers ready",
                        "Computers with errors",
                        "Maintenance status"
                    };
                    // Each merge runs on a pool thread and is awaited before the next one starts.
                    // Collections are therefore merged before computers, so an imported computer
                    // row finds its parent collection under the CollectionsAndComputers relation.
                    await Task.Run(() =>
                    {
                        UpdateTable(oldDashboardDataset.Tables["tblCollections"], newDataset.Tables["tblCollections"], "CollectionId", collectionFields);
                    });
                    var computerFields = new List<string>()
                    {
                        "ComputerName",
                        "Errors",
                        "Status",
                        "Computer maintenance status"
                    };
                    await Task.Run(() =>
                    {
                        UpdateTable(oldDashboardDataset.Tables["tblComputers"], newDataset.Tables["tblComputers"], "ComputerId", computerFields);
                    });
                    // Restarts the countdown at 30 when auto refresh is on, and otherwise shows
                    // the disabled text.
                    StartTimer();
                    KeepRowSelected();
                }
            }
            catch (Exception ex)
            {
                // On the first load the label is still visible, so the error message replaces the
                // "Loading...." text.
                lblMessage.Text = $"Error loading data: {ex.Message}";
                AMMenuController.Controller.IsLoading = false;
                // After StopWorker the countdown is not restarted. Otherwise a failed load is
                // retried when the next countdown runs out.
                if (!CancellationPending)
                {
                    StartTimer();
                }
            }
            finally
            {
                _refreshing = false;
                radDashboardGrid.Enabled = true;
            }
        }

        /// <summary>
        /// Opens HKLM on the named machine and reads Software\BraviDor\Tracking. Each subkey there
        /// is a package with a Name value, and each package subkey is a plugin with Name and Status
        /// values. It returns one item per plugin, whose text is the package name and whose columns
        /// are the package name, the indented plugin name and the status. A package with no plugin
        /// subkeys adds no items.
        /// </summary>
        private static List<ListViewDataItem> ReadRemoteRegistry(string computerName)
        {
            List<ListViewDataItem> items = new List<ListViewDataItem>();
            try
            {
                RegistryKey trackingKey = RemoteRegistry.OpenRemoteBaseKey(RegistryHive.LocalMachine, computerName).OpenSubKey("Software\\BraviDor\\Tracking", RegistryKeyPermissionCheck.ReadWriteSubTree,
                        RegistryRights.Delete | RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.QueryValues | RegistryRights.ReadPermissions);
                if (trackingKey != null)
                {
                    foreach (var packageKeyName in trackingKey.GetSubKeyNames())
                    {
                        RegistryKey packageKey = trackingKey.OpenSubKey(packageKeyName);
                        if (packageKey != null)
                        {
                            string packageName = (string)packageKey.GetValue("Name");
                            // Each plugin key is reopened through trackingKey by package name and
                            // plugin name. The four spaces indent the plugin name under its
                            // package in the list.
                            items.AddRange(packageKey.GetSubKeyNames().Select(pluginKeyName => trackingKey.OpenSubKey(packageKeyName)?.OpenSubKey(pluginKeyName))
                                .Select(pluginRegKey => new { pluginRegKey, pluginName = (string)pluginRegKey.GetValue("Name") })
                                .Select(t => new { t, pluginStatus = (string)t.pluginRegKey.GetValue("Status") })
                                .Select(t => new ListViewDataItem(packageName, new[] { packageName, "    " + t.t.pluginName, t.pluginStatus }) { TextAlignment = ContentAlignment.MiddleLeft, ForeColor = Color.DimGray }));
                        }
                    }
                    trackingKey.Close();
                }
            }
            catch (Exception e)
            {
                // Any failure replaces the whole result with one item whose text is the exception
                // type name, such as System.Security.SecurityException. UpdatePanel detects this
                // item by the word "Exception" in its text.
                items = new List<ListViewDataItem> { new ListViewDataItem(e.GetType().ToString(), new[] { "error", "error", "error" }) };
            }
            return items;
        }

        /// <summary>
        /// Merges newTable into the bound oldTable in place, keyed on tablesKey, and copies only
        /// the listed fields into matched rows. Example: old keys {A, B} and new keys {B, C}; A is
        /// removed, B gets the new field values and C is imported. Tables with different names are
        /// left untouched. Every key lookup scans the other table.
        /// </summary>
        private void UpdateTable(DataTable oldTable, DataTable newTable, string tablesKey, List<string> fields)
        {
            try
            {
                if (oldTable.TableName != newTable.TableName)
                {
                    return;
                }
                // Suspends notifications, index maintenance and constraint checks until
                // EndLoadData runs in the finally block.
                oldTable.BeginLoadData();
                // Rows whose key is missing from the new table are removed.
                //deletions
                {
                    // ToList builds the removal set before any row is removed, so the table is not
                    // changed while the query still enumerates it.
                    IEnumerable<DataRow> toRemove = (from dr in oldTable.AsEnumerable()
                                                     where newTable.AsEnumerable().All(dr2 => dr2.Field<string>(tablesKey) != dr.Field<string>(tablesKey))
                                                     select dr).ToList();
                    foreach (var row in toRemove)
                    {
                        oldTable.Rows.Remove(row);
                    }
                }
                foreach (DataRow row in newTable.Rows)
                {
                    // Keys are matched by their string form here, while the deletion step uses
                    // Field<string>.
                    var oldRow = oldTable.Rows.Cast<DataRow>().FirstOrDefault(dataRow => dataRow[tablesKey].ToString() == row[tablesKey].ToString());
                    if (oldRow != null)
                    {
                        try
                        {
                            // BeginEdit/EndEdit commits the field copies as one row change. If a
                            // field copy throws, EndEdit still runs, the remaining fields of that
                            // row are skipped, and the fields already set stay.
                            oldRow.BeginEdit();
                            foreach (var field in fields)
                            {
                                oldRow.SetField(field, row[field]);
                            }
                            oldRow.EndEdit();
                        }
                        catch (Exception)
                        {
                            oldRow.EndEdit();
                        }
                    }
                    else //new row
                    {
                        // ImportRow copies the new row, with its values and row state, into the
                        // bound table.
                        oldTable.ImportRow(row);
                    }
                }
            }
            finally
            {
                oldTable.EndLoadData();
            }
        }

        /// <summary>
        /// Builds the two tables on the calling thread. Only the collection listing and each
        /// computer status read go to the thread pool. Collections are ordered by full path, and
        /// those with no computers are left out. A cancellation ends the loops early and returns
        /// what was read so far. Example: three computers, two reporting "Ready" and one with
        /// ErrorsCount 2, give the row (id, "Parent\Child", 3, 2, 1, status).
        /// </summary>
        private async Task<DataSet> GetData()
        {
            var collectionsTable = new DataTable("tblCollections");
            collectionsTable.Columns.Add("CollectionId", typeof(string));
            // The primary key gives a unique index on CollectionId, which the relation added at
            // the end uses as its parent key.
            collectionsTable.PrimaryKey = new[] { collectionsTable.Columns["CollectionId"] };
            collectionsTable.Columns.Add("Collection", typeof(string));
            collectionsTable.Columns.Add("Computers", typeof(int));
            collectionsTable.Columns.Add("Computers ready", typeof(int));
            collectionsTable.Columns.Add("Computers with errors", typeof(int));
            collectionsTable.Columns.Add("Maintenance status", typeof(MaintenanceStatus));
            var computersTable = new DataTable("tblComputers");
            computersTable.Columns.Add("CollectionId", typeof(string));
            computersTable.Columns.Add("ComputerId", typeof(string));
            computersTable.PrimaryKey = new[] { computersTable.Columns["ComputerId"] };
            computersTable.Columns.Add("ComputerName", typeof(string));
            computersTable.Columns.Add("Status", typeof(string));
            computersTable.Columns.Add("Errors", typeof(int));
            // Named differently from the collection table's "Maintenance status" column but given
            // the same caption. The cell formatting handler checks both names.
            computersTable.Columns.Add(new DataColumn("Computer maintenance status", typeof(MaintenanceStatus) ) { Caption = "Maintenance status" });

            foreach (var collection in await Task.Run(() => UIDataController.Controller.Environment.Collections.OrderBy(FullCollectionName)))
            {
                if (CancellationPending)
                {
                    // Leaves the collection loop; the DataSet is still assembled from the rows
                    // read so far.
                    break;
                }
                var collectionComputers = UIDataController.Controller.Environment.GetComputers(collection.Id);
                if (collectionComputers.Any())
                {
                    int onlineWsCount = 0;
                    int wsWithErrorsCount = 0;
                    var collectionMaintenanceStatus = UIDataController.Controller.Manager.ReadCollectionMaintenanceStatus(collection.Id);
                    foreach (var computer in collectionComputers)
                    {
                        if (CancellationPending)
                        {
                            break;
                        }
                        // Copies the id into a local for the closure handed to Task.Run.
                        var computerIdCopy = computer.Id;
                        var status = await Task.Run(() => UIDataController.Controller.Manager.ReadComputerStatusOptimized(computerIdCopy));
                        // Counted as ready only when the status is exactly "Ready". The Status
                        // cell colouring compares case-insensitively.
                        if (status.Status.Value != null && status.Status.Value == "Ready")
                        {
                            onlineWsCount++;
                        }
                        // A computer counts as having errors if either its error list is non-empty
                        // or ErrorsCount is positive.
                        if (status.Errors.Count > 0 || status.ErrorsCount > 0)
                        {
                            wsWithErrorsCount++;
                        }
                        var computerMaintenanceStatus = UIDataController.Controller.Manager.ReadComputerMaintenanceStatus(collection.Id, computer.Id);
                        // Tab, newline and carriage return are stripped so the status fits on one
                        // grid line, and a null status becomes an empty string. The Errors cell
                        // gets ErrorsCount, not the size of the error list.
                        computersTable.Rows.Add(collection.Id, computer.Id, computer.Name, Regex.Replace(status.Status.Value ?? "", @"\t|\n|\r", ""), status.ErrorsCount, computerMaintenanceStatus);
                    }
                    // Values must follow the order of the Columns.Add calls: id, path, count,
                    // ready, with errors, maintenance status.
                    collectionsTable.Rows.Add(collection.Id, FullCollectionName(collection), collectionComputers.Count, onlineWsCount, wsWithErrorsCount, collectionMaintenanceStatus);
                }
            }
            var ds = new DataSet();
            ds.Tables.Add(collectionsTable);
            ds.Tables.Add(computersTable);
            // Parent is collections and child is computers, both joined on CollectionId. The
            // grid's AutoGenerateHierarchy turns this relation into the child template.
            var relation = new DataRelation("CollectionsAndComputers", ds.Tables["tblCollections"].Columns["CollectionId"], ds.Tables["tblComputers"].Columns["CollectionId"]);
            ds.Relations.Add(relation);
            return ds;
        }

        /// <summary>
        /// Called only on the first load, after binding. DataMember makes collections the top
        /// level, and Templates[0] is the computer template generated from the relation. The
        /// row-height loops reach only the rows that exist at this moment.
        /// </summary>
        private void SetupGridTemplates()
        {
            radDashboardGrid.TableElement.RowHeight = 20;
            radDashboardGrid.DataMember = "tblCollections";
            radDashboardGrid.AutoGenerateHierarchy = true;
            radDashboardGrid.EnableGrouping = false;
            radDashboardGrid.UseScrollbarsInHierarchy = true;
            //MasterView following settings
            var masterView = radDashboardGrid.MasterTemplate;
            foreach (GridViewRowInfo t in masterView.Rows)
            {
                t.Height = 20;
            }
            masterView.ReadOnly = true;
            masterView.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            // Headers of the count columns show an icon instead of text;
            // RadDashboardGridToolTipTextNeeded supplies their tooltips.
            masterView.Columns["Computers"].HeaderText = "";
            masterView.Columns["CollectionId"].IsVisible = false;
            masterView.Columns["Computers"].TextAlignment = ContentAlignment.MiddleCenter;
            masterView.Columns["Computers"].HeaderImage = Resources.workstation_pc;
            masterView.Columns["Computers ready"].TextAlignment = ContentAlignment.MiddleCenter;
            masterView.Columns["Computers ready"].HeaderText = "";
            masterView.Columns["Computers ready"].HeaderImage = Resources.workstation_pc_online;
            masterView.Columns["Computers with errors"].TextAlignment = ContentAlignment.MiddleCenter;
            masterView.Columns["Computers with errors"].HeaderText = "";
            masterView.Columns["Computers with errors"].HeaderImage = Resources.error;
            masterView.Columns["Maintenance status"].TextAlignment = ContentAlignment.MiddleCenter;
            masterView.Columns["Maintenance status"].MaxWidth = 130;
            //First child (ComputerView) following settings
            var computerView = radDashboardGrid.MasterTemplate.Templates[0];
            computerView.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            computerView.AllowAddNewRow = false;
            foreach (GridViewRowInfo t in computerView.Rows)
            {
                t.Height = 30;
            }
            // Hidden but kept: child rows hold CollectionId at cell 0 and ComputerId at cell 1,
            // the indexes that CellClick, KeepRowSelected, RowFormatting and CellValueChanged
            // read.
            computerView.Columns["CollectionId"].IsVisible = false;
            computerView.Columns["ComputerId"].IsVisible = false;
            computerView.Columns["ComputerName"].HeaderText = "Computer Name";
            computerView.Columns["ComputerName"].ReadOnly = true;
            computerView.Columns["Status"].ReadOnly = true;
            computerView.Columns["Status"].TextAlignment = ContentAlignment.MiddleCenter;
            computerView.Columns["Errors"].TextAlignment = ContentAlignment.MiddleCenter;
            computerView.Columns["Errors"].ReadOnly = true;
            computerView.Columns["Errors"].HeaderText = "";
            computerView.Columns["Errors"].HeaderImage = Resources.error;
            computerView.Columns["Errors"].MinWidth = 35;
            computerView.Columns["Errors"].MaxWidth = 35;
            if (computerView.Columns["Computer maintenance status"]!=null)
            {
                computerView.Columns["Computer maintenance status"].TextAlignment = ContentAlignment.MiddleCenter;
                computerView.Columns["Computer maintenance status"].MaxWidth = 130;
            }

            // Unbound and appended last, so its values exist only in the grid cells and are lost
            // when rows are rebuilt. RowFormatting restores them from _checkedComputers.
            var checkBoxColumn = new RadGridCustomCheckBoxColumn { Name = CheckBoxColumn, MinWidth = 35, MaxWidth = 35 };
            computerView.Columns.Add(checkBoxColumn);
        }

        /// <summary>
        /// Wraps SetDataPreload in a Refresh delegate and passes it to CommandViewStorage together
        /// with the current menu item.
        /// </summary>
        public IList<AMMenuCommandView> CommandViews()
        {
            var refresh = new Refresh(SetDataPreload);
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem, refresh);
        }

        /// <summary>
        /// Maps the computer ids to their collections, removes duplicate collections, and returns
        /// the event map id only if every collection has the same one. Example: two computers in
        /// collections X and Y that both use map M give M; different maps give Guid.Empty.
        /// Guid.Empty also comes back when none of the ids matches a known computer in a
        /// collection.
        /// </summary>
        internal Guid GetUnanimousEventMapId(List<Guid> selectedComputersList)
        {
            var collections = selectedComputersList.SelectMany(v => UIDataController.Controller.Environment.Computers.Where(c => c.Id == v))
                .SelectMany(c => UIDataController.Controller.Environment.Collections.Where(col => col.Id == c.CollectionId))
                .DistinctBy(v => v.Id).ToList();
            if (!collections.Any())
            {
                return Guid.Empty;
            }
            var firstEventMapId = collections.FirstOrDefault()?.EventMapId;
            if (firstEventMapId == null)
            {
                return Guid.Empty;
            }
            var eventMapId = (Guid)firstEventMapId;
            return collections.All(c => c.EventMapId == eventMapId) ? eventMapId : Guid.Empty;
        }

        /// <summary>
        /// Stops the timer and detaches Tick, so a pending tick cannot start another load. It then
        /// sets the flag that GetData checks between collections and computers. CancellationPending
        /// is never cleared in this class.
        /// </summary>
        public void StopWorker()
        {
            _dashboardTimer.Stop();
            _dashboardTimer.Enabled = false;
            _dashboardTimer.Tick -= TimerTick;
            _radStatusLabel.Text = "";
            CancellationPending = true;
        }

        private bool CancellationPending { get; set; }

        /// <summary>
        /// Reads the check marks from the grid cells, not from _checkedComputers, and returns the
        /// ComputerIds of every checked child row under all top-level rows.
        /// </summary>
        public List<Guid> GetRealGuids()
        {
            var realGuidList = new List<Guid>();
            foreach (var viewRow in radDashboardGrid.Rows) //top level
            {
                IterateChildRows(viewRow, realGuidList);
            }
            return realGuidList;
        }

        /// <summary>
        /// Ignored during a refresh, so selection changes caused by the reload cannot replace the
        /// saved list.
        /// </summary>
        public void SetCheckedComputers(List<Guid> computerList)
        {
            if (!_refreshing)
            {
                _checkedComputers = computerList.Select(g => g.ToString()).ToList();
            }
        }

        /// <summary>
        /// Does nothing during a refresh. BeginUpdate/EndUpdate on the computer template batches
        /// all the unchecks into one ValueChanged notification before the saved list is cleared.
        /// </summary>
        private void UncheckAllCheckBoxes()
        {
            if (_refreshing)
            {
                return;
            }
            var computerView = radDashboardGrid.MasterTemplate.Templates[0];
            computerView.BeginUpdate();
            foreach (var viewRow in radDashboardGrid.Rows) //top level
            {
                foreach (var innerViewRow in viewRow.ChildRows) //second level
                {
                    var innerValue = innerViewRow.Cells[CheckBoxColumn];
                    if(innerValue!=null) innerValue.Value = false;
                }
            }
            computerView.EndUpdate(new DataViewChangedEventArgs(ViewChangedAction.ValueChanged));
            if (_checkedComputers.Any() && !_refreshing)
            {
                _checkedComputers.Clear();
            }
        }

        /// <summary>
        /// Returns a one-element list holding Guid.Empty when no computer is checked, so callers
        /// always get at least one id.
        /// </summary>
        internal List<Guid> GetListGuids()
        {
            var comList = GetRealGuids();
            if (comList.Count == 0)
            {
                comList.Add(Guid.Empty);
            }
            return comList;
        }

        /// <summary>
        /// Builds the path recursively from the root down. Example: Leaf under Child under Root
        /// gives "Root\Child\Leaf".
        /// </summary>
        private string FullCollectionName(Collection collection)
        {
            return collection.Parent != null ? FullCollectionName(collection.Parent) + "\\" + collection.Name : collection.Name;
        }

        /// <summary>
        /// Only a cell whose value is the boolean true counts as checked; null or non-bool values
        /// are skipped. The ComputerId cell text is then parsed into a Guid.
        /// </summary>
        private void IterateChildRows(GridViewRowInfo rowInfo, List<Guid> guidList)
        {
            var rows = rowInfo.ChildRows.ToArray();
            guidList.AddRange(rows
                .Select(t => new { t, isChecked = t.Cells[CheckBoxColumn].Value as bool? })
                .Where(a => a.isChecked != null && (bool)a.isChecked)
                .Select(a => new Guid(a.t.Cells["ComputerId"].Value.ToString())));
        }

        /// <summary>
        /// Matches the item's display text exactly, so callers pass the localized string.
        /// </summary>
        private RadMenuItemBase GetRadMenuItemByText(RadDropDownMenu menu, string title)
        {
            return menu.Items.Cast<RadMenuItemBase>().FirstOrDefault(item => item.Text == title);
        }

        /// <summary>
        /// Example: "Refresh in: 12" becomes "Refresh in: 11". Text that does not parse, such as
        /// "Reading data...", throws FormatException and restarts the count at 30. At "Refresh in:
        /// 1" the count reaches 0 and a reload begins.
        /// </summary>
        private async void TimerTick(object sender, EventArgs e)
        {
            int seconds = WaitTime;
            try
            {
                seconds = Convert.ToInt16(_radStatusLabel.Text.Replace(RefreshText, "")) - 1;
            }
            catch (FormatException)
            {
                // ignored
            }
            if (seconds > 0)
            {
                _radStatusLabel.Text = $"{RefreshText}{seconds}";
                return;
            }
            // Stopped before awaiting the load so ticks do not run during it; SetDataPreload calls
            // StartTimer when it is done.
            _dashboardTimer.Stop();
            _radStatusLabel.Text = @"Reading data...";
            await SetDataPreload();
        }

        /// <summary>
        /// A click on a computer data row outside the checkbox column makes that computer the only
        /// checked one, shows the bottom panel and loads its details. Any other click hides the
        /// panel and sets both halves to 0.5. When KeepRowSelected replays a click during a
        /// refresh, the existing checks stay, and the row is checked only if it was already saved.
        /// </summary>
        private void radDashboardGrid_CellClick(object sender, GridViewCellEventArgs e)
        {
            if (e.Row.HierarchyLevel == 1 && e.Column.Name != CheckBoxColumn && !(e.Row is GridViewTableHeaderRowInfo))
            {
                var rowInfo = e.Row;
                UncheckAllCheckBoxes();
                // Cell 1 of a child row is the ComputerId.
                var computerGuid = Guid.Parse(e.Row.Cells[1].Value.ToString()); //computerId
                var checkboxValue = false;
                if (_refreshing)
                {
                    if (_checkedComputers.Contains(computerGuid.ToString()))
                    {
                        checkboxValue = true;
                    }
                }
                else
                {
                    checkboxValue = true;
                }
                rowInfo.Cells[CheckBoxColumn].Value = checkboxValue;
                radSplitContainerBottom.Visible = true;
                // The top and bottom scales are always set to opposite values of the same size.
                splitPanelTop.SizeInfo.AutoSizeScale = new SizeF(0, 0.1553106f);
                splitPanelBottom.SizeInfo.AutoSizeScale = new SizeF(0, -0.1553106f);
                var computerName = rowInfo.Cells["ComputerName"].Value.ToString();
                // Reduces to AutoRefresh || !_refreshing. A click replayed after a reload
                // therefore refreshes the panel only when auto refresh is on.
                if (AutoRefresh || (!AutoRefresh && !_refreshing))
                {
                    UpdatePanel(computerGuid, computerName);
                }
            }
            else
            {
                radSplitContainerBottom.Visible = false;
                splitPanelTop.SizeInfo.AutoSizeScale = new SizeF(0, 0.5f);
                splitPanelBottom.SizeInfo.AutoSizeScale = new SizeF(0, -0.5f);
            }
        }

        private void radDashboardGrid_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            // Toggles expansion only for rows that have child rows, such as collections with
            // computers.
            if (e.Row != null && e.Row.ChildRows.Any())
            {
                e.Row.IsExpanded = !e.Row.IsExpanded;
            }
        }

        /// <summary>
        /// Finds the saved collection row by cell 0 and its child by cell 1, makes the child
        /// current, and replays CellClick on column 1, which is not the checkbox column. Ids are
        /// compared without case because the saved Guid text and the grid text may differ in case.
        /// Any exception, such as a null cell value, is swallowed.
        /// </summary>
        private void KeepRowSelected()
        {
            try
            {
                if (radDashboardGrid != null &&
                    radDashboardGrid.Rows.Count > 0 &&
                    _currentComputerId != null &&
                    _currentComputerId.Item1 != Guid.Empty &&
                    _currentComputerId.Item2 != Guid.Empty)
                {
                    var parent = radDashboardGrid.Rows.FirstOrDefault(r => r.HierarchyLevel == 0 && string.Equals(r.Cells[0].Value.ToString(), _currentComputerId.Item1.ToString(), StringComparison.OrdinalIgnoreCase));
                    if (parent != null && parent.ChildRows.Count > 0)
                    {
                        var child = parent.ChildRows.FirstOrDefault(r => r.HierarchyLevel == 1 && string.Equals(r.Cells[1].Value.ToString(), _currentComputerId.Item2.ToString(), StringComparison.OrdinalIgnoreCase));
                        if (child != null)
                        {
                            child.IsCurrent = true;
                            radDashboardGrid_CellClick(this, new GridViewCellEventArgs(child, child.ViewInfo.ViewTemplate.Columns[1], null));
                        }
                    }
                }
            }
            catch
            {
                //ignored   
            }
        }

        /// <summary>
        /// Called without awaiting from CellClick. Example: a click on A takes request 1; a click
        /// on B takes request 2 before A's metrics return; A's continuation then sees 1 != 2 and
        /// stops. Metrics are shown first; the ping and the registry read follow only when a name
        /// is given.
        /// </summary>
        private async void UpdatePanel(Guid computerGuid, string computerName)
        {
            var request = ++_panelRequest;
            var metricData = await Task.Run(() => UIDataController.Controller.Manager.ReadComputerMetrics(computerGuid));
            if (request != _panelRequest)
            {
                return;
            }
            radListViewMetrics.BeginUpdate();
            radListViewMetrics.Items.Clear();
            metricData.ForEach(metric => radListViewMetrics.Items.Add(new ListViewDataItem(metric.Name, new[] { metric.Name, metric.Value })));
            radListViewMetrics.EndUpdate();
            // An empty name stops here, after the metrics but before the package list is cleared.
            if (string.IsNullOrEmpty(computerName))
            {
                return;
            }
            radListPackages.Items.Clear();
            radLabelConnection.Visible = true;
            radLabelConnection.Text = $@"Testing Ping to {computerName}...";
            // The ping can block for up to 5 seconds, so it runs on a pool thread.
            var result = await Task.Run(() => TestConnection(computerName));
            if (request != _panelRequest)
            {
                return;
            }
            if (result)
            {
                radLabelConnection.Text = $@"Reading remote registry on {computerName}...";
                var remoteRegItems = await Task.Run(() => ReadRemoteRegistry(computerName));
                if (request != _panelRequest)
                {
                    return;
                }
                // The tracking key held no plugin entries, or the tracking key was not found.
                if (!remoteRegItems.Any())
                {
                    radLabelConnection.Text = $@"No data found in registry";
                    return;
                }
                // ReadRemoteRegistry's failure item carries the exception type name as its text.
                var listViewDataItem = remoteRegItems.FirstOrDefault();
                if (listViewDataItem != null && listViewDataItem.Text.Contains("Exception"))
                {
                    radLabelConnection.Text = $@"Error connecting to remote registry: {listViewDataItem.Text}";
                    return;
                }
                // The status label is hidden only when package items are actually shown.
                radLabelConnection.Visible = false;
                radListPackages.BeginUpdate();
                remoteRegItems.ForEach(itm => radListPackages.Items.Add(itm));
                // Scrolls back to the top, since the list now shows a different computer.
                radListPackages.ListViewElement.ViewElement.VScrollBar.Value = 0;
                radListPackages.EndUpdate();
            }
            else
            {
                radLabelConnection.Text = @"Host is not available...";
            }
        }

        /// <summary>
        /// Returns true only for an echo reply with status Success. Other statuses, such as a
        /// timeout, return false.
        /// </summary>
        private static bool TestConnection(string computerName)
        {
            using (var ping = new Ping())
            {
                try
                {
                    // Times out after 5000 ms. A name that cannot be resolved throws PingException
                    // (SocketException under Mono) and counts as unreachable.
                    var reply = ping.Send(computerName, 5000);
                    return reply != null && reply.Status == IPStatus.Success;
                }
                catch (Exception exception) when (exception is PingException or System.Net.Sockets.SocketException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Wired in InitializeComponent. The grid is still hidden at this point, so SetDataPreload
        /// takes its first-load path.
        /// </summary>
        private async void DashboardControlLoad(object sender, EventArgs e)
        {
            await SetDataPreload();
        }

        /// <summary>
        /// During a refresh, reapplies expansion from ExpandedItems and check marks from
        /// _checkedComputers as each row is formatted. Cells[HierarchyLevel] is CollectionId for
        /// level 0 and ComputerId for level 1. If sender is not a row element, nothing is restored.
        /// Exceptions are swallowed, and the indent icon is updated after every call.
        /// </summary>
        private void radDashboardGrid_RowFormatting(object sender, RowFormattingEventArgs e)
        {
            try
            {
                var rowElement = sender as GridRowElement;
                if (_refreshing && rowElement != null)
                {
                    if (rowElement.RowInfo.HierarchyLevel == 0 || rowElement.RowInfo.HierarchyLevel == 1)
                    {
                        var id = rowElement.RowInfo.Cells[rowElement.RowInfo.HierarchyLevel].Value.ToString();
                        if (ExpandedItems.Any(i => i == id))
                        {
                            rowElement.RowInfo.IsExpanded = true;
                        }
                        if (rowElement.RowInfo.HierarchyLevel == 1 && _checkedComputers.Any(i => i == id))
                        {
                            rowElement.RowInfo.Cells[CheckBoxColumn].Value = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            SetIndentCellIcon();
        }

        /// <summary>
        /// Shows the expanded arrow when any top-level row is expanded, and the collapsed arrow
        /// otherwise. Does nothing until ViewCellFormatting has captured the indent cell.
        /// </summary>
        private void SetIndentCellIcon()
        {
            if (_indentCell != null)
            {
                var bitmap = _collapsedIcon ?? (_collapsedIcon = new Bitmap(Resources.arrow_collapsed, new Size(14, 14)));
                if (IsAtLeastOneRowExpanded())
                {
                    bitmap = _expandedIcon ?? (_expandedIcon = new Bitmap(Resources.arrow_expanded, new Size(13, 13)));
                }
                ((LightVisualElement)_indentCell).Image = bitmap;
            }
        }

        /// <summary>
        /// Looks only at master template rows, which are the collections.
        /// </summary>
        private bool IsAtLeastOneRowExpanded()
        {
            return radDashboardGrid.MasterTemplate.Rows.Any(r => r.IsExpanded);
        }

        /// <summary>
        /// A click on the header indent cell collapses every collection if any is expanded, and
        /// otherwise expands them all. The icon is set before the toggle, so it shows the old state
        /// until the next RowFormatting pass sets it again.
        /// </summary>
        private void radDashboardGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (radDashboardGrid.ElementTree.GetElementAtPoint(e.Location) is GridHeaderIndentCellElement)
            {
                SetIndentCellIcon();
                if (IsAtLeastOneRowExpanded())
                {
                    foreach (var r in radDashboardGrid.MasterTemplate.Rows)
                    {
                        r.IsExpanded = false;
                    }
                }
                else
                {
                    foreach (var r in radDashboardGrid.MasterTemplate.Rows)
                    {
                        r.IsExpanded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps ExpandedItems in step with user expansions, without duplicates. Changes during a
        /// refresh are ignored, so RowFormatting's programmatic IsExpanded = true does not feed
        /// back into the list.
        /// </summary>
        private void radDashboardGrid_ChildViewExpanded(object sender, ChildViewExpandedEventArgs e)
        {
            if (_refreshing)
                return;
            int level = e.ParentRow.HierarchyLevel;
            if (level == 0 || level == 1)
            {
                var expandeeId = e.ParentRow.Cells[level].Value.ToString();
                if (e.IsExpanded)
                {
                    if (ExpandedItems.All(i => i != expandeeId))
                    {
                        ExpandedItems.Add(expandeeId);
                    }
                }
                else
                {
                    if (ExpandedItems.Any(i => i == expandeeId))
                    {
                        ExpandedItems.Remove(expandeeId);
                    }
                }
            }
        }

        private void radDashboardGrid_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            var indentCell = e.CellElement as GridHeaderIndentCellElement;
            if (indentCell != null)
            {
                // Keeps the most recently formatted indent cell for SetIndentCellIcon.
                _indentCell = indentCell;
            }
        }

        /// <summary>
        /// Pads the name columns. Error counts above zero are shown in red. Maintenance statuses
        /// other than "N/A" are drawn as HTML with an icon and get a tooltip with their local time.
        /// A Status of "ready", in any case, is shown in green. The (int) cast relies on those
        /// count columns being typed int in GetData.
        /// </summary>
        private void RadDashboardGridCellFormatting(object sender, CellFormattingEventArgs e)
        {
            var cell = sender as GridCellElement;
            if (cell != null && (cell.ColumnInfo.Name == "ComputerName" || cell.ColumnInfo.Name == "Collection"))
                e.CellElement.Padding = new Padding(5, 0, 0, 0);
            if (cell != null)
            {
                if (cell.ColumnInfo.Name == "Errors" || cell.ColumnInfo.Name == "Computers with errors")
                {
                    if (cell.Value != null)
                        cell.ForeColor = (int)cell.Value > 0 ? Color.Red : AMColors.FontColor();
                }
            }
            //Maintenance statuses
            if (cell != null)
            {
                if (cell.ColumnInfo.Name == "Maintenance status" || cell.ColumnInfo.Name == "Computer maintenance status")
                {
                    if (cell.Value != null && cell.Value is MaintenanceStatus)
                    {
                        var ms = (MaintenanceStatus)cell.Value;
                        if (ms.Status != "N/A")
                        {
                            // HTML rendering must be on for the img markup below to be drawn
                            // rather than shown as text.
                            cell.DisableHTMLRendering = false;
                            var imgName = "";
                            if ("Finished".Equals(ms.Status, StringComparison.OrdinalIgnoreCase))
                            {
                                imgName = "finished.png";
                            }
                            else if ("Failed".Equals(ms.Status, StringComparison.OrdinalIgnoreCase))
                            {
                                imgName = "failed.png";
                            }
                            else if ("Started".Equals(ms.Status, StringComparison.OrdinalIgnoreCase))
                            {
                                imgName = "started.png";
                            }
                            else if ("Queued".Equals(ms.Status, StringComparison.OrdinalIgnoreCase))
                            {
                                imgName = "queued.png";
                            }
                            else if ("Excluded".Equals(ms.Status, StringComparison.OrdinalIgnoreCase))
                            {
                                imgName = "excluded.png";
                            }
                            else if ("Skipped".Equals(ms.Status, StringComparison.OrdinalIgnoreCase))
                            {
                                imgName = "skipped.png";

                            }
                            // The res: source refers to an embedded resource by its full name,
                            // drawn at 16x16 before the status text.
                            cell.Text = $@"<html><img src=res:BraviDor.UI.Controls.Resources.{imgName} width=16 height=16>&nbsp;{ms.Status}</html>";
                            // The tooltip shows the status and the time it was recorded, converted
                            // from UTC ticks to local time.
                            cell.ToolTipText = $"{ms.Status}, {Conversion.UtcToLocalTime(ms.DateTime.Ticks)}";
                        }
                    }
                }
            }
            if (cell != null && cell.ColumnInfo.Name == "Status" && cell.Value != null)
            {
                cell.ForeColor = cell.Value.ToString().ToLower() == "ready" ? Color.ForestGreen : AMColors.FontColor();
            }
        }

        /// <summary>
        /// Header tooltips, mainly for the columns whose header text SetupGridTemplates replaced
        /// with an icon.
        /// </summary>
        private void RadDashboardGridToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            var cell = sender as GridHeaderCellElement;
            if (cell != null)
            {
                var name = cell.ColumnInfo.Name;
                switch (name)
                {
                    case "Computers":
                        e.ToolTipText = "Computer count";
                        break;
                    case "Computers ready":
                        e.ToolTipText = "Computers ready";
                        break;
                    case "Computers with errors":
                        e.ToolTipText = "Computers with errors";
                        break;
                    case "Errors":
                        e.ToolTipText = "Number of errors";
                        break;
                    case "Maintenance status":
                        e.ToolTipText = "Maintenance status";
                        break;
                }
            }
        }

        /// <summary>
        /// On a checkbox change, selects this control in the action menu, recounts the checked rows
        /// from the grid and updates _checkedComputers for child rows. Example: checking B while A
        /// is checked gives a count of 2, which shows the label and enables commands. Outside a
        /// refresh, it also stores the parent CollectionId and this ComputerId for KeepRowSelected.
        /// </summary>
        private void RadDashboardGridCellValueChanged(object sender, GridViewCellEventArgs e)
        {
            var computerId = e.Row.Cells[1].Value.ToString();
            if (e.Column.Name == CheckBoxColumn)
            {
                AMActionMenuController.Controller.Selected(this);
                var checkedRows = GetRealGuids();
                if (e.Row.HierarchyLevel == 1)
                {
                    if ((bool)e.Value)
                    {
                        if (_checkedComputers.All(c => c != computerId))
                        {
                            _checkedComputers.Add(computerId);
                        }
                    }
                    else
                    {
                        _checkedComputers.Remove(computerId);
                    }
                }
                MultipleSelectionLabel.Visible = checkedRows.Count > 1;
                AMActionMenuController.Controller.EnableCommandViews(checkedRows.Count > 0);
            }
            if (!_refreshing)
            {
                _currentComputerId = new Tuple<Guid, Guid>(new Guid(((GridViewRowInfo)e.Row.Parent).Cells[0].Value.ToString()), new Guid(computerId));
            }
        }
        #region CONTEXT MENU ADJUSTMENTS

        private void RadDashboardGridContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            // Items are looked up by the localized text the grid's provider uses, so removal works
            // in any grid localization.
            var cfMenuItem = GetRadMenuItemByText(e.ContextMenu, RadGridLocalizationProvider.CurrentProvider.GetLocalizedString("ConditionalFormattingMenuItem"));
            var ccMenuItem = GetRadMenuItemByText(e.ContextMenu, RadGridLocalizationProvider.CurrentProvider.GetLocalizedString("ColumnChooserMenuItem"));
            var hideMenuItem = GetRadMenuItemByText(e.ContextMenu, RadGridLocalizationProvider.CurrentProvider.GetLocalizedString("HideMenuItem"));
            var pinMenuItem = GetRadMenuItemByText(e.ContextMenu, RadGridLocalizationProvider.CurrentProvider.GetLocalizedString("PinMenuItem"));
            var deleteMenuItem = GetRadMenuItemByText(e.ContextMenu, RadGridLocalizationProvider.CurrentProvider.GetLocalizedString("DeleteRowMenuItem"));
            // Each item is removed only if the menu actually contains it.
            if (cfMenuItem != null) e.ContextMenu.Items.Remove(cfMenuItem);
            if (ccMenuItem != null) e.ContextMenu.Items.Remove(ccMenuItem);
            if (hideMenuItem != null) e.ContextMenu.Items.Remove(hideMenuItem);
            if (pinMenuItem != null) e.ContextMenu.Items.Remove(pinMenuItem);
            if (deleteMenuItem != null) e.ContextMenu.Items.Remove(deleteMenuItem);
        }

        #endregion

        /// <summary>
        /// An exact status text in a package cell is replaced by an icon and moved into the
        /// tooltip. Any other text, such as a package or plugin name, is left as it is.
        /// </summary>
        private void radListPackages_CellFormatting(object sender, ListViewCellFormattingEventArgs e)
        {
            var status = e.CellElement.Text;
            switch (status)
            {
                case "Processing":
                    e.CellElement.Image = Resources.started_oval;
                    e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
                    e.CellElement.ToolTipText = e.CellElement.Text;
                    e.CellElement.Text = "";
                    break;
                case "Completed":
                    e.CellElement.Image = Resources.finished;
                    e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
                    e.CellElement.ToolTipText = e.CellElement.Text;
                    e.CellElement.Text = "";
                    break;
                case "Failed":
                    e.CellElement.Image = Resources.failed;
                    e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
                    e.CellElement.ToolTipText = e.CellElement.Text;
                    e.CellElement.Text = "";
                    break;
                case "Disabled":
                    e.CellElement.Image = Resources.disabled;
                    e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
                    e.CellElement.ToolTipText = e.CellElement.Text;
                    e.CellElement.Text = "";
                    break;
                case "Skipped":
                    e.CellElement.Image = Resources.skipped;
                    e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
                    e.CellElement.ToolTipText = e.CellElement.Text;
                    e.CellElement.Text = "";
                    break;
            }
        }

        /// <summary>
        /// Writes "Refresh in: 30" for TimerTick to count down. With auto refresh off, stops the
        /// timer and writes text that TimerTick would not parse.
        /// </summary>
        private void StartTimer()
        {
            if (AutoRefresh)
            {
                _radStatusLabel.Text = $"{RefreshText}{WaitTime}";
                _dashboardTimer.Start();
            }
            else
            {
                _dashboardTimer.Stop();
                _radStatusLabel.Text = "Automatic refreshing disabled";
            }
        }

        /// <summary>
        /// Lets the settings side restart or stop the countdown; calls made after disposal are
        /// ignored.
        /// </summary>
        public void OnRefreshEnabledStateChanged()
        {
            if (IsDisposed)
                return;
            StartTimer();
        }

        #region dispose

        /// <summary>
        /// Routes IDisposable to Dispose(true) and suppresses the finalizer, which would otherwise
        /// call Dispose(false).
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~DashboardControl()
        {
            Dispose(false);
        }

        /// <summary>
        /// Runs once, guarded by _disposed. _refreshing is raised first, so handlers fired during
        /// teardown leave the static lists alone. StopWorker comes before the clearing, so no tick
        /// can start a load mid-teardown. Every handler wired in the constructor or in
        /// InitializeComponent is detached before its control is disposed. An
        /// ObjectDisposedException still marks the control disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _refreshing = true;
                try
                {
                    if (disposing)
                    {
                        StopWorker();
                        _dashboardTimer.Dispose();
                        radListPackages.Items.Clear();
                        radListPackages.ListViewElement.Columns.Clear();
                        radListPackages.CellFormatting -= radListPackages_CellFormatting;
                        radListPackages.Dispose();
                        radListViewMetrics.Items.Clear();
                        radListViewMetrics.ListViewElement.Columns.Clear();
                        radListViewMetrics.Dispose();
                        Load -= DashboardControlLoad;
                        if (radDashboardGrid != null)
                        {
                            radDashboardGrid.CellFormatting -= RadDashboardGridCellFormatting;
                            radDashboardGrid.CellValueChanged -= RadDashboardGridCellValueChanged;
                            radDashboardGrid.ToolTipTextNeeded -= RadDashboardGridToolTipTextNeeded;
                            radDashboardGrid.CellClick -= radDashboardGrid_CellClick;
                            radDashboardGrid.CellDoubleClick -= radDashboardGrid_CellDoubleClick;
                            radDashboardGrid.RowFormatting -= radDashboardGrid_RowFormatting;
                            radDashboardGrid.ChildViewExpanded -= radDashboardGrid_ChildViewExpanded;
                            radDashboardGrid.ContextMenuOpening -= RadDashboardGridContextMenuOpening;
                            radDashboardGrid.MouseUp -= radDashboardGrid_MouseUp;
                            if (!radDashboardGrid.IsDisposed)
                            {
                                radDashboardGrid.Dispose();
                            }
                        }
                        _collapsedIcon?.Dispose();
                        _expandedIcon?.Dispose();
                    }
                    if (disposing && (components != null))
                    {
                        components.Dispose();
                    }
                    base.Dispose(disposing);
                }
                catch (ObjectDisposedException)
                {
                    _disposed = true;
                }
            }
            _disposed = true;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout: the grid sits in the top split panel and starts hidden, while
        /// lblMessage shows "Loading...." until the first load succeeds. The bottom container,
        /// holding packages on the left and metrics on the right, stays hidden until a computer row
        /// is clicked. radLabelConnection sits inside the package list as its status line.
        /// </summary>
        private void InitializeComponent()
        {
            var columnPackageName = new ListViewDetailColumn("Column 0", "Package name");
            var columnPackagePlugins = new ListViewDetailColumn("Column 2", "Package/Plugins");
            var columnStatus = new ListViewDetailColumn("Column 1", "Status");
            var columnMetric = new ListViewDetailColumn("Column 0", "Metric");
            var columnValue = new ListViewDetailColumn("Column 1", "Value");
            this.radDashboardGrid = new RadGridView();
            this.lblMessage = new System.Windows.Forms.Label();
            this.radSplitContainerMain = new RadSplitContainer();
            this.splitPanelTop = new SplitPanel();
            this.splitPanelBottom = new SplitPanel();
            this.radSplitContainerBottom = new RadSplitContainer();
            this.splitPanel1 = new SplitPanel();
            this.radListPackages = new RadListView();
            this.radLabelConnection = new RadLabel();
            this.splitPanel2 = new SplitPanel();
            this.radListViewMetrics = new RadListView();
            ((ISupportInitialize)(this.radDashboardGrid)).BeginInit();
            ((ISupportInitialize)(this.radDashboardGrid.MasterTemplate)).BeginInit();
            ((ISupportInitialize)(this.radSplitContainerMain)).BeginInit();
            this.radSplitContainerMain.SuspendLayout();
            ((ISupportInitialize)(this.splitPanelTop)).BeginInit();
            this.splitPanelTop.SuspendLayout();
            ((ISupportInitialize)(this.splitPanelBottom)).BeginInit();
            this.splitPanelBottom.SuspendLayout();
            ((ISupportInitialize)(this.radSplitContainerBottom)).BeginInit();
            this.radSplitContainerBottom.SuspendLayout();
            ((ISupportInitialize)(this.splitPanel1)).BeginInit();
            this.splitPanel1.SuspendLayout();
            ((ISupportInitialize)(this.radListPackages)).BeginInit();
            this.radListPackages.SuspendLayout();
            ((ISupportInitialize)(this.radLabelConnection)).BeginInit();
            ((ISupportInitialize)(this.splitPanel2)).BeginInit();
            this.splitPanel2.SuspendLayout();
            ((ISupportInitialize)(this.radListViewMetrics)).BeginInit();
            this.SuspendLayout();
            // 
            // radDashboardGrid
            // 
            this.radDashboardGrid.BeginEditMode = RadGridViewBeginEditMode.BeginEditProgrammatically;
            this.radDashboardGrid.Dock = DockStyle.Fill;
            this.radDashboardGrid.EnableCodedUITests = true;
            this.radDashboardGrid.Location = new Point(0, 0);
            this.radDashboardGrid.MasterTemplate.AllowAddNewRow = false;
            this.radDashboardGrid.MasterTemplate.AllowColumnReorder = false;
            this.radDashboardGrid.MasterTemplate.AllowDeleteRow = false;
            this.radDashboardGrid.MasterTemplate.AllowEditRow = false;
            this.radDashboardGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            this.radDashboardGrid.Name = "radDashboardGrid";
            this.radDashboardGrid.NewRowEnterKeyMode = RadGridViewNewRowEnterKeyMode.None;
            this.radDashboardGrid.Size = new Size(705, 332);
            this.radDashboardGrid.TabIndex = 0;
            this.radDashboardGrid.Text = "radGridView1";
            this.radDashboardGrid.Visible = false;
            this.radDashboardGrid.CellFormatting += new CellFormattingEventHandler(this.RadDashboardGridCellFormatting);
            this.radDashboardGrid.CellValueChanged += new GridViewCellEventHandler(this.RadDashboardGridCellValueChanged);
            this.radDashboardGrid.ContextMenuOpening += new ContextMenuOpeningEventHandler(this.RadDashboardGridContextMenuOpening);
            this.radDashboardGrid.ToolTipTextNeeded += new ToolTipTextNeededEventHandler(this.RadDashboardGridToolTipTextNeeded);
            this.radDashboardGrid.MouseUp += new MouseEventHandler(this.radDashboardGrid_MouseUp);
            this.radDashboardGrid.ShowRowHeaderColumn = true;
            this.radDashboardGrid.AllowColumnHeaderContextMenu = true;
            this.radDashboardGrid.ShowColumnHeaders = true;
            this.radDashboardGrid.ShowHeaderCellButtons = true;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.ForeColor = Color.FromArgb(68, 68, 68);
            this.lblMessage.Location = new Point(10, 20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(57, 13);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Loading....";
            this.lblMessage.TextAlign = ContentAlignment.TopLeft;
            // 
            // radSplitContainerMain
            // 
            this.radSplitContainerMain.Controls.Add(this.splitPanelTop);
            this.radSplitContainerMain.Controls.Add(this.splitPanelBottom);
            this.radSplitContainerMain.Dock = DockStyle.Fill;
            this.radSplitContainerMain.Location = new Point(10, 10);
            this.radSplitContainerMain.Name = "radSplitContainerMain";
            this.radSplitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.radSplitContainerMain.RootElement.MinSize = new Size(0, 0);
            this.radSplitContainerMain.Size = new Size(705, 503);
            this.radSplitContainerMain.TabIndex = 1;
            this.radSplitContainerMain.TabStop = false;
            this.radSplitContainerMain.Text = "radSplitContainer1";
            // 
            // splitPanelTop
            // 
            this.splitPanelTop.Controls.Add(this.radDashboardGrid);
            this.splitPanelTop.Location = new Point(0, 0);
            this.splitPanelTop.Name = "splitPanelTop";
            this.splitPanelTop.Size = new Size(705, 332);
            this.splitPanelTop.SizeInfo.AutoSizeScale = new SizeF(0F, 0.1653307F);
            this.splitPanelTop.SizeInfo.SplitterCorrection = new Size(0, 82);
            this.splitPanelTop.TabIndex = 0;
            this.splitPanelTop.TabStop = false;
            this.splitPanelTop.Text = "splitPanel1";
            // 
            // splitPanelBottom
            // 
            this.splitPanelBottom.Controls.Add(this.radSplitContainerBottom);
            this.splitPanelBottom.Location = new Point(0, 336);
            this.splitPanelBottom.Name = "splitPanelBottom";
            this.splitPanelBottom.Padding = new Padding(0, 0, 0, 10);
            this.splitPanelBottom.Size = new Size(705, 167);
            this.splitPanelBottom.SizeInfo.AutoSizeScale = new SizeF(0F, -0.1653307F);
            this.splitPanelBottom.SizeInfo.SplitterCorrection = new Size(0, -82);
            this.splitPanelBottom.TabIndex = 1;
            this.splitPanelBottom.TabStop = false;
            this.splitPanelBottom.Text = "splitPanel2";
            // 
            // radSplitContainerBottom
            // 
            this.radSplitContainerBottom.Controls.Add(this.splitPanel1);
            this.radSplitContainerBottom.Controls.Add(this.splitPanel2);
            this.radSplitContainerBottom.Dock = DockStyle.Fill;
            this.radSplitContainerBottom.Location = new Point(0, 0);
            this.radSplitContainerBottom.Name = "radSplitContainerBottom";
            this.radSplitContainerBottom.RootElement.MinSize = new Size(0, 0);
            this.radSplitContainerBottom.Size = new Size(705, 157);
            this.radSplitContainerBottom.SplitterWidth = 5;
            this.radSplitContainerBottom.TabIndex = 0;
            this.radSplitContainerBottom.TabStop = false;
            this.radSplitContainerBottom.Text = "radSplitContainer2";
            this.radSplitContainerBottom.Visible = false;
            // 
            // splitPanel1
            // 
            this.splitPanel1.Controls.Add(this.radListPackages);
            this.splitPanel1.Location = new Point(0, 0);
            this.splitPanel1.Name = "splitPanel1";
            this.splitPanel1.RootElement.MinSize = new Size(0, 0);
            this.splitPanel1.Size = new Size(350, 157);
            this.splitPanel1.TabIndex = 0;
            this.splitPanel1.TabStop = false;
            this.splitPanel1.Text = "splitPanel1";
            // 
            // radListPackages
            // 
            this.radListPackages.AllowColumnReorder = false;
            this.radListPackages.AllowEdit = false;
            this.radListPackages.AllowRemove = false;
            columnPackageName.HeaderText = "Package name";
            columnPackageName.Visible = false;
            columnPackageName.Width = 180F;
            columnPackagePlugins.HeaderText = "Package/Plugins";
            columnPackagePlugins.Width = 250F;
            columnStatus.HeaderText = "Status";
            columnStatus.Width = 50F;
            this.radListPackages.Columns.AddRange(new ListViewDetailColumn[] {
            columnPackageName,
            columnPackagePlugins,
            columnStatus});
            this.radListPackages.Controls.Add(this.radLabelConnection);
            this.radListPackages.Dock = DockStyle.Fill;
            this.radListPackages.ItemSpacing = -1;
            this.radListPackages.Location = new Point(0, 0);
            this.radListPackages.Name = "radListPackages";
            this.radListPackages.Size = new Size(350, 157);
            this.radListPackages.TabIndex = 0;
            this.radListPackages.Text = "radListView1";
            this.radListPackages.ViewType = ListViewType.DetailsView;
            this.radListPackages.CellFormatting += new ListViewCellFormattingEventHandler(this.radListPackages_CellFormatting);
            // 
            // radLabelConnection
            // 
            this.radLabelConnection.Location = new Point(90, 69);
            this.radLabelConnection.Name = "radLabelConnection";
            this.radLabelConnection.Size = new Size(108, 18);
            this.radLabelConnection.TabIndex = 0;
            this.radLabelConnection.Text = "Testing connection...";
            // 
            // splitPanel2
            // 
            this.splitPanel2.Controls.Add(this.radListViewMetrics);
            this.splitPanel2.Location = new Point(355, 0);
            this.splitPanel2.Name = "splitPanel2";
            this.splitPanel2.RootElement.MinSize = new Size(0, 0);
            this.splitPanel2.Size = new Size(350, 157);
            this.splitPanel2.TabIndex = 1;
            this.splitPanel2.TabStop = false;
            this.splitPanel2.Text = "splitPanel2";
            // 
            // radListViewMetrics
            // 
            this.radListViewMetrics.AllowColumnReorder = false;
            this.radListViewMetrics.AllowEdit = false;
            this.radListViewMetrics.AllowRemove = false;
            columnMetric.HeaderText = "Metric";
            columnMetric.Width = 120F;
            columnValue.HeaderText = "Value";
            columnValue.Width = 190F;
            this.radListViewMetrics.Columns.AddRange(new ListViewDetailColumn[] {
            columnMetric,
            columnValue});
            this.radListViewMetrics.Dock = DockStyle.Fill;
            this.radListViewMetrics.ItemSpacing = -1;
            this.radListViewMetrics.Location = new Point(0, 0);
            this.radListViewMetrics.Name = "radListViewMetrics";
            this.radListViewMetrics.Size = new Size(350, 157);
            this.radListViewMetrics.TabIndex = 0;
            this.radListViewMetrics.Text = "radListView2";
            this.radListViewMetrics.ViewType = ListViewType.DetailsView;
            // 
            // DashboardControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = Color.White;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.radSplitContainerMain);
            this.Name = "DashboardControl";
            this.Padding = new Padding(10, 10, 10, 0);
            this.Size = new Size(725, 513);
            this.Load += new EventHandler(this.DashboardControlLoad);
            ((ISupportInitialize)(this.radDashboardGrid.MasterTemplate)).EndInit();
            ((ISupportInitialize)(this.radDashboardGrid)).EndInit();
            ((ISupportInitialize)(this.radSplitContainerMain)).EndInit();
            this.radSplitContainerMain.ResumeLayout(false);
            ((ISupportInitialize)(this.splitPanelTop)).EndInit();
            this.splitPanelTop.ResumeLayout(false);
            ((ISupportInitialize)(this.splitPanelBottom)).EndInit();
            this.splitPanelBottom.ResumeLayout(false);
            ((ISupportInitialize)(this.radSplitContainerBottom)).EndInit();
            this.radSplitContainerBottom.ResumeLayout(false);
            ((ISupportInitialize)(this.splitPanel1)).EndInit();
            this.splitPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.radListPackages)).EndInit();
            this.radListPackages.ResumeLayout(false);
            this.radListPackages.PerformLayout();
            ((ISupportInitialize)(this.radLabelConnection)).EndInit();
            ((ISupportInitialize)(this.splitPanel2)).EndInit();
            this.splitPanel2.ResumeLayout(false);
            ((ISupportInitialize)(this.radListViewMetrics)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
