/*
 * Shows the packages of one collection in an ordered grid and lets the user add, replace, remove
 * and reorder them, keeping every edit in the view until Save applies it. SetData loads the rows
 * off the UI thread and sorts them by DisplayOrderNumber. Each row carries a zero-based
 * OrderNumber and a one-based DisplayOrderNumber, and every move, add, replace and delete handler
 * rewrites these two cells and then sorts the grid again. New and dropped CollectionPackage
 * objects wait in _addedItems and _removedItems. Save writes them and the grid order into
 * Value.Packages and calls EditCollection, while Revert discards them and reloads. The _isSetup
 * flag keeps loading from counting as a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Telerik.WinControls;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data.Collections;
using BraviDor.UI.Controls.Properties;
using BraviDor.Utilities.UI;
using BraviDor.UI.Controls.Utilities;
using BraviDor.Data.VersionObservers;
using BraviDor.UI.Entities;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Controls.AMDialogs;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class CollectionPackagesView : UserControl, ICustomControl, IAMMenuCommandViewsProvider, IVersionObserver,

        ILockableView, IDisposable
    {
        /// <summary>
        /// Set by BeginSetup and cleared by EndSetup. While it is true, OnChanged forces IsChanged
        /// to false and does not raise Changed.
        /// </summary>
        private bool _isSetup;
        /// <summary>
        /// Guards the body of Dispose(bool), so the observer is unregistered only once even when
        /// both Dispose and the finalizer run.
        /// </summary>
        private bool _disposed;

        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadLabel labelTitle;
        /// <summary>
        /// Its DataSource is the SortableBindingList built in SetData. The add and replace handlers
        /// cast it back to that type to append rows.
        /// </summary>
        private AMDataGridView amDataGridViewPackages;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;

        /// <summary>
        /// Registers with the version observable here; Dispose(bool) unregisters it. Both public
        /// and designer paths go through this constructor, so the double-click handler is always
        /// attached.
        /// </summary>
        private CollectionPackagesView()
        {
            InitializeComponent();
            AMMenuController.Controller.VersionObservable.RegisterObserver(this);
            amDataGridViewPackages.CellDoubleClick += AmDataGridViewPackagesCellDoubleClick;
        }

        /// <summary>
        /// IsLoading stays true from here until OnLoad's finally block runs after SetData. The grid
        /// is empty until the Load event fires, because only Value is stored here.
        /// </summary>
        public CollectionPackagesView(Collection collection)
            : this()
        {
            AMMenuController.Controller.IsLoading = true;
            Load += OnLoad;
            Value = collection;
        }

        /// <summary>
        /// Sets the Collection value of current Collection view
        /// </summary>
        /// <value>Collection</value>
        /// <returns>Collection</returns>
        public Collection Value { get; set; }

        /// <summary>
        /// Handles the OnLoad event of the Collection Packages View
        /// </summary>
        private async void OnLoad(object sender, EventArgs eventArgs)
        {
            // The finally block resets IsLoading even when SetData throws. Without it the
            // controller would stay in its loading state.
            try
            {
                await SetData();
            }
            finally
            {
                AMMenuController.Controller.IsLoading = false;
            }
        }

        /// <summary>
        /// Packages with a null Package are skipped. The rest are sorted by their stored
        /// OrderNumber and numbered 1..n for display. For example, stored OrderNumbers 5, 2, 9 give
        /// rows in the order 2, 5, 9 with display numbers 1, 2, 3. The rows keep OrderNumber 2, 5,
        /// 9 until a reorder or Save rewrites them. If Value is null, the grid is left as it was.
        /// </summary>
        private async Task SetData()
        {
            BeginSetup();
            if (Value != null)
            {
                var i = 0;
                // The counter i is captured by the Select lambda. ToList runs the query inside
                // Task.Run, so the numbering happens once and in sorted order.
                var data = await Task.Run(() => Value.Packages.Where(p => p.Package != null).OrderBy(p => p.OrderNumber)
                                                     .Select(item => new CollectionPackageRow
                                                     {
                                                         Id = item.Package.Id,
                                                         OrderNumber = item.OrderNumber,
                                                         Tag = item,
                                                         DisplayOrderNumber = ++i,
                                                         Name = item.Package.Name,
                                                         Parent = item.Package.PackageCategory != null
                                                               ? item.Package.PackageCategory.Name
                                                               : "No Category"
                                                     }).ToList());
                var data2 = await Task.Run(() => new SortableBindingList<CollectionPackageRow>(data));

                amDataGridViewPackages.DataSource = data2;
                // The columns are generated from CollectionPackageRow's property names. These
                // string literals must match those names. Id, OrderNumber and Tag stay in the data
                // but are hidden.
                amDataGridViewPackages.Columns["Id"].IsVisible = false;
                amDataGridViewPackages.Columns["OrderNumber"].IsVisible = false;
                amDataGridViewPackages.Columns["Tag"].IsVisible = false;
                amDataGridViewPackages.Columns["DisplayOrderNumber"].HeaderText = "#";
                amDataGridViewPackages.Columns["DisplayOrderNumber"].MinWidth = 30;
                amDataGridViewPackages.Columns["DisplayOrderNumber"].MaxWidth = 30;
                amDataGridViewPackages.Columns["Name"].HeaderText = "Name";
                amDataGridViewPackages.Columns["Parent"].HeaderText = "Category";
                // User sorting is turned off because the move handlers treat row.Index as the
                // position. That holds only while the grid is sorted by DisplayOrderNumber.
                foreach (GridViewDataColumn column in amDataGridViewPackages.Columns)
                {
                    column.AllowSort = false;
                };
                amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"],
                    Telerik.WinControls.UI.RadSortOrder.Ascending);
            }
            // EndSetup is only reached after the grid is filled. If the query or column setup
            // throws, _isSetup stays true and later edits will not raise Changed.
            EndSetup();
        }
        /// <summary>
        /// For each confirmed row, a package added in this session (found in _addedItems by
        /// Package.Id) is simply dropped from that list. Any other package has its original
        /// CollectionPackage queued in _removedItems for Save. SelectedRows is copied with ToList
        /// because rows are removed while looping. Afterwards the display numbers are compacted and
        /// Changed is raised.
        /// </summary>
        private void DeleteRows()
        {
            var dialogResult = RadMessageBox.Show(this, "Do you really want to delete selected package(s)?",
                Messages.DefaultDialogCaption,
                MessageBoxButtons.YesNo, RadMessageIcon.Question);
            if (dialogResult == DialogResult.Yes)
            {
                int deleteCount = 0;
                foreach (GridViewRowInfo selectedRow in amDataGridViewPackages.SelectedRows.ToList())
                {
                    CollectionPackageRow data = (CollectionPackageRow)selectedRow.DataBoundItem;

                    if (_addedItems.FirstOrDefault(lp => lp.Package.Id == data.Id) == null)
                    {
                        _removedItems.Add((data.Tag));
                    }
                    else
                    {
                        _addedItems.Remove(data.Tag);
                    }
                    amDataGridViewPackages.Rows.Remove(selectedRow);
                    deleteCount = deleteCount + 1;
                }
                amDataGridViewPackages.RemoveLabelCount = amDataGridViewPackages.RemoveLabelCount + deleteCount;
                UpdateOrderNumbers();
                OnChanged(new EventArgs());
            }
        }
        /// <summary>
        /// Renumbers every row in its current display order, closing any gaps. For example, display
        /// numbers 1, 3, 4 left after a deletion become 1, 2, 3, with OrderNumber 0, 1, 2. The
        /// order is read from the bound item's DisplayOrderNumber, while the new values are written
        /// through the cells.
        /// </summary>
        private void UpdateOrderNumbers()
        {
            int orderNumber = 0;
            foreach (GridViewRowInfo row in amDataGridViewPackages.Rows.OrderBy(r => ((CollectionPackageRow)r.DataBoundItem).DisplayOrderNumber))
            {
                row.Cells["OrderNumber"].Value = orderNumber;
                row.Cells["DisplayOrderNumber"].Value = orderNumber + 1;
                orderNumber++;
            }
            amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"],
                    Telerik.WinControls.UI.RadSortOrder.Ascending);
        }
        /// <summary>
        /// Selected rows are taken from the bottom up and given the last positions in descending
        /// order, so they keep their relative order. The unselected rows then fill the remaining
        /// numbers from the bottom up. With 5 rows and indices 1 and 3 selected: row 3 gets display
        /// 5 and row 1 gets 4, then rows 4, 2 and 0 get 3, 2 and 1.
        /// </summary>
        private void MoveToBottom(EventArgs e)
        {
            List<GridViewRowInfo> selectedRows = amDataGridViewPackages.SelectedRows.OrderByDescending(row =>row.Index).ToList();
            int lastIndex = amDataGridViewPackages.Rows.Count - 1;
            foreach (GridViewRowInfo row in selectedRows)
            {
                row.Cells["DisplayOrderNumber"].Value = lastIndex + 1;
                row.Cells["OrderNumber"].Value = lastIndex;
                // Marks the moved row's number cell. Save and Revert clear these marks with
                // SetRowStyle(..., false).
                amDataGridViewPackages.SetRowStyle(row, "DisplayOrderNumber", true);
                lastIndex--;
            }
            foreach (GridViewRowInfo row in amDataGridViewPackages.Rows.OrderByDescending(row => row.Index).ToList())
            {
                if (!row.IsSelected)
                {
                    row.Cells["DisplayOrderNumber"].Value = lastIndex + 1;
                    row.Cells["OrderNumber"].Value = lastIndex;
                    lastIndex--;
                }

            }
            OnChanged(e);
            amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"],
                    Telerik.WinControls.UI.RadSortOrder.Ascending);
            amDataGridViewPackages.ClearSelection();

            // After sorting, the moved rows occupy the last selectedRows.Count indices. This loop
            // selects the row at index Count-1-i for each i.
            for (int i = 0; i < selectedRows.Count; i++)
            {
                int rowIndex = i;
                foreach (GridViewRowInfo row in amDataGridViewPackages.Rows.Where(row => row.Index == amDataGridViewPackages.Rows.Count - 1 - rowIndex))
                {
                    row.IsSelected = true;
                }

            }
        }
        /// <summary>
        /// Raised only by OnChanged, and never while _isSetup is true.
        /// </summary>
        public event EventHandler Changed;
        /// <summary>
        /// IsChanged becomes false during setup even if it was true before. Outside setup it
        /// becomes true and subscribers are notified.
        /// </summary>
        private void OnChanged(EventArgs e)
        {
            IsChanged = !_isSetup;
            if (Changed != null && !_isSetup)
                Changed(this, e);
        }




        public bool IsChanged { get; set; }


        /// <summary>
        /// Does not nest; a single EndSetup clears it however many times BeginSetup was called.
        /// </summary>
        public void BeginSetup()
        {
            _isSetup = true;
        }

        public void EndSetup()
        {
            _isSetup = false;
        }

        /// <summary>
        /// Does nothing unless IsChanged is set. New entries are added first. Queued removals are
        /// then matched by Package.Id rather than by reference. Next, each package whose Id has a
        /// grid row takes that row's OrderNumber; packages with a null Package or no row keep their
        /// own. After EditCollection, the pending lists, the remove counter and the row marks are
        /// reset.
        /// </summary>
        public void Save()
        {
            if (IsChanged)
            {
                foreach (CollectionPackage item in _addedItems)
                {
                    Value.Packages.Add(item);
                }
                foreach (CollectionPackage item in _removedItems)
                {
                    var comPackage = Value.Packages.FirstOrDefault(p => p.Package != null && p.Package.Id == item.Package.Id);
                    if (comPackage != null)
                    {
                        Value.Packages.Remove(comPackage);
                    }
                }
                foreach (CollectionPackage item in Value.Packages)
                {
                    // Rows are matched by the hidden Id cell, which holds the package Guid set
                    // when the row was built.
                    GridViewRowInfo selectedRow = item.Package == null ? null : amDataGridViewPackages.Rows.FirstOrDefault(r => (Guid)r.Cells["Id"].Value == item.Package.Id);
                    if (selectedRow != null)
                        item.OrderNumber = (int)selectedRow.Cells["OrderNumber"].Value;
                }
                AMMenuController.DataController.EditCollection(Value);
                _addedItems.Clear();
                _removedItems.Clear();
                amDataGridViewPackages.RemoveLabelCount = 0;
                foreach (GridViewRowInfo row in amDataGridViewPackages.Rows)
                {
                    amDataGridViewPackages.SetRowStyle(row, new string[] { "Name", "DisplayOrderNumber" }, false);
                }

                IsChanged = false;
            }
        }

        /// <summary>
        /// Only Save changes Value.Packages, so reloading from Value restores the last saved state.
        /// Because this is async void, the caller returns at the await. The style reset and
        /// IsChanged = false run only after SetData finishes.
        /// </summary>
        public async void Revert()
        {
            _addedItems.Clear();
            _removedItems.Clear();
            await SetData();
            amDataGridViewPackages.RemoveLabelCount = 0;
            foreach (GridViewRowInfo row in amDataGridViewPackages.Rows)
            {
                amDataGridViewPackages.SetRowStyle(row, new string[] { "Name", "DisplayOrderNumber" }, false);
            }
            IsChanged = false;
        }

        /// <summary>
        /// Opens the contents of the grid's current row rather than the clicked cell, using the
        /// package Id stored in that row.
        /// </summary>
        private static async void AmDataGridViewPackagesCellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            var grid = sender as RadGridView;
            if (grid?.MasterView.CurrentRow != null)
            {
                var dataRow = (CollectionPackageRow)grid.MasterView.CurrentRow.DataBoundItem;
                var id = dataRow.Id;
                await AMMenuController.Controller.ShowContents(id);
            }
        }

        /// <summary>
        /// New rows get display numbers after the current maximum, and their CollectionPackage
        /// order is one less. For example, with a maximum of 4 and two packages chosen, the new
        /// rows get display 5 and 6 and order 4 and 5. UpdateOrderNumbers then compacts everything,
        /// and the new rows' Name cells are marked.
        /// </summary>
        private void AmListViewPackagesButtonAddClick(object sender, EventArgs e)
        {
            AMPackageDialog packageDialog = new AMPackageDialog(GetDisabledPackages());
            if (packageDialog.ShowDialog() == DialogResult.OK)
            {
                int displayOrderNumber = 1;

                if (amDataGridViewPackages.Rows.Count > 0)
                {
                    displayOrderNumber = amDataGridViewPackages.Rows.Max(r => ((CollectionPackageRow)r.DataBoundItem).DisplayOrderNumber) + 1;
                }

                foreach (var package in packageDialog.SelectedPackages)
                {
                    var collectionPackage = new CollectionPackage(package, displayOrderNumber - 1);
                    CollectionPackageRow row = new CollectionPackageRow
                    {
                        Id = package.Id,
                        Tag = collectionPackage,
                        DisplayOrderNumber = displayOrderNumber,
                        Parent = package.PackageCategory != null ? package.PackageCategory.Name : "No Category",
                        Name = package.Name,
                    };
                    ((SortableBindingList<CollectionPackageRow>)amDataGridViewPackages.DataSource).Add(row);
                    _addedItems.Add(collectionPackage);
                    displayOrderNumber++;
                }

                UpdateOrderNumbers();

                foreach (var package in packageDialog.SelectedPackages)
                {
                    // Finds the new row by reference equality between the row's package and the
                    // one returned by the dialog.
                    GridViewRowInfo row = amDataGridViewPackages.Rows.FirstOrDefault(r => ((CollectionPackageRow)r.DataBoundItem).Tag.Package == package);
                    if (row != null)
                    {
                        amDataGridViewPackages.SetRowStyle(row, "Name", true);
                    }
                }
                OnChanged(e);
            }
            packageDialog.Dispose();
        }
        /// <summary>
        /// Builds the list passed to AMPackageDialog: packages already shown in the grid plus every
        /// package in any layer of the collection. The same package can appear more than once.
        /// </summary>
        private List<Package> GetDisabledPackages()
        {
            List<Package> disabledPackages = new List<Package>(amDataGridViewPackages.Rows.Select(r => ((CollectionPackageRow)r.DataBoundItem).Tag.Package));
            var containedPackages = Value.Layers.Select(cl => cl.Layer).SelectMany(l => l.Packages).Select(lp => lp.Package);
            disabledPackages.AddRange(containedPackages);
            return disabledPackages;
        }
        /// <summary>
        /// Works only with exactly one selected row; otherwise it shows a warning. The old entry is
        /// queued or dropped exactly as in DeleteRows. The new row takes the removed row's display
        /// number, so after UpdateOrderNumbers the replacement sits in the same position.
        /// </summary>
        private void AmListViewPackagesButtonReplaceClick(object sender, EventArgs e)
        {
            if (amDataGridViewPackages.SelectedRows.Count == 1)
            {
                GridViewRowInfo selectedRow = amDataGridViewPackages.SelectedRows.FirstOrDefault();
                if (selectedRow != null)
                {
                    CollectionPackageRow rowSelected = (CollectionPackageRow)selectedRow.DataBoundItem;
                    // Captured before the row is removed, because the row's data is no longer in
                    // the grid afterwards.
                    int selectedDisplayOrder = rowSelected.DisplayOrderNumber;

                    AMPackageDialog packageDialog = new AMPackageDialog(GetDisabledPackages())
                    {
                        ReplaceMode = true,
                        ButtonOkText = "Replace",
                        Text = string.Format("Choose package to replace in collection")
                    };
                    if (packageDialog.ShowDialog() == DialogResult.OK)
                    {

                        if (_addedItems.FirstOrDefault(p => p.Package.Id == rowSelected.Id) == null)
                        {
                            _removedItems.Add((rowSelected.Tag));
                        }
                        else
                        {
                            _addedItems.Remove(rowSelected.Tag);
                        }
                        amDataGridViewPackages.Rows.Remove(selectedRow);
                        Package package = packageDialog.SelectedPackages.FirstOrDefault();
                        if (package != null)
                        {
                            var collectionPackage = new CollectionPackage(package, selectedDisplayOrder - 1);
                            CollectionPackageRow row = new CollectionPackageRow
                            {
                                Id = package.Id,
                                Tag = collectionPackage,
                                DisplayOrderNumber = selectedDisplayOrder,
                                Parent = package.PackageCategory != null ? package.PackageCategory.Name : "No Category",
                                Name = package.Name
                            };
                            ((SortableBindingList<CollectionPackageRow>)amDataGridViewPackages.DataSource).Add(row);
                            _addedItems.Add(collectionPackage);

                            UpdateOrderNumbers();
                            GridViewRowInfo off = amDataGridViewPackages.Rows.FirstOrDefault(r => ((CollectionPackageRow)r.DataBoundItem).Tag.Package == package);
                            if (off != null)
                            {
                                amDataGridViewPackages.SetRowStyle(off, "Name", true);
                            }
                            OnChanged(e);
                        }
                    }
                    packageDialog.Dispose();
                }
            }
            else
            {
                AMMessageBox.ShowWarningMessage("Only one package can be replaced at a time.");
            }
        }
        private void AmListViewPackagesButtonRemoveClick(object sender, EventArgs e)
        {
            DeleteRows();
        }
        /// <summary>
        /// DeleteRows asks for confirmation and removes the rows itself. Cancelling stops the grid
        /// from deleting the row a second time.
        /// </summary>
        private void AmDataGridViewPackagesUserDeletingRow(object sender, GridViewRowCancelEventArgs e)
        {
            DeleteRows();
            e.Cancel = true;
        }
        /// <summary>
        /// Mirrors MoveToBottom. Selected rows, taken top-down, get display numbers 1..N, and
        /// unselected rows follow in grid order. With 5 rows and indices 2 and 4 selected, those
        /// rows get 1 and 2, and rows 0, 1 and 3 get 3, 4 and 5. The first N indices are selected
        /// again after sorting.
        /// </summary>
        private void AmDataGridViewPackagesButtonMoveToTopClick(object sender, EventArgs e)
        {
            List<GridViewRowInfo> selectedRows = amDataGridViewPackages.SelectedRows.OrderBy(row => row.Index).ToList();
            int lastIndex = 0;
            foreach (GridViewRowInfo row in selectedRows)
            {
                row.Cells["DisplayOrderNumber"].Value = lastIndex + 1;
                row.Cells["OrderNumber"].Value = lastIndex;
                amDataGridViewPackages.SetRowStyle(row, "DisplayOrderNumber", true);
                lastIndex++;
            }
            foreach (GridViewRowInfo row in amDataGridViewPackages.Rows.Where(row => !row.IsSelected))
            {
                row.Cells["DisplayOrderNumber"].Value = lastIndex + 1;
                row.Cells["OrderNumber"].Value = lastIndex;
                lastIndex++;
            }
            OnChanged(e);
            amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"],
                    Telerik.WinControls.UI.RadSortOrder.Ascending);
            amDataGridViewPackages.ClearSelection();

            for (int i = 0; i < selectedRows.Count; i++)
            {
                int rowIndex = i;
                foreach (GridViewRowInfo row in amDataGridViewPackages.Rows.Where(row => row.Index == rowIndex))
                {
                    row.IsSelected = true;
                }
            }
        }
        /// <summary>
        /// Selected rows are handled top-down, so a selected block under an unselected row moves as
        /// a unit. In rows 1..3 with rows 2 and 3 selected, row 2 moves to display 1. Row 3's
        /// neighbour at display 2 is then the unselected row that was pushed down, so row 3 moves
        /// too. In a single move, a row at display 3 becomes 2 (order 1), and the neighbour becomes
        /// 3.
        /// </summary>
        private void AmDataGridViewPackagesButtonMoveUpClick(object sender, EventArgs e)
        {
            List<GridViewRowInfo> selectedRows = amDataGridViewPackages.SelectedRows.OrderBy(row => row.Index).ToList();
            List<int> selectedIndices = new List<int>();
            foreach (GridViewRowInfo row in selectedRows)
            {
                // The neighbour is found by display number, not by index, because earlier passes
                // of this loop have already changed display numbers without sorting again.
                GridViewRowInfo neighborRow =
                    amDataGridViewPackages.Rows.FirstOrDefault(r => (int)r.Cells["DisplayOrderNumber"].Value == (int)row.Cells["DisplayOrderNumber"].Value - 1);
                // A row at display number 1, or below a selected row that stayed, stays where it is.
                bool moves = neighborRow != null && !neighborRow.IsSelected;
                // The index to select again after sorting follows the row whether or not it moved.
                selectedIndices.Add(moves ? row.Index - 1 : row.Index);
                if (moves)
                {
                    amDataGridViewPackages.SetRowStyle(row, "DisplayOrderNumber", true);
                    row.Cells["OrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value - 2;
                    row.Cells["DisplayOrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value - 1;

                    neighborRow.Cells["DisplayOrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value + 1;
                    // After the swap, every other row's OrderNumber is recomputed from its display
                    // number, so the neighbour's OrderNumber follows its new position.
                    foreach (GridViewRowInfo neighborInRow in amDataGridViewPackages.Rows.Where(row2 => row2.Index != row.Index))
                    {
                        neighborInRow.Cells["OrderNumber"].Value = (int)neighborInRow.Cells["DisplayOrderNumber"].Value - 1;
                    }
                }
            }
            OnChanged(e);
            // Sorting brings the indices back in line with the display numbers. The indices saved
            // in selectedIndices are positions after this sort.
            amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"],
                  Telerik.WinControls.UI.RadSortOrder.Ascending);
            amDataGridViewPackages.ClearSelection();
            foreach (GridViewRowInfo row in amDataGridViewPackages.Rows.Where(row => selectedIndices.Contains(row.Index)))
            {
                row.IsSelected = true;
            }
        }
        /// <summary>
        /// Mirrors the move-up handler, taking selected rows bottom-up so a selected block above an
        /// unselected row moves down together. For example, a row at display 2 in four rows becomes
        /// 3 (order 2), and its neighbour becomes 2.
        /// </summary>
        private void AmDataGridViewPackagesButtonMoveDownClick(object sender, EventArgs e)
        {
            List<GridViewRowInfo> selectedRows = amDataGridViewPackages.SelectedRows.OrderByDescending(row => row.Index).ToList();
            List<int> selectedIndexes = new List<int>();
            foreach (GridViewRowInfo row in selectedRows)
            {
                GridViewRowInfo neighborRow = amDataGridViewPackages.Rows.FirstOrDefault(r => (int)r.Cells["DisplayOrderNumber"].Value == (int)row.Cells["DisplayOrderNumber"].Value + 1);
                bool moves = neighborRow != null && !neighborRow.IsSelected;
                selectedIndexes.Add(moves ? row.Index + 1 : row.Index);
                if (moves)
                {
                    amDataGridViewPackages.SetRowStyle(row, "DisplayOrderNumber", true);
                    // Uses the old display number, which equals the new display number minus one.
                    row.Cells["OrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value;
                    row.Cells["DisplayOrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value + 1;
                    neighborRow.Cells["DisplayOrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value - 1;
                    foreach (GridViewRowInfo neighborInRow in amDataGridViewPackages.Rows)
                    {
                        if (neighborInRow.Index != row.Index)
                            neighborInRow.Cells["OrderNumber"].Value = (int)neighborInRow.Cells["DisplayOrderNumber"].Value - 1;
                    }
                }
            }
            OnChanged(e);
            amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"],
                   Telerik.WinControls.UI.RadSortOrder.Ascending);
            amDataGridViewPackages.ClearSelection();
            foreach (GridViewRowInfo row in amDataGridViewPackages.Rows.Where(row => selectedIndexes.Contains(row.Index)))
            {
                row.IsSelected = true;
            }
        }

        private void AmDataGridViewPackagesButtonMoveToBottomClick(object sender, EventArgs e)
        {
            MoveToBottom(e);
        }

        /// <summary>
        /// Holds the original CollectionPackage objects taken from Value.Packages that Save must
        /// remove. It is cleared by Save and Revert.
        /// </summary>
        private readonly List<CollectionPackage> _removedItems = new List<CollectionPackage>();
        /// <summary>
        /// Holds new CollectionPackage objects not yet in Value.Packages. DeleteRows and replace
        /// drop entries from it instead of queuing a removal.
        /// </summary>
        private readonly List<CollectionPackage> _addedItems = new List<CollectionPackage>();

        public IList<AMMenuCommandView> CommandViews()
        {
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem);
        }

        /// <summary>
        /// The version-observer callback. It refreshes the controller's metadata and leaves the
        /// grid as it is.
        /// </summary>
        public void Notify()
        {
            AMMenuController.Controller.RefreshMetaData();
        }


        /// <summary>
        /// Has an empty body; Dispose(bool) calls it once, inside the _disposed guard.
        /// </summary>
        public void ReleaseLockOnDispose()
        { }

        /// <summary>
        /// Runs full disposal, then suppresses the finalizer because the observer has already been
        /// unregistered.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Calls Dispose(false), which unregisters the observer but leaves the event handler and
        /// child controls alone.
        /// </summary>
        ~CollectionPackagesView()
        {
            Dispose(false);
        }


        protected override void Dispose(bool disposing)
        {
            // The observer is removed and the lock released only once, even if Dispose is called
            // again or the finalizer runs; the double-click handler is removed and the child
            // controls disposed only when disposing is true.
            if (!_disposed)
            {
                AMMenuController.Controller.VersionObservable.UnregisterObserver(this);
                if (disposing)
                {
                    amDataGridViewPackages.CellDoubleClick -= AmDataGridViewPackagesCellDoubleClick;
                }
                ReleaseLockOnDispose();

                if (disposing)
                {
                    if (components != null)
                        components.Dispose();
                }

                base.Dispose(disposing);
                if (disposing)
                {
                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// Creates the title label and the grid, and connects the grid's add, remove, replace, move
        /// and row-deleting events to the handlers in this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new Telerik.WinControls.UI.RadLabel();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.amDataGridViewPackages = new AMDataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.labelTitle)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelTitle.Location = new System.Drawing.Point(13, 15);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(3, 0, 3, 7);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(97, 19);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Packages Order";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "No.";
            this.columnHeader1.Width = 29;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "ParentCategory";
            this.columnHeader2.Width = 220;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Name";
            this.columnHeader3.Width = 247;
            // 
            // amDataGridViewPackages
            // 
            this.amDataGridViewPackages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.amDataGridViewPackages.BackColor = System.Drawing.Color.White;
            this.amDataGridViewPackages.ButtonAddTooltip = "Add Package";
            this.amDataGridViewPackages.ButtonMoveDownTooltip = "Move Package down";
            this.amDataGridViewPackages.ButtonMoveToBottomTooltip = "Move Package to bottom";
            this.amDataGridViewPackages.ButtonMoveToTopTooltip = "Move Package to top";
            this.amDataGridViewPackages.ButtonMoveUpTooltip = "Move Package up";
            this.amDataGridViewPackages.ButtonRemoveTooltip = "Remove selected Package(s)";
            this.amDataGridViewPackages.ButtonReplaceTooltip = "Replace selected Package(s)";
            this.amDataGridViewPackages.DataSource = null;
            this.amDataGridViewPackages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.amDataGridViewPackages.Location = new System.Drawing.Point(16, 40);
            this.amDataGridViewPackages.Name = "amDataGridViewPackages";
            this.amDataGridViewPackages.RemoveLabelCount = 0;
            this.amDataGridViewPackages.Size = new System.Drawing.Size(528, 325);
            this.amDataGridViewPackages.TabIndex = 1;
            this.amDataGridViewPackages.ButtonMoveToTopClick += new System.EventHandler(this.AmDataGridViewPackagesButtonMoveToTopClick);
            this.amDataGridViewPackages.ButtonMoveToBottomClick += new System.EventHandler(this.AmDataGridViewPackagesButtonMoveToBottomClick);
            this.amDataGridViewPackages.ButtonMoveUpClick += new System.EventHandler(this.AmDataGridViewPackagesButtonMoveUpClick);
            this.amDataGridViewPackages.ButtonMoveDownClick += new System.EventHandler(this.AmDataGridViewPackagesButtonMoveDownClick);
            this.amDataGridViewPackages.ButtonAddClick += new System.EventHandler(this.AmListViewPackagesButtonAddClick);
            this.amDataGridViewPackages.ButtonRemoveClick += new System.EventHandler(this.AmListViewPackagesButtonRemoveClick);
            this.amDataGridViewPackages.ButtonReplaceClick += new System.EventHandler(this.AmListViewPackagesButtonReplaceClick);
            this.amDataGridViewPackages.UserDeletingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.AmDataGridViewPackagesUserDeletingRow);
            // 
            // CollectionPackagesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.amDataGridViewPackages);
            this.Controls.Add(this.labelTitle);
            this.Name = "LayerView";
            this.Padding = new System.Windows.Forms.Padding(10, 15, 10, 10);
            this.Size = new System.Drawing.Size(557, 378);
            ((System.ComponentModel.ISupportInitialize)(this.labelTitle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The bound item for one grid row. Its property names become the column names that SetData
        /// and the handlers refer to as strings.
        /// </summary>
        private class CollectionPackageRow
        {
            /// <summary>
            /// The package's Guid. Save, DeleteRows and replace use it to match rows to entries.
            /// </summary>
            public Guid Id { get; set; }

            /// <summary>
            /// The zero-based position that Save copies into CollectionPackage.OrderNumber.
            /// </summary>
            public int OrderNumber { get; set; }


            /// <summary>
            /// Either the original entry from Value.Packages or a new one created by add or
            /// replace. This decides which pending list a deletion touches.
            /// </summary>
            public CollectionPackage Tag { get; set; }


            /// <summary>
            /// The one-based position shown under "#"; the grid is always sorted by it.
            /// </summary>
            public int DisplayOrderNumber { get; set; }


            public string Name { get; set; }


            /// <summary>
            /// The package category's name, or "No Category" when the package has none.
            /// </summary>
            public string Parent { get; set; }
        }
    }
}
