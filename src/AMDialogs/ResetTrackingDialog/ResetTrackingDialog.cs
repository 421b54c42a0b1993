/*
 * Shows the tracking data stored under Software\BraviDor\Tracking in a remote computer's
 * LocalMachine registry, and deletes the keys the user checks. On load the dialog pings the host
 * and reads packages and their nested subkeys into TrackingData on worker threads. It then binds a
 * four-level grid on the UI thread: package rows, with plugin, action set and action item
 * templates chained by relations on Id, ParentId and PackageId. Checkbox edits are pushed down to
 * all descendants and summarised up through the ancestors, and sorts on Name or InstallDate are
 * copied into the child templates. Reset clears Completed values on ancestor keys, deletes the
 * checked keys and closes. Status text goes through OutputInfo, which marshals to the UI thread.
 */
using AM.Data.Utilities.Text;

namespace BraviDor.UI.Controls.AMDialogs.ResetTrackingDialog;

using Microsoft.Win32;
using Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

/// <summary>
/// Needs a computer whose Name is the host for the ping and for every remote registry call.
/// TrackingData is filled by the load sequence and then read by the grid and the delete step.
/// </summary>
public class ResetTrackingDialog : AMForm
{
    #region Fields

    /// <summary>
    /// Horizontal indent in pixels per hierarchy level, used both for row margins and for shrinking
    /// the Name column of child templates.
    /// </summary>
    private const int LeftRowMargin = 20;
    /// <summary>
    /// Property and column name of the install date. It is the default sort column and one of the
    /// two columns whose sort is copied into child templates, and its header is shown as Last
    /// modified.
    /// </summary>
    public const string InstallDate = "InstallDate";
    private readonly BraviDor.Data.Computer _computer;
    /// <summary>
    /// Filled from the checked rows when Reset is clicked and consumed by DeleteRemoteKeys. This
    /// class only appends to it.
    /// </summary>
    private readonly List<TrackingDataItem> _registryKeysToDelete;
    /// <summary>
    /// Name of the column whose header was last clicked, or InstallDate once the grid is filled.
    /// The sort handlers use it to pick which column to keep sorted and whether to copy the sort
    /// into child templates.
    /// </summary>
    private string _currentColumnName;
    /// <summary>
    /// Child templates for the three lower levels, null until FillGridView builds them. The width
    /// code tests only _pluginTemplate because all three are set together.
    /// </summary>
    private GridViewTemplate _pluginTemplate;
    private GridViewTemplate _actionSetTemplate;
    private GridViewTemplate _actionItemTemplate;
    /// <summary>
    /// Sum of the widths of the top-level Name, Layer and Category columns. Child Name columns take
    /// this width minus their indent, so they span the same area as those three columns.
    /// </summary>
    private int _width;
    /// <summary>
    /// Set while an editor click pushes values to child and parent rows. The ValueChanged events
    /// raised by those writes return at once instead of propagating again.
    /// </summary>
    private bool _isValueChanging;

    #endregion

    #region Constructor

    /// <summary>
    /// Only sets up controls and event wiring; reading the remote registry starts in the Load
    /// handler.
    /// </summary>
    public ResetTrackingDialog(BraviDor.Data.Computer computer)
    {
        InitializeComponent();
        Icon = Resources.AMGUI;
        Text = $"Reset tracking data for {computer.Name}";
        _computer = computer;
        // The label and filter box stay hidden and Reset stays disabled until data has been read
        // and a row has been checked.
        topInfoLabel.Visible = false;
        textBoxFilter.Visible = false;
        resetButton.Enabled = false;
        TrackingData = new TrackingDataList();
        _registryKeysToDelete = new List<TrackingDataItem>();
        Load += ResetTrackingDialog_Load;
        resetButton.Click += resetButton_Click;
        buttonClose.Click += buttonClose_Click;
        gridViewTracking.AllowAddNewRow = false;
        gridViewTracking.AllowDeleteRow = false;
        gridViewTracking.EnableGrouping = false;
        // Filtering stays enabled with its row hidden, so the filter text box can add
        // FilterDescriptors in code.
        gridViewTracking.EnableFiltering = true;
        gridViewTracking.ShowFilteringRow = false;
        gridViewTracking.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        gridViewTracking.AllowAutoSizeColumns = true;
        gridViewTracking.ShowRowHeaderColumn = false;
        gridViewTracking.AllowColumnHeaderContextMenu = false;
        // Fill mode changes the top-level column widths on resize, so the child Name widths are
        // recomputed then.
        gridViewTracking.Resize += GridViewTrackingOnResize;
        gridViewTracking.ContextMenuOpening += GridViewTrackingOnContextMenuOpening;
        gridViewTracking.CellFormatting += GridViewTrackingOnCellFormatting;
        gridViewTracking.ValueChanged += GridViewTrackingOnValueChanged;
        gridViewTracking.RowFormatting += GridViewTrackingOnRowFormatting;
        gridViewTracking.ViewCellFormatting += GridViewTrackingOnViewCellFormatting;
        gridViewTracking.SortChanging += GridViewTrackingOnSortChanging;
        gridViewTracking.SortChanged += GridViewTrackingOnSortChanged;
        gridViewTracking.CellClick += GridViewTrackingOnCellClick;
        textBoxFilter.NullText = "Type here to filter packages";
        textBoxFilter.TextChanged += TextBoxFilterOnTextChanged;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Flat list of every item read from the registry. The top-level rows and each child template
    /// bind to views of it filtered by item type.
    /// </summary>
    public TrackingDataList TrackingData;

    #endregion

    #region Event handlers

    #region GridViewTracking

    private void GridViewTrackingOnResize(object sender,
                                          EventArgs e)
    {
        SetWidthOfChildRowsNameColumn();
    }

    private void GridViewTrackingOnCellClick(object sender,
                                             GridViewCellEventArgs args)
    {
        // Only clicks on the header row record a column, so clicks on data cells leave the sort
        // column unchanged.
        if (args.Row is GridViewTableHeaderRowInfo)
        {
            _currentColumnName = args.Column.Name;
        }
    }

    /// <summary>
    /// Columns with other names, including Selected and InstallDate, are left out of the sum.
    /// </summary>
    private void GetWidthOfParentRowColumns()
    {
        _width = 0;
        foreach (GridViewDataColumn c in gridViewTracking.Columns)
        {
            if (c.Name == "Name" || c.Name == "Layer" || c.Name == "Category")
            {
                _width += c.Width;
            }
        }
    }

    /// <summary>
    /// Columns[1] is Name in each child template because FormatColumns moves Selected to 0 and Name
    /// to 1. With _width 400, the plugin, action set and action item Name columns become 380, 360
    /// and 340.
    /// </summary>
    private void SetWidthOfChildRowsNameColumn()
    {
        GetWidthOfParentRowColumns();

        if (_pluginTemplate != null)
        {
            _pluginTemplate.Columns[1].Width = _width - LeftRowMargin;
            _actionSetTemplate.Columns[1].Width = _width - (LeftRowMargin * 2);
            _actionItemTemplate.Columns[1].Width = _width - (LeftRowMargin * 3);
        }
    }

    /// <summary>
    /// Keeps the grid sorted at all times. When a change removes the descriptor for the last
    /// clicked column (old value present, new value null), the removal is cancelled and an
    /// ascending sort on that column is put in its place.
    /// </summary>
    private void GridViewTrackingOnSortChanging(object sender,
                                                GridViewCollectionChangingEventArgs args)
    {
        if (gridViewTracking.Columns[_currentColumnName] != null &&
            args.OldValue != null && args.NewValue == null)
        {
            args.Cancel = true;
            gridViewTracking.SortDescriptors.Clear();
            gridViewTracking.SortDescriptors.Add(_currentColumnName,
                                                 ListSortDirection.Ascending);
        }
    }

    private void GridViewTrackingOnSortChanged(object sender,
                                               GridViewCollectionChangedEventArgs args)
    {
        // Only Name and InstallDate sorts are copied downward; other columns sort the top level
        // alone. The top-level column's SortOrder is read after the change, so children follow its
        // new direction.
        if (_currentColumnName == "Name" || _currentColumnName == InstallDate)
        {
            foreach (GridViewTemplate template in args.GridViewTemplate.Templates)
            {
                SortTemplate(template, _currentColumnName,
                             gridViewTracking.Columns[_currentColumnName].SortOrder);
            }
        }
    }

    /// <summary>
    /// Applies the sort to a template that has the column, then descends into its first child
    /// template. The chain built by FillGridView has one child per template, so this reaches every
    /// level. A template without the column stops the descent.
    /// </summary>
    private void SortTemplate(GridViewTemplate template,
                              string sortingProperty,
                              RadSortOrder sortOrder)
    {
        if (template.Columns.FirstOrDefault
            (c =>
            {
                return c.Name == sortingProperty;
            }) !=
            null)
        {
            template.SortDescriptors.Clear();
            // RadSortOrder None falls back to Ascending. Ascending and Descending are mapped by
            // parsing the enum name into ListSortDirection, which has members of the same names.
            template.SortDescriptors.Add
            (sortingProperty,
             sortOrder == RadSortOrder.None
                 ? ListSortDirection.Ascending
                 : (ListSortDirection)Enum.Parse(typeof(ListSortDirection),
                                                 sortOrder.ToString()));

            if (template.Templates.Any())
            {
                SortTemplate(template.Templates[0], sortingProperty,
                             sortOrder);
            }
        }
    }

    #endregion

    #region Buttons

    private void buttonClose_Click(object sender,
                                   EventArgs e)
    {
        Close();
    }

    private void resetButton_Click(object sender,
                                   EventArgs e)
    {
        // Only rows whose Selected value is true are collected. Indeterminate (null) rows are
        // skipped, but their checked descendants are still found.
        List<TrackingDataItem> checkedItems = GetCheckedItems();

        if (checkedItems != null)
        {
            foreach (TrackingDataItem item in checkedItems)
            {
                _registryKeysToDelete.Add(item);
            }

            DeleteRemoteKeys();
        }

        // The dialog closes whether or not anything was deleted, and also after a delete error has
        // been reported.
        Close();
    }

    private List<TrackingDataItem> GetCheckedItems()
    {
        List<TrackingDataItem> items = new List<TrackingDataItem>();

        foreach (GridViewRowInfo row in gridViewTracking.Rows)
        {
            GetCheckeItems(row, items);
        }

        return items;
    }

    /// <summary>
    /// Visits a row and then its children, depth first, so a checked parent comes before its
    /// checked descendants. DeleteRemoteKeys removes the parent tree first, so the later child
    /// paths no longer open and are skipped.
    /// </summary>
    private void
        GetCheckeItems(GridViewRowInfo row,
                       List<TrackingDataItem> items)
    {
        if ((bool?)row.Cells["Selected"].Value == true)
        {
            items.Add((TrackingDataItem)row.DataBoundItem);
        }

        foreach (GridViewRowInfo childRow in row.ChildRows)
        {
            GetCheckeItems(childRow, items);
        }
    }

    #endregion

    #region ResetTrackingDialog

    /// <summary>
    /// The connection test and the registry read run on thread pool threads so the form stays
    /// responsive, and their messages reach the grid through OutputInfo. A false result from either
    /// step ends the sequence, leaving the last status message on screen.
    /// </summary>
    private async void ResetTrackingDialog_Load(object sender,
                                                EventArgs e)
    {
        OutputInfo($"Testing connection to {_computer.Name}...");

        if (await Task.Run(() =>
                           {
                               return TestConnection();
                           }))
        {
            OutputInfo($"Connection to {_computer.Name} established. Reading remote registry.");

            if (await Task.Run(() =>
                               {
                                   // An exception during the read is reported and turned into
                                   // false, so the grid is not filled.
                                   try
                                   {
                                       return ReadRemoteRegistry();
                                   }
                                   catch (Exception)
                                   {
                                       OutputInfo("Error occured while reading remote registry.");
                                       return false;
                                   }
                               }))
            {

                // TrackingData was filled on the worker thread. After the await this code runs on
                // the UI thread, where binding the grid is allowed.
                if (TrackingData.Count > 0)
                {
                    OutputInfo("Populating tree view with data.");
                    FillGridView();
                    // Clears the status text that OutputInfo wrote into the empty grid.
                    gridViewTracking.TableElement.Text = "";
                    topInfoLabel.Visible = true;
                    textBoxFilter.Visible = true;
                }
                else
                {
                    OutputInfo("Remote registry does not contain tracking data. There is nothing to display.");
                }
            }
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// Each change rebuilds the filter. The old descriptor is removed, and non-empty text adds one
    /// that keeps top-level rows whose Name contains the text; empty text leaves the grid
    /// unfiltered.
    /// </summary>
    private void TextBoxFilterOnTextChanged(object sender,
                                            EventArgs e)
    {
        gridViewTracking.FilterDescriptors.Clear();

        if (!string.IsNullOrEmpty(textBoxFilter.Text))
        {
            FilterDescriptor descriptor = new FilterDescriptor
            {
                Operator = FilterOperator.Contains,
                Value = textBoxFilter.Text,
                PropertyName = "Name"
            };
            gridViewTracking.FilterDescriptors.Add(descriptor);
        }
    }

    private void FillGridView()
    {
        // The top level binds only items of type Package, cast to PackageTrackingDataItem.
        gridViewTracking.DataSource =
            TrackingData.Where(item =>
                               {
                                   return item.Type ==
                                          TrackingDataItemType.Package;
                               }).
                Cast<PackageTrackingDataItem>();

        FormatColumns(gridViewTracking.Columns);

        // Each level is created as the child of the one before: plugin under the packages, action
        // set under plugin, action item under action set.
        _pluginTemplate = CreateTemplate(TrackingDataItemType.Plugin,
                                         gridViewTracking.MasterTemplate);
        _actionSetTemplate = CreateTemplate(TrackingDataItemType.ActionSet,
                                            _pluginTemplate);
        _actionItemTemplate = CreateTemplate(TrackingDataItemType.ActionItem,
                                             _actionSetTemplate);

        // _width must be current before child rows are formatted, because CellFormatting sizes the
        // child Name columns from it.
        GetWidthOfParentRowColumns();
        gridViewTracking.Columns[InstallDate].HeaderText = "Last modified";
        _pluginTemplate.BestFitColumns();
        _actionSetTemplate.BestFitColumns();
        _actionItemTemplate.BestFitColumns();

        // InstallDate is recorded as the current column before the sort is added, so the sort
        // handlers copy it into the child templates and keep it from being removed. The initial
        // order is newest first.
        _currentColumnName = InstallDate;

        gridViewTracking.SortDescriptors.Add(InstallDate,
                                             ListSortDirection.Descending);
    }

    /// <summary>
    /// Builds a child template bound to the TrackingData items of the given type, with headers
    /// hidden, and adds it under parentTemplate. The relation matches parent Id and PackageId
    /// against child ParentId and PackageId, so a child row shows under a parent only when both
    /// values agree.
    /// </summary>
    private GridViewTemplate
        CreateTemplate(TrackingDataItemType type,
                       GridViewTemplate parentTemplate)
    {
        GridViewTemplate template = new GridViewTemplate
                                    {
                                        AutoSizeColumnsMode =
                                            GridViewAutoSizeColumnsMode.None,
                                        AllowAddNewRow = false, ShowColumnHeaders = false,
                                        ShowRowHeaderColumn = false,
                                        DataSource = TrackingData.Where(item =>
                                                                        {
                                                                            return item.Type == type;
                                                                        })
                                    };

        FormatColumns(template.Columns);

        parentTemplate.Templates.Add(template);

        GridViewRelation relation = new GridViewRelation(parentTemplate)
                                    {
                                        ChildTemplate = template,
                                        RelationName =
                                            $"{(TrackingDataItemType)((int)type - 1)}{type}"
                                    };
        relation.ParentColumnNames.Add("Id");
        relation.ParentColumnNames.Add("PackageId");
        relation.ChildColumnNames.Add("ParentId");
        relation.ChildColumnNames.Add("PackageId");

        gridViewTracking.Relations.Add(relation);
        return template;
    }

    private void FormatColumns(GridViewColumnCollection columns)
    {
        // Columns from a source without a Selected property are left untouched.
        if (columns["Selected"] == null)
        {
            return;
        }

        columns["Selected"].HeaderText = "";
        columns["Selected"].AllowSort = false;
        columns["Selected"].MinWidth = 23;
        columns["Selected"].MaxWidth = 23;

        // Three states let a parent show the null value SetParentState gives it when only some
        // descendants are checked. Child templates hide their headers, so their header checkbox is
        // not shown.
        if (columns["Selected"] is GridViewCheckBoxColumn column)
        {
            column.ThreeState = true;
            column.EnableHeaderCheckBox = true;
        }

        // SetWidthOfChildRowsNameColumn relies on Name sitting at index 1 after these moves.
        columns.Move(columns["Selected"].Index, 0);
        columns.Move(columns["Name"].Index, 1);

        // Only five columns stay visible, and only Selected can be edited.
        columns.ToList().ForEach(c =>
                                 {
                                     c.IsVisible = c.Name == "Name" ||
                                                   c.Name == "Selected" ||
                                                   c.Name == InstallDate ||
                                                   c.Name == "Layer" ||
                                                   c.Name == "Category";
                                 });
        columns.ToList().ForEach(c =>
                                 {
                                     c.ReadOnly = c.Name != "Selected";
                                 });
    }

    /// <summary>
    /// Counts the templates from the row's own template up to the root. A top-level row gives 1, a
    /// plugin row 2, an action set row 3 and an action item row 4.
    /// </summary>
    private int GetRowHierarchyIndex(GridRowElement row)
    {
        int index = 0;

        for (GridViewTemplate t = row.ViewTemplate; t != null;
                              t = t.Parent)
        {
            index++;
        }

        return index;
    }

    #region GridView

    private void
        GridViewTrackingOnContextMenuOpening(object sender,
                                             ContextMenuOpeningEventArgs e)
    {
        // Every grid context menu is suppressed.
        e.Cancel = true;
    }

    private void
        GridViewTrackingOnRowFormatting(object sender,
                                        RowFormattingEventArgs e)
    {
        // Top-level rows keep their margin and child rows are indented by level. Index 2 gives 20
        // and index 3 gives 40; index 4 takes the other branch and gives 80.
        if (e.RowElement.ViewTemplate.Parent != null)
        {
            int i = GetRowHierarchyIndex(e.RowElement);
            e.RowElement.Margin =
                new Padding(i < 4
                                ? LeftRowMargin * i - LeftRowMargin
                                : LeftRowMargin * i,
                            0, 0, 0);
        }
    }

    private void
        GridViewTrackingOnCellFormatting(object sender,
                                         CellFormattingEventArgs e)
    {
        // Borders are removed on every cell.
        e.CellElement.DrawBorder = false;
        e.CellElement.BorderWidth = 0;

        if (e.Column.Name == "Name")
        {
            if (e.Row.DataBoundItem is TrackingDataItem item)
            {
                e.CellElement.Image = item.Icon;
                e.CellElement.ImageAlignment = ContentAlignment.MiddleLeft;
                e.CellElement.TextImageRelation = TextImageRelation.ImageBeforeText;
                e.CellElement.TextAlignment = ContentAlignment.MiddleLeft;
            }
        }
        else
        {
            // The grid reuses cell elements while scrolling, so non-Name cells clear any locally
            // set image left over from a Name cell.
            e.CellElement.ResetValue
                (LightVisualElement.ImageProperty, ValueResetFlags.Local);
        }

        // Sets the child template's Name column width to _width minus the level indent. With
        // _width 400, level 1 gives 379 after the extra pixel and level 2 gives 360.
        if (e.Row.HierarchyLevel > 0 &&
            e.Column.Name == "Name")
        {
            e.Column.Width = _width - (LeftRowMargin * e.Row.HierarchyLevel);

            if (e.Row.HierarchyLevel == 1)
            {
                e.Column.Width -= 1;
            }
        }
    }

    private void GridViewTrackingOnViewCellFormatting(object sender,
                                                      CellFormattingEventArgs
                                                          e)
    {
        // Rows without child rows get a hidden expander, so leaf rows show no expand sign; the
        // expander cell is drawn white without a border.
        if (e.CellElement is GridGroupExpanderCellElement ege)
        {
            ege.BackColor = Color.White;
            ege.DrawBorder = false;
            ege.Expander.Visibility = ege.RowInfo.HasChildRows()
                                          ? ElementVisibility.Visible
                                          : ElementVisibility.Hidden;
        }
    }

    #endregion

    #region Checkbox

    /// <summary>
    /// Handles two senders. A cell whose Selected value changed pushes that value down to all
    /// descendants, with null counting as unchecked. A checkbox editor click pushes its value down
    /// and then recomputes the ancestors.
    /// </summary>
    private void
        GridViewTrackingOnValueChanged(object sender,
                                       EventArgs eventArgs)
    {
        if (_isValueChanging)
        {
            return;
        }

        if (sender is GridViewCellInfo info &&
            info.ColumnInfo.Name == "Selected")
        {
            bool? isChecked = (bool?)info.Value;
            SetChildRowsState(info.RowInfo,
                              isChecked != null &&
                              isChecked.Value == true);
        }

        if (sender is RadCheckBoxEditor radCheckBoxEditor)
        {
            _isValueChanging = true;

            // A click that lands on the indeterminate state is turned into Off, so the row and all
            // its descendants end up unchecked.
            if ((ToggleState)radCheckBoxEditor.Value == ToggleState.Indeterminate)
            {
                radCheckBoxEditor.Value = ToggleState.Off;
            }

            bool isChecked =
                (ToggleState)radCheckBoxEditor.Value == ToggleState.On;

            // CurrentRow is the edited row. Children are set first, so SetParentState, which
            // starts at this same row, sees the new child values.
            SetChildRowsState(gridViewTracking.CurrentRow,
                              isChecked);
            SetParentState(gridViewTracking.CurrentRow,
                           isChecked);
            _isValueChanging = false;
        }

        // Only top-level rows are tested. Reset is enabled when any of them is checked or null,
        // the value SetParentState gives a package whose descendants are only partly checked.
        resetButton.Enabled = gridViewTracking.Rows.Any(r =>
                                                        {
                                                            return (bool?)r.Cells["Selected"].
                                                                       Value == true ||
                                                                   r.Cells["Selected"].
                                                                       Value == null;
                                                        });
    }

    /// <summary>
    /// Recomputes the Selected value of row and then of each ancestor: true or false when all
    /// descendants match isChecked, otherwise null. For a package with two plugins, checking one
    /// gives the package null and checking the second gives true. The as-cast turns a parent that
    /// is not a row into null, which ends the walk.
    /// </summary>
    private void
        SetParentState(GridViewRowInfo row,
                       bool isChecked)
    {
        if (row == null)
        {
            return;
        }

        bool hasSign = DoChildRowsHaveSameState(row,
                                                isChecked);
        row.Cells["Selected"].Value = isChecked
                                          ? hasSign
                                                ? (bool?)true
                                                : null
                                          : (hasSign
                                                 ? (bool?)false
                                                 : null);

        if (row.Parent != null)
        {
            SetParentState(row.Parent as GridViewRowInfo,
                           isChecked);
        }
    }

    /// <summary>
    /// Returns false as soon as a descendant at any depth holds the opposite value. Null
    /// descendants never fail the test themselves, only through their own descendants.
    /// </summary>
    private bool
        DoChildRowsHaveSameState(GridViewRowInfo row,
                                 bool isChecked)
    {
        foreach (GridViewRowInfo childRow in row.ChildRows)
        {
            bool? selected = (bool?)childRow.Cells["Selected"].Value;

            if (selected != null && selected.Value == !isChecked)
            {
                return false;
            }

            if (!DoChildRowsHaveSameState(childRow, isChecked))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Writes isChecked to the row and then, depth first, to every descendant. A null row, such as
    /// an absent CurrentRow, is ignored.
    /// </summary>
    private void
        SetChildRowsState(GridViewRowInfo row,
                          bool isChecked)
    {
        if (row == null)
        {
            return;
        }

        row.Cells["Selected"].Value = isChecked;

        foreach (GridViewRowInfo childRow in row.ChildRows)
        {
            SetChildRowsState(childRow, isChecked);
        }
    }

    #endregion

    #region Registry

    /// <summary>
    /// Returns true only when the host answers a ping within 5000 ms and the remote registry calls
    /// raise no exception. A missing Software\BraviDor subkey (null) still counts as success, and
    /// every exception is reported and yields false.
    /// </summary>
    private bool TestConnection()
    {
        try
        {
            using (Ping pingSender = new Ping())
            {
                try
                {
                    // A non-success ping status returns false without a message of its own, so the
                    // previous status text stays shown.
                    if (pingSender.Send(_computer.Name, 5000).Status !=
                        IPStatus.Success)
                    {
                        return false;
                    }

                    OutputInfo(
                               $"Ping to {_computer.Name} succeeded. Attempting to read remote registry.");
                }
                catch (Exception exception) when (exception is PingException or System.Net.Sockets.SocketException)
                {
                    // Ping exceptions of other types pass to the outer catch-all.
                    OutputInfo($"Error pinging {_computer.Name}.");
                    return false;
                }
            }

            //This will thrown an exception if we can't access it.
            RegistryKey rainbase =
                RemoteRegistry.OpenRemoteBaseKey(RegistryHive.
                                                      LocalMachine,
                                              _computer.Name);

            // Opening Software\BraviDor with these rights checks access; the key is closed right
            // after.
            RegistryKey rkey = rainbase.OpenSubKey(
                                                   @"Software\BraviDor",
                                                   RegistryKeyPermissionCheck.
                                                       ReadWriteSubTree,
                                                   RegistryRights.
                                                           QueryValues |
                                                       RegistryRights.
                                                           EnumerateSubKeys |
                                                       RegistryRights.Notify |
                                                       RegistryRights.Delete |
                                                       RegistryRights.
                                                           ReadPermissions);

            if (rkey != null)
            {
                rkey.Close();
            }
        }
        catch (IOException exception)
        {
            OutputInfo(
                       $"{exception.GetType().Name}: {exception.Message}");
            return false;
        }
        catch (SecurityException exception)
        {
            OutputInfo(
                       $"Unable to write to the example key. Caught Security Exception: {exception.Message}");
            return false;
        }
        catch (UnauthorizedAccessException exception)
        {
            OutputInfo(
                       $"Unable to write to the example key. Caught Unauthorized Access Exception: {exception.Message}");
            return false;
        }
        catch (Exception)
        {
            OutputInfo("Error occured while connecting to remote registry.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each subkey of the Tracking key becomes a package item built from its name, and
    /// RecurseThroughRegistry then adds that package's descendants starting at level 2. A missing
    /// Tracking key returns true with nothing added, which Load reports as no data. Exceptions pass
    /// to the caller.
    /// </summary>
    private bool ReadRemoteRegistry()
    {
        RegistryKey rainbase =
            RemoteRegistry.OpenRemoteBaseKey(RegistryHive.LocalMachine,
                                          _computer.Name);
        RegistryKey rkey = rainbase.OpenSubKey(
                                               @"Software\BraviDor\Tracking",
                                               RegistryKeyPermissionCheck.
                                                   ReadWriteSubTree,
                                               RegistryRights.
                                                       QueryValues |
                                                   RegistryRights.
                                                       EnumerateSubKeys |
                                                   RegistryRights.Notify |
                                                   RegistryRights.Delete |
                                                   RegistryRights.
                                                       ReadPermissions);

        if (rkey != null)
        {
            foreach (string packageName in rkey.GetSubKeyNames())
            {
                PackageTrackingDataItem packageItem =
                    new PackageTrackingDataItem(packageName, "", packageName);
                RegistryKey keyRoot = rkey.OpenSubKey(packageName);

                if (keyRoot != null)
                {
                    // The key's Name value is used only when the item's name is empty.
                    if (string.IsNullOrEmpty(packageItem.Name))
                    {
                        packageItem.Name = (string)keyRoot.GetValue("Name");
                    }

                    // A failing last-write lookup leaves InstallDate as the item already holds it,
                    // and the package is still added.
                    try
                    {
                        DateTime date =
                            BraviDor.Data.Registry.GetLastWriteTime(keyRoot.Name,
                                                           _computer.Name);
                        packageItem.InstallDate = date;
                    }
                    catch (Exception)
                    {
                        // ignored
                    }

                    TrackingData.Add(packageItem);
                    RecurseThroughRegistry(keyRoot, 2, packageName);
                }
            }

            rkey.Close();
        }

        return true;
    }

    /// <summary>
    /// The path for each queued item comes from TrackingData, relative to the Tracking key. Before
    /// a key is removed, its ancestors are walked upward and each one holding a Completed value has
    /// it set to "False". The walk stops at the first ancestor without that value, and any
    /// exception in the walk is swallowed.
    /// </summary>
    private void DeleteRemoteKeys()
    {
        try
        {
            // With nothing queued, no remote connection is opened.
            if (_registryKeysToDelete.Count > 0)
            {
                RegistryKey rainbase =
                    RemoteRegistry.OpenRemoteBaseKey(RegistryHive.
                                                          LocalMachine,
                                                  _computer.Name);
                RegistryKey rkey = rainbase.OpenSubKey(
                                                       @"Software\BraviDor\Tracking",
                                                       RegistryKeyPermissionCheck.
                                                           ReadWriteSubTree,
                                                       RegistryRights.
                                                               QueryValues |
                                                           RegistryRights.
                                                               EnumerateSubKeys |
                                                           RegistryRights.
                                                               Notify |
                                                           RegistryRights.
                                                               Delete |
                                                           RegistryRights.
                                                               ReadPermissions);

                if (rkey != null)
                {
                    foreach (TrackingDataItem item in
                             _registryKeysToDelete)
                    {
                        string path =
                            TrackingData.GetSelectedItemRegistryPaths(item, true);
                        bool recursive = false;

                        try
                        {
                            // The walk starts from the item's parent key. Each GetParent call
                            // opens its key with write access, so SetValue can succeed.
                            RegistryKey itemParents =
                                GetParent(rkey.OpenSubKey(path),
                                          _computer);
                            recursive = true;

                            while (recursive)
                            {
                                if (itemParents.GetValue("Completed") != null)
                                {
                                    itemParents.SetValue("Completed", "False");
                                }
                                else
                                {
                                    recursive = false;
                                }

                                // GetParent runs once more after the stop flag is cleared; the
                                // loop then ends without using that result.
                                itemParents = GetParent(itemParents, _computer);
                            }
                        }
                        catch
                        {
                            // ignored
                        }

                        // Reopened with write access. A path already removed with an earlier
                        // ancestor returns null and is skipped.
                        RegistryKey childKey = rkey.OpenSubKey(path, true);

                        if (childKey != null)
                        {
                            if (childKey.SubKeyCount > 0)
                            {
                                // Passing false means a key that vanished in the meantime does not
                                // throw.
                                rkey.DeleteSubKeyTree(path, false);
                            }
                            else
                            {
                                rkey.DeleteSubKey(path, false);
                            }
                        }
                    }

                    rkey.Close();
                }
            }
        }
        catch (Exception ex)
        {
            // An error outside the per-item walk ends the remaining deletions. The grid has rows
            // by then, so OutputInfo shows the message in an error box.
            OutputInfo(
                       $"Error occured while trying to delete remote keys. Error message: \n{ex.Message}");
            resetButton.Enabled = false;
        }
    }

    private static RegistryKey GetParent(RegistryKey value,
                                         BraviDor.Data.Computer computer)
    {
        // When the name holds a single backslash, s equals i and the length given to Substring is
        // -1, so it throws. In DeleteRemoteKeys that ends the ancestor walk through its catch.
        int s = value.Name.IndexOf("\\");
        int i = value.Name.LastIndexOf("\\");
        // Drops the hive prefix and the last segment. For "HKEY_LOCAL_MACHINE\Software\A\B" the
        // indexes are s=18 and i=29, which gives "Software\A". The result is opened again from a
        // fresh remote base key with write access.
        string parentName = value.Name.Substring(s + 1, i - s - 1);

        RegistryKey rainbase =
            RemoteRegistry.OpenRemoteBaseKey(RegistryHive.LocalMachine,
                                          computer.Name);
        RegistryKey rkey =
            rainbase.OpenSubKey(parentName, true);
        // A parent that cannot be opened yields null. In DeleteRemoteKeys the next GetValue on it
        // throws and the catch ends the walk.
        if (rkey != null)
        {
            return rkey;
        }

        return null;
    }

    /// <summary>
    /// Reads the subkey levels below a package depth first. type counts the level and rises by one
    /// per depth, and packageId is carried down unchanged so every descendant records its package.
    /// </summary>
    private void RecurseThroughRegistry(RegistryKey registryKey,
                                        int type,
                                        string packageId)
    {
        int typeNext = type + 1;

        foreach (string subkeyName in registryKey.GetSubKeyNames())
        {
            // Under a package key only the subkey with this fixed name is read. Subkeys with any
            // other name are skipped.
            if (type == 2 && subkeyName != "2933a65d-1b32-4600-b288-325fa550f2f4")
            {
                continue;
            }

            // Path.GetFileName takes the text after the last backslash of the parent key's name,
            // so at level 2 this is the package key's name.
            TrackingDataItem item = new TrackingDataItem(subkeyName,
                                                         Path.GetFileName(registryKey.Name),
                                                         type,
                                                         packageId);
            item.SetInstallDate(registryKey, subkeyName, _computer);

            RegistryKey localKey = registryKey.OpenSubKey(subkeyName);

            // An item with no name takes the key's Name value, or else a placeholder naming the
            // enum member for its level.
            if (string.IsNullOrEmpty(item.Name))
            {
                string name = (string)localKey.GetValue("Name");
                if (!string.IsNullOrEmpty(name))
                {
                    item.Name = name;
                }
                else
                {
                    item.Name =
                        $"Unrecognized {(TrackingDataItemType)type}";
                }
            }

            TrackingData.Add(item);

            // Recursion goes on until a key has no subkeys; there is no depth limit.
            RecurseThroughRegistry(localKey, typeNext,
                                   packageId);
        }
    }

    #endregion

    /// <summary>
    /// Called from worker threads during loading. Invoke runs it on the UI thread and blocks the
    /// caller until it returns. Before any row is bound, the message replaces the grid's
    /// empty-table text; after that it opens an error box.
    /// </summary>
    private void OutputInfo(string message)
    {
        if (InvokeRequired)
        {
            ReportStatus method = OutputInfo;
            Invoke(method, message);
        }
        else
        {
            if (!gridViewTracking.Rows.Any())
            {
                if (gridViewTracking.TableElement != null)
                {
                    gridViewTracking.TableElement.Text = message;
                }
            }
            else
            {
                AMMessageBox.ShowErrorMessage(message);
            }
        }
    }

    /// <summary>
    /// Delegate type that lets OutputInfo be passed to Invoke.
    /// </summary>
    private delegate void ReportStatus(string message);

    /// <summary>
    /// Disposes the component container along with the form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: a bottom panel holds Reset and Close, and a filling content panel holds
    /// the label and filter box docked at the top, above the grid. Close carries
    /// DialogResult.Cancel and is the form's CancelButton, so Escape closes the dialog.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.buttonsPanel = new Telerik.WinControls.UI.RadPanel();
        this.buttonClose = new Telerik.WinControls.UI.RadButton();
        this.resetButton = new Telerik.WinControls.UI.RadButton();
        this.topInfoLabel = new Telerik.WinControls.UI.RadLabel();
        this.panelContents = new Telerik.WinControls.UI.RadPanel();
        this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
        this.gridViewTracking = new Telerik.WinControls.UI.RadGridView();
        this.panel1 = new System.Windows.Forms.Panel();
        this.textBoxFilter = new Telerik.WinControls.UI.RadTextBox();
        this.radContextMenu1 = new Telerik.WinControls.UI.RadContextMenu(this.components);
        this.radMenuItemView = new Telerik.WinControls.UI.RadMenuItem();
        this.radMenuItem1 = new Telerik.WinControls.UI.RadMenuItem();
        this.radMenuButtonItem1 = new Telerik.WinControls.UI.RadMenuButtonItem();
        this.radMenuComboItem1 = new Telerik.WinControls.UI.RadMenuComboItem();
        this.radMenuItemSortBy = new Telerik.WinControls.UI.RadMenuItem();
        this.radContextMenuManager1 = new Telerik.WinControls.UI.RadContextMenuManager();
        ((System.ComponentModel.ISupportInitialize)(this.buttonsPanel)).BeginInit();
        this.buttonsPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.resetButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.topInfoLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelContents)).BeginInit();
        this.panelContents.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
        this.radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridViewTracking)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridViewTracking.MasterTemplate)).BeginInit();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.textBoxFilter)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radMenuComboItem1.ComboBoxElement)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // buttonsPanel
        // 
        this.buttonsPanel.Controls.Add(this.buttonClose);
        this.buttonsPanel.Controls.Add(this.resetButton);
        this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.buttonsPanel.Location = new System.Drawing.Point(0, 337);
        this.buttonsPanel.MinimumSize = new System.Drawing.Size(0, 30);
        this.buttonsPanel.Name = "buttonsPanel";
        this.buttonsPanel.Padding = new System.Windows.Forms.Padding(3);
        this.buttonsPanel.RootElement.MinSize = new System.Drawing.Size(0, 30);
        this.buttonsPanel.Size = new System.Drawing.Size(622, 30);
        this.buttonsPanel.TabIndex = 0;
        ((Telerik.WinControls.UI.RadPanelElement)(this.buttonsPanel.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(3);
        ((Telerik.WinControls.Primitives.BorderPrimitive)(this.buttonsPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        // 
        // buttonClose
        // 
        this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonClose.Location = new System.Drawing.Point(541, 1);
        this.buttonClose.Name = "buttonClose";
        this.buttonClose.Size = new System.Drawing.Size(77, 26);
        this.buttonClose.TabIndex = 10003;
        this.buttonClose.Text = "Close";
        // 
        // resetButton
        // 
        this.resetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.resetButton.Location = new System.Drawing.Point(462, 1);
        this.resetButton.Name = "resetButton";
        this.resetButton.Size = new System.Drawing.Size(77, 26);
        this.resetButton.TabIndex = 10002;
        this.resetButton.Text = "Reset";
        // 
        // topInfoLabel
        // 
        this.topInfoLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.topInfoLabel.Location = new System.Drawing.Point(0, 0);
        this.topInfoLabel.Name = "topInfoLabel";
        this.topInfoLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
        this.topInfoLabel.Size = new System.Drawing.Size(110, 21);
        this.topInfoLabel.TabIndex = 0;
        this.topInfoLabel.Text = "Select items to reset:";
        this.topInfoLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // panelContents
        // 
        this.panelContents.Controls.Add(this.radPanel1);
        this.panelContents.Controls.Add(this.panel1);
        this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelContents.Location = new System.Drawing.Point(0, 0);
        this.panelContents.Name = "panelContents";
        this.panelContents.Padding = new System.Windows.Forms.Padding(3);
        this.panelContents.Size = new System.Drawing.Size(622, 337);
        this.panelContents.TabIndex = 2;
        ((Telerik.WinControls.UI.RadPanelElement)(this.panelContents.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(3);
        ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContents.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Hidden;
        // 
        // radPanel1
        // 
        this.radPanel1.Controls.Add(this.gridViewTracking);
        this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.radPanel1.Location = new System.Drawing.Point(3, 48);
        this.radPanel1.Name = "radPanel1";
        this.radPanel1.Padding = new System.Windows.Forms.Padding(1);
        this.radPanel1.Size = new System.Drawing.Size(616, 286);
        this.radPanel1.TabIndex = 2;
        // 
        // gridViewTracking
        // 
        this.gridViewTracking.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridViewTracking.Location = new System.Drawing.Point(1, 1);
        this.gridViewTracking.Name = "gridViewTracking";
        this.gridViewTracking.Size = new System.Drawing.Size(614, 284);
        this.gridViewTracking.TabIndex = 1;
        this.gridViewTracking.Text = "gridViewTracking";
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.textBoxFilter);
        this.panel1.Controls.Add(this.topInfoLabel);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel1.Location = new System.Drawing.Point(3, 3);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(616, 45);
        this.panel1.TabIndex = 4;
        // 
        // textBoxFilter
        // 
        this.textBoxFilter.Dock = System.Windows.Forms.DockStyle.Top;
        this.textBoxFilter.Location = new System.Drawing.Point(0, 21);
        this.textBoxFilter.Name = "textBoxFilter";
        this.textBoxFilter.Size = new System.Drawing.Size(616, 20);
        this.textBoxFilter.TabIndex = 3;
        // 
        // radContextMenu1
        // 
        this.radContextMenu1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radMenuItemView,
            this.radMenuItemSortBy});
        // 
        // radMenuItemView
        // 
        this.radMenuItemView.AccessibleDescription = "View";
        this.radMenuItemView.AccessibleName = "View";
        this.radMenuItemView.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radMenuItem1,
            this.radMenuButtonItem1,
            this.radMenuComboItem1});
        this.radMenuItemView.Name = "radMenuItemView";
        this.radMenuItemView.Text = "View";
        this.radMenuItemView.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        // 
        // radMenuItem1
        // 
        this.radMenuItem1.AccessibleDescription = "radMenuItem1";
        this.radMenuItem1.AccessibleName = "radMenuItem1";
        this.radMenuItem1.Name = "radMenuItem1";
        this.radMenuItem1.Text = "radMenuItem1";
        this.radMenuItem1.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        // 
        // radMenuButtonItem1
        // 
        this.radMenuButtonItem1.AccessibleDescription = "radMenuButtonItem1";
        this.radMenuButtonItem1.AccessibleName = "radMenuButtonItem1";
        this.radMenuButtonItem1.ButtonElement.AccessibleDescription = "radMenuButtonItem1";
        this.radMenuButtonItem1.ButtonElement.AccessibleName = "radMenuButtonItem1";
        this.radMenuButtonItem1.Name = "radMenuButtonItem1";
        this.radMenuButtonItem1.Text = "radMenuButtonItem1";
        this.radMenuButtonItem1.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        // 
        // radMenuComboItem1
        // 
        this.radMenuComboItem1.AccessibleDescription = "radMenuComboItem1";
        this.radMenuComboItem1.AccessibleName = "radMenuComboItem1";
        // 
        // 
        // 
        this.radMenuComboItem1.ComboBoxElement.AutoCompleteAppend = null;
        this.radMenuComboItem1.ComboBoxElement.AutoCompleteDataSource = null;
        this.radMenuComboItem1.ComboBoxElement.AutoCompleteDisplayMember = null;
        this.radMenuComboItem1.ComboBoxElement.AutoCompleteSuggest = null;
        this.radMenuComboItem1.ComboBoxElement.AutoCompleteValueMember = null;
        this.radMenuComboItem1.ComboBoxElement.DataMember = "";
        this.radMenuComboItem1.ComboBoxElement.DataSource = null;
        this.radMenuComboItem1.ComboBoxElement.DefaultItemsCountInDropDown = 6;
        this.radMenuComboItem1.ComboBoxElement.DefaultValue = null;
        this.radMenuComboItem1.ComboBoxElement.DisplayMember = "";
        this.radMenuComboItem1.ComboBoxElement.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.InQuad;
        this.radMenuComboItem1.ComboBoxElement.DropDownAnimationEnabled = true;
        this.radMenuComboItem1.ComboBoxElement.EditableElementText = "";
        this.radMenuComboItem1.ComboBoxElement.EditorElement = this.radMenuComboItem1.ComboBoxElement;
        this.radMenuComboItem1.ComboBoxElement.EditorManager = null;
        this.radMenuComboItem1.ComboBoxElement.Filter = null;
        this.radMenuComboItem1.ComboBoxElement.FilterExpression = "";
        this.radMenuComboItem1.ComboBoxElement.Focusable = true;
        this.radMenuComboItem1.ComboBoxElement.FormatString = "";
        this.radMenuComboItem1.ComboBoxElement.FormattingEnabled = true;
        this.radMenuComboItem1.ComboBoxElement.ItemHeight = 18;
        this.radMenuComboItem1.ComboBoxElement.MaxDropDownItems = 0;
        this.radMenuComboItem1.ComboBoxElement.MaxLength = 32767;
        this.radMenuComboItem1.ComboBoxElement.MaxValue = null;
        this.radMenuComboItem1.ComboBoxElement.MinValue = null;
        this.radMenuComboItem1.ComboBoxElement.NullValue = null;
        this.radMenuComboItem1.ComboBoxElement.OwnerOffset = 0;
        this.radMenuComboItem1.ComboBoxElement.ShowImageInEditorArea = true;
        this.radMenuComboItem1.ComboBoxElement.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;
        this.radMenuComboItem1.ComboBoxElement.Value = null;
        this.radMenuComboItem1.ComboBoxElement.ValueMember = "";
        this.radMenuComboItem1.Name = "radMenuComboItem1";
        this.radMenuComboItem1.Text = "radMenuComboItem1";
        this.radMenuComboItem1.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        // 
        // radMenuItemSortBy
        // 
        this.radMenuItemSortBy.AccessibleDescription = "Sort by";
        this.radMenuItemSortBy.AccessibleName = "Sort by";
        this.radMenuItemSortBy.Name = "radMenuItemSortBy";
        this.radMenuItemSortBy.Text = "Sort by";
        this.radMenuItemSortBy.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        // 
        // ResetTrackingDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.BackColor = System.Drawing.Color.White;
        this.CancelButton = this.buttonClose;
        this.ClientSize = new System.Drawing.Size(622, 367);
        this.Controls.Add(this.panelContents);
        this.Controls.Add(this.buttonsPanel);
        this.MinimumSize = new System.Drawing.Size(250, 300);
        this.Name = "ResetTrackingDialog";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.Text = "Reset tracking data";
        ((System.ComponentModel.ISupportInitialize)(this.buttonsPanel)).EndInit();
        this.buttonsPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.resetButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.topInfoLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelContents)).EndInit();
        this.panelContents.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
        this.radPanel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridViewTracking.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridViewTracking)).EndInit();
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.textBoxFilter)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radMenuComboItem1.ComboBoxElement)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }

    /// <summary>
    /// Holds the components created with it, which Dispose releases.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadPanel buttonsPanel;
    private Telerik.WinControls.UI.RadButton resetButton;
    private Telerik.WinControls.UI.RadButton buttonClose;
    private Telerik.WinControls.UI.RadLabel topInfoLabel;
    private Telerik.WinControls.UI.RadPanel panelContents;
    private Telerik.WinControls.UI.RadGridView gridViewTracking;
    private RadPanel radPanel1;
    private RadTextBox textBoxFilter;
    private RadContextMenu radContextMenu1;
    private RadMenuItem radMenuItemView;
    private RadMenuItem radMenuItem1;
    private RadMenuButtonItem radMenuButtonItem1;
    private RadMenuComboItem radMenuComboItem1;
    private RadMenuItem radMenuItemSortBy;
    private RadContextMenuManager radContextMenuManager1;
    private System.Windows.Forms.Panel panel1;
}
