/*
 * Edits the ordered package list of a Layer through a grid, holding pending additions and removals
 * in two lists until Save writes them into the layer. On load, the layer's packages are projected
 * off the UI thread into rows sorted by order number and bound to the grid. The grid shows a
 * 1-based "#" column, while a hidden zero-based OrderNumber column holds what Save copies back.
 * Add, replace, remove and the four move buttons rewrite those two columns, re-sort the grid by
 * "#", restyle edited cells and raise Changed unless a setup pass is running. Save applies the
 * pending lists and order numbers, passes the layer to the data controller and broadcasts an
 * update; Revert drops the pending lists and reloads. While alive the control is a registered
 * version observer, and disposal unregisters it and asks the data controller to remove its lock on
 * the layer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.VersionObservers;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Controls.AMControllers.Synchronization;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data.Collections;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// A UserControl that also implements IDisposable explicitly; both that method and the
    /// finalizer funnel into the overridden Dispose(bool).
    /// </summary>
    public class LayerView
        : UserControl,
        ICustomControl,
        IAMMenuCommandViewsProvider,
        IVersionObserver,
        ILockableView,
        IDisposable
    {
        #region Fields

		/// <summary>
		/// LayerPackage entries that came from the loaded layer and were deleted or replaced since
		/// the last save; Save removes them from Value.Packages by matching package Id.
		/// </summary>
		private readonly List<LayerPackage> _removedItems = new List<LayerPackage>();
		/// <summary>
		/// LayerPackage objects created by add or replace and not yet saved. Deleting a row whose
		/// package Id is found here only drops it from this list, so an add followed by a delete
		/// leaves no pending change.
		/// </summary>
		private readonly List<LayerPackage> _addedItems = new List<LayerPackage>();

        /// <summary>
        /// True between BeginSetup and EndSetup; while set, OnChanged clears IsChanged and does not
        /// raise Changed.
        /// </summary>
        private bool _isSetup;
        /// <summary>
        /// Keeps the body of Dispose(bool) to a single run per instance.
        /// </summary>
        private bool _disposed;

        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadLabel labelTitle;
        private AMDataGridView amDataGridViewPackages;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The layer being edited, assigned once by the public constructor; when null, SetData
        /// binds nothing to the grid.
        /// </summary>
        public Layer Value { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Builds the child controls and registers with the version observable; Dispose(bool)
        /// undoes the registration.
        /// </summary>
        private LayerView()
        {
            InitializeComponent();

            AMMenuController.Controller.VersionObservable.RegisterObserver(this);
        }

        /// <summary>
        /// Sets the controller's IsLoading flag here; OnLoad clears it after the first data load.
        /// </summary>
        public LayerView(Layer layer)
            : this()
        {
            AMMenuController.Controller.IsLoading = true;

            // The handler is attached now, but Load fires only when the control is first shown, by
            // which time Value has been assigned.
            Load += OnLoad;

            Value = layer;
        }

        /// <summary>
        /// async void because it is an event handler; the finally clears IsLoading even when
        /// SetData throws.
        /// </summary>
        private async void OnLoad(object sender, EventArgs eventArgs)
        {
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
        /// Wraps the rebinding in BeginSetup/EndSetup so nothing done here counts as a user change.
        /// </summary>
        private async Task SetData()
        {
            BeginSetup();

            if (Value != null)
            {
                List<LayerViewRow> data;
                // Captured by the Select lambda and incremented per row after OrderBy, so "#" runs
                // 1..n in stored order whatever the gaps. Example: stored numbers 0, 5, 7 give "#"
                // 1, 2, 3, while OrderNumber keeps 0, 5, 7 until a renumbering step.
                int i = 0;

                // Entries whose Package is null are filtered out first, so they get no row and no
                // "#". ToList forces the projection to run inside the pool task.
                data = await Task.Run(() => Value.Packages
                    .Where(p => p.Package != null)
                    .OrderBy(p => p.OrderNumber)
                    .Select(item => new LayerViewRow
                {
                    Id = item.Package.Id,
                    OrderNumber = item.OrderNumber,
                    Tag = item,
                    DisplayOrderNumber = ++i,
                    Name = item.Package.Name,
                    Parent = item.Package.PackageCategory != null ? item.Package.PackageCategory.Name : "No Category"
                }).ToList());

                var bindingList = await Task.Run(() => new SortableBindingList<LayerViewRow>(data));

                // The await resumes on the UI thread the call started from, so the grid is only
                // touched there.
                amDataGridViewPackages.DataSource = bindingList;

                // Columns are generated from LayerViewRow property names. These three are hidden
                // but still read: Save uses the Id and OrderNumber cells, and the handlers use Tag
                // through DataBoundItem.
                amDataGridViewPackages.Columns["Id"].IsVisible = false;
				amDataGridViewPackages.Columns["OrderNumber"].IsVisible = false;
				amDataGridViewPackages.Columns["Tag"].IsVisible = false;

				amDataGridViewPackages.Columns["DisplayOrderNumber"].HeaderText = "#";
				amDataGridViewPackages.Columns["DisplayOrderNumber"].MinWidth = 30;
				amDataGridViewPackages.Columns["DisplayOrderNumber"].MaxWidth = 30;

                amDataGridViewPackages.Columns["Name"].HeaderText = "Name";

                amDataGridViewPackages.Columns["Parent"].HeaderText = "Category";

                // With user sorting turned off, row order changes only through the programmatic
                // sort by "#".
                foreach (GridViewDataColumn column in amDataGridViewPackages.Columns)
                {
                    column.AllowSort = false;
                }

                amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
            }

            EndSetup();
        }

        #endregion Constructors

        #region Delete

        /// <summary>
        /// Runs only after a Yes answer and removes every selected row, recording each one as a
        /// pending removal or dropping its pending add.
        /// </summary>
        private void DeleteRows()
        {
			if (RadMessageBox.Show(
				this,
				"Do you really want to delete selected package(s)?",
				Messages.DefaultDialogCaption,
				MessageBoxButtons.YesNo,
                RadMessageIcon.Question) == DialogResult.Yes)
			{
                var removeCountNew = 0;

                // Selection is copied to a list because removing rows changes SelectedRows during
                // the loop.
                foreach (GridViewRowInfo row in amDataGridViewPackages.SelectedRows.ToList())
                {
                    var rowData = (LayerViewRow)row.DataBoundItem;
                    
                    // If the package Id is not pending as an addition, the row came from the saved
                    // layer and is queued for removal; otherwise the queued addition is discarded.
                    if (_addedItems.FirstOrDefault(p => p.Package.Id == rowData.Id) == null)
                    {
                        _removedItems.Add(rowData.Tag);
                    }
                    else
                    {
                        _addedItems.Remove(rowData.Tag);
                    }

                    amDataGridViewPackages.Rows.Remove(row);

                    ++removeCountNew;
                }

                // The count builds up across deletes and is reset to 0 only by Save or Revert.
                amDataGridViewPackages.RemoveLabelCount += removeCountNew;

				// Closes the gaps left by the removed rows before Changed is raised.
				UpdateOrderNumbers();

				OnChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Rewrites both order columns as a contiguous sequence, following each row's bound
		/// DisplayOrderNumber. Example: rows left at "#" 1 and 3 after a delete become OrderNumber
		/// 0, 1 and "#" 1, 2.
		/// </summary>
		private void UpdateOrderNumbers()
		{
			var orderNumber = 0;

			foreach (var row in amDataGridViewPackages.Rows.OrderBy(r => ((LayerViewRow)r.DataBoundItem).DisplayOrderNumber))
			{
				row.Cells["OrderNumber"].Value = orderNumber;
				row.Cells["DisplayOrderNumber"].Value = orderNumber + 1;

				++orderNumber;
			}

			amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
		}

        #endregion Delete

        #region Changes

        public event EventHandler Changed;

        /// <summary>
        /// Also used to clear IsChanged during setup, since a setup pass must not leave the view
        /// marked dirty.
        /// </summary>
        private void OnChanged(EventArgs e)
        {
            IsChanged = !_isSetup;

            if (Changed != null && !_isSetup)
            {
                Changed(this, e);
            }
        }

        /// <summary>
        /// Set by OnChanged and cleared by a successful Save or by Revert; Save does nothing while
        /// it is false.
        /// </summary>
        public bool IsChanged { get; set; }

        public void BeginSetup()
        {
            _isSetup = true;
        }

        public void EndSetup()
        {
            _isSetup = false;
        }

        /// <summary>
        /// Applies pending changes in order: additions, removals by package Id, then order numbers
        /// taken from the grid, before persisting through the data controller.
        /// </summary>
        public void Save()
        {
            if (IsChanged)
            {
                try
                {
                    foreach (var item in _addedItems)
                    {
                        // Skips any package that the layer's collection already contains, so
                        // adding the same object twice is avoided.
                        if (!Value.Packages.Contains(item))
                        {
                            Value.Packages.Add(item);
                        }
                    }

					foreach (var item in _removedItems)
					{
						// Matched by package Id rather than by reference; only the first matching
						// entry is removed for each pending item.
						var found = Value.Packages.FirstOrDefault(p => p.Package != null && p.Package.Id == item.Package.Id);

						if (found != null)
						{
							Value.Packages.Remove(found);
						}
					}

                    // Each layer entry receives the hidden OrderNumber of the row with the same
                    // package Id; entries with a null package or no matching row keep their
                    // current number.
                    foreach (var item in Value.Packages)
                    {
                        var row = item.Package == null ? null : amDataGridViewPackages.Rows.FirstOrDefault(r => ((Guid)r.Cells["Id"].Value) == item.Package.Id);
                        
                        if (row != null)
                        {
                            item.OrderNumber = (int)row.Cells["OrderNumber"].Value;
                        }
                    }
					
                    AMMenuController.DataController.EditLayer(Value);

					// Pending lists are cleared only after EditLayer returns. If it throws, the
					// catch reports the error and IsChanged stays true, so a later Save tries the
					// same changes again.
					_addedItems.Clear();
					_removedItems.Clear();

			        amDataGridViewPackages.RemoveLabelCount = 0;

					foreach (var row in amDataGridViewPackages.Rows)
					{
						amDataGridViewPackages.SetRowStyle(row, new[] { "Name", "DisplayOrderNumber" }, false);
					}

                    IsChanged = false;
                }
                catch (Exception exc)
                {
                    RadMessageBox.Show(exc.Message, "Save failed", MessageBoxButtons.OK, RadMessageIcon.Error);
                }

                // Reached whether the save succeeded or failed; the broadcast is started on a pool
                // thread and is not awaited.
                try
                {
                    // inform followers that they might have to update
                    var broadcaster = new SynchronizationBroadcaster();
                    Task.Run(() => broadcaster.BroadcastGeneralUpdate());
                }
                catch (Exception)
                {
                    AMMessageBox.ShowWarningMessage("Broadcasting updates failed");
                }
            }
        }

        /// <summary>
        /// Drops the pending lists and starts SetData without awaiting it, so the grid rebinds
        /// after its background steps finish.
        /// </summary>
        public void Revert()
        {
            _addedItems.Clear();
            _removedItems.Clear();
            SetData();

            amDataGridViewPackages.RemoveLabelCount = 0;

            foreach (var row in amDataGridViewPackages.Rows)
            {
                amDataGridViewPackages.SetRowStyle(row, new[] { "Name", "DisplayOrderNumber" }, false);
            }

            IsChanged = false;
        }

        #endregion Changes

        #region Events

        /// <summary>
        /// Opens the contents of the package in the grid's current row, not necessarily in the cell
        /// that was clicked.
        /// </summary>
        private void AMDataGridViewPackagesCellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            var grid = sender as RadGridView;
            if (grid != null && grid.MasterView.CurrentRow != null)
            {
                var packageId = ((LayerViewRow)grid.MasterView.CurrentRow.DataBoundItem).Id;
                AMMenuController.Controller.ShowContents(packageId);
            }
        }

        private void AMListViewPackagesButtonAddClick(object sender, EventArgs e)
        {
            // The dialog is given the packages that are currently in the grid.
            using (var dialog = new AMPackageDialog(amDataGridViewPackages.Rows.Select(r => ((LayerViewRow)r.DataBoundItem).Tag.Package).ToList()))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // New rows continue after the highest "#". Example: with rows #1..#4, picking
                    // two packages gives "#" 5 and 6 and LayerPackage order numbers 4 and 5; an
                    // empty grid starts at 1.
                    var orderNumber = 1;
                    if (amDataGridViewPackages.Rows.Count > 0)
                    {
                        orderNumber = amDataGridViewPackages.Rows.Max(r => ((LayerViewRow)r.DataBoundItem).DisplayOrderNumber) + 1;
                    }

                    foreach (
                        var package in dialog.SelectedPackages)
                    {
                        var layerPackage = new LayerPackage(package, orderNumber - 1);

                        var layerRow = new LayerViewRow
                        {
                            Id = package.Id,
                            Tag = layerPackage,
                            DisplayOrderNumber = orderNumber,
                            Parent = package.PackageCategory != null ? package.PackageCategory.Name : "No Category",
                            Name = package.Name
                        };

                        ((SortableBindingList<LayerViewRow>)amDataGridViewPackages.DataSource).Add(layerRow);
                        _addedItems.Add(layerPackage);

                        ++orderNumber;
                    }

                    // Renumbering runs before styling so that the restyled rows already hold their
                    // final numbers.
                    UpdateOrderNumbers();

                    foreach (var package in dialog.SelectedPackages)
                    {
						// New rows are found by reference to the chosen package object, then their
						// Name cell is styled as changed.
						var row = amDataGridViewPackages.Rows.FirstOrDefault(r => ((LayerViewRow)r.DataBoundItem).Tag.Package == package);
						if (row != null)
						{
							amDataGridViewPackages.SetRowStyle(row, "Name", true);
						}
                    }

                    OnChanged(e);
                }

                dialog.Dispose();
            }
        }

        /// <summary>
        /// Works only with exactly one selected row; any other count shows a warning.
        /// </summary>
        private void AMListViewPackagesButtonReplaceClick(object sender, EventArgs e)
        {
            if (amDataGridViewPackages.SelectedRows.Count == 1)
            {
                var row = amDataGridViewPackages.SelectedRows.FirstOrDefault();
                if (row != null)
                {
                    var rowSelected = (LayerViewRow)row.DataBoundItem;
                    // The new package takes over the replaced row's "#".
                    var orderNumber = rowSelected.DisplayOrderNumber;

                    using (var dialog = new AMPackageDialog(amDataGridViewPackages.Rows.Select(r => ((LayerViewRow)r.DataBoundItem).Tag.Package).ToList()) { ReplaceMode = true })
                    {
                        dialog.ButtonOkText = "Replace";
                        dialog.Text = "Choose package to replace in layer";

                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // Uses the same bookkeeping as DeleteRows: a saved package is queued
                            // for removal, and a pending addition is simply discarded.
                            if (_addedItems.FirstOrDefault(p => p.Package.Id == rowSelected.Id) == null)
                            {
                                _removedItems.Add(rowSelected.Tag);
                            }
                            else
                            {
                                _addedItems.Remove(rowSelected.Tag);
                            }

                            // The old row is removed before the new one is added with the same
                            // "#". Example: replacing #3 of 5 leaves 1, 2, 4, 5 plus a new #3;
                            // UpdateOrderNumbers then yields 1..5 with the new package third.
                            amDataGridViewPackages.Rows.Remove(row);

                            // Only the first package chosen in the dialog is used.
                            var package = dialog.SelectedPackages.FirstOrDefault();
                            if (package != null)
                            {
                                var layerPackage = new LayerPackage(package, orderNumber - 1);

                                var layerRow = new LayerViewRow
                                {
                                    Id = package.Id,
                                    Tag = layerPackage,
                                    DisplayOrderNumber = orderNumber,
                                    Parent = package.PackageCategory != null ? package.PackageCategory.Name : "No Category",
                                    Name = package.Name
                                };

                                ((SortableBindingList<LayerViewRow>)amDataGridViewPackages.DataSource).Add(layerRow);
                                _addedItems.Add(layerPackage);

                                ++orderNumber;

                                UpdateOrderNumbers();

                                var rowToColor = amDataGridViewPackages.Rows.FirstOrDefault(r => ((LayerViewRow)r.DataBoundItem).Tag.Package == package);
                                if (rowToColor != null)
                                {
                                    amDataGridViewPackages.SetRowStyle(rowToColor, "Name", true);
                                }

                                OnChanged(e);
                            }
                        }
                    }

                    return;
                }
            }
            else
            {
                AMMessageBox.ShowWarningMessage("Only one package can be replaced at a time.");
            }
        }

        private void AMListViewPackagesButtonRemoveClick(object sender, EventArgs e)
        {
            DeleteRows();
        }

        /// <summary>
        /// Sends the grid's own row delete through DeleteRows and cancels the event, so removal
        /// happens only after the confirmation and with bookkeeping.
        /// </summary>
        private void AMDataGridViewPackagesUserDeletingRow(object sender, GridViewRowCancelEventArgs e)
        {
            DeleteRows();
            e.Cancel = true;
        }

        /// <summary>
        /// Selected rows, in index order, take "#" 1..k and the rest follow in their existing
        /// order. Example: with 5 rows and indices 1 and 3 selected, they become #1 and #2, and
        /// indices 0, 2, 4 become #3, #4, #5.
        /// </summary>
        private void AMDataGridViewPackagesButtonMoveToTopClick(object sender, EventArgs e)
        {
            var selectedRows = amDataGridViewPackages.SelectedRows.OrderBy(row => row.Index).ToList();

            var selectedIndex = 0;

            foreach (var row in selectedRows)
            {
                row.Cells["DisplayOrderNumber"].Value = selectedIndex + 1;
                row.Cells["OrderNumber"].Value = selectedIndex;

                amDataGridViewPackages.SetRowStyle(row, "DisplayOrderNumber", true);

                ++selectedIndex;
            }

            foreach (var row in amDataGridViewPackages.Rows.Where(row => !row.IsSelected))
            {
                row.Cells["DisplayOrderNumber"].Value = selectedIndex + 1;
                row.Cells["OrderNumber"].Value = selectedIndex;

                ++selectedIndex;
            }
            
            OnChanged(e);

            amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
            amDataGridViewPackages.ClearSelection();

            // After the sort, the moved rows occupy the first k indices, so selection is restored
            // there.
            for (var i = 0; i < selectedRows.Count; ++i)
            {
                foreach (var row in amDataGridViewPackages.Rows.Where(row => row.Index == i))
                {
                    row.IsSelected = true;
                }
            }
        }
        
        /// <summary>
        /// Rows are handled top-down, so in a selected block the topmost row moves first and frees
        /// the spot the next one needs.
        /// </summary>
        private void AMDataGridViewPackagesButtonMoveUpClick(object sender, EventArgs e)
        {
            var selectedRows = amDataGridViewPackages.SelectedRows.OrderBy(row => row.Index).ToList();
            var selectedIndexes = new List<int>();

            foreach (var row in selectedRows)
            {
                // Swaps display numbers with the row directly above. A row already at #1 has no
                // upper row and is left as it is, as is a row right below a selected row that stayed.
                var upperRow = amDataGridViewPackages.Rows.FirstOrDefault(r => ((int)r.Cells["DisplayOrderNumber"].Value) == ((int)row.Cells["DisplayOrderNumber"].Value) - 1);
                var canMove = upperRow != null && !upperRow.IsSelected;
                selectedIndexes.Add(canMove ? row.Index - 1 : row.Index);
                if (canMove)
                {
                    amDataGridViewPackages.SetRowStyle(row, "DisplayOrderNumber", true);

                    // The new zero-based value is the old "#" minus 2. Example: a row at #3 gets
                    // OrderNumber 1 and "#" 2, and the row above becomes #3.
                    row.Cells["OrderNumber"].Value = ((int)row.Cells["DisplayOrderNumber"].Value) - 2;
                    row.Cells["DisplayOrderNumber"].Value = ((int)row.Cells["DisplayOrderNumber"].Value) - 1;
                    upperRow.Cells["DisplayOrderNumber"].Value = ((int)row.Cells["DisplayOrderNumber"].Value) + 1;

                    // Every other row, including the one that was swapped, has its OrderNumber
                    // re-derived from its "#".
                    foreach (var other in amDataGridViewPackages.Rows.Where(row2 => row2.Index != row.Index))
                    {
                        other.Cells["OrderNumber"].Value = ((int)other.Cells["DisplayOrderNumber"].Value) - 1;
                    }
                }
            }

            OnChanged(e);

            amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
            amDataGridViewPackages.ClearSelection();

            // Selection is restored by index, at one position above where each moved row started.
            foreach (var row in amDataGridViewPackages.Rows.Where(row => selectedIndexes.Contains(row.Index)))
            {
                row.IsSelected = true;
            }
        }

        /// <summary>
        /// Rows are handled bottom-up so that a contiguous selection moves as a block. Example:
        /// with #2 and #3 selected, #3 swaps with #4 first; #2's lower neighbour is then the
        /// unselected former #4, so it swaps as well.
        /// </summary>
        private void AMDataGridViewPackagesButtonMoveDownClick(object sender, EventArgs e)
        {
            var selectedRows = amDataGridViewPackages.SelectedRows.OrderByDescending(row => row.Index).ToList();
            var selectedIndexes = new List<int>();

            foreach (var row in selectedRows)
            {
                var lowerRow = amDataGridViewPackages.Rows.FirstOrDefault(r => ((int)r.Cells["DisplayOrderNumber"].Value) == ((int)row.Cells["DisplayOrderNumber"].Value) + 1);
                var canMove = lowerRow != null && !lowerRow.IsSelected;
                selectedIndexes.Add(canMove ? row.Index + 1 : row.Index);
                if (canMove)
                {
                    amDataGridViewPackages.SetRowStyle(row, "DisplayOrderNumber", true);

                    // The old "#" equals the new zero-based position, since the row moves down one
                    // place.
                    row.Cells["OrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value;
                    row.Cells["DisplayOrderNumber"].Value = ((int)row.Cells["DisplayOrderNumber"].Value) + 1;
                    lowerRow.Cells["DisplayOrderNumber"].Value = ((int)row.Cells["DisplayOrderNumber"].Value) - 1;

                    foreach (var other in amDataGridViewPackages.Rows)
                    {
                        if (other.Index != row.Index)
                        {
                            other.Cells["OrderNumber"].Value = ((int)other.Cells["DisplayOrderNumber"].Value) - 1;
                        }
                    }
                }
            }

            OnChanged(e);

            amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
            amDataGridViewPackages.ClearSelection();

            // Selection is restored by index, at one position below where each moved row started.
            foreach (var row in amDataGridViewPackages.Rows.Where(row => selectedIndexes.Contains(row.Index)))
            {
                row.IsSelected = true;
            }
        }

        private void AMDataGridViewPackagesButtonMoveToBottomClick(object sender, EventArgs e)
        {
            MoveToBottom(e);
        }

        /// <summary>
        /// Selected rows, from the highest index, take the last "#" values, and unselected rows
        /// fill the rest from the bottom up. Example: with 5 rows and indices 0 and 2 selected,
        /// index 2 becomes #5 and index 0 becomes #4, while indices 4, 3, 1 become #3, #2, #1.
        /// </summary>
        private void MoveToBottom(EventArgs e)
        {
            var selectedRows = amDataGridViewPackages.SelectedRows.OrderByDescending(row => row.Index).ToList();

            var selectedIndex = amDataGridViewPackages.Rows.Count - 1;

            foreach (var row in selectedRows)
            {
                row.Cells["DisplayOrderNumber"].Value = selectedIndex + 1;
                row.Cells["OrderNumber"].Value = selectedIndex;

                amDataGridViewPackages.SetRowStyle(row, "DisplayOrderNumber", true);

                --selectedIndex;
            }

            foreach (var row in amDataGridViewPackages.Rows.OrderByDescending(row => row.Index).ToList().Where(row => !row.IsSelected))
            {
                row.Cells["DisplayOrderNumber"].Value = selectedIndex + 1;
                row.Cells["OrderNumber"].Value = selectedIndex;

                --selectedIndex;
            }

            OnChanged(e);

            amDataGridViewPackages.Sort(amDataGridViewPackages.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
            amDataGridViewPackages.ClearSelection();

            // After the sort, the moved rows occupy the last k indices, so selection is restored
            // there.
            for (var i = 0; i < selectedRows.Count; ++i)
            {
                foreach (var row in amDataGridViewPackages.Rows.Where(row => row.Index == amDataGridViewPackages.Rows.Count - 1 - i))
                {
                    row.IsSelected = true;
                }
            }
        }

        #endregion Events

        #region IAMMenuCommandViewsProvider

        /// <summary>
        /// The command views come from the controller's current menu item, not from this layer.
        /// </summary>
        public IList<AMMenuCommandView> CommandViews()
        {
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem);
        }

        #endregion

        #region IVersionObserver

        /// <summary>
        /// A version notification refreshes the controller's metadata; the grid itself is not
        /// reloaded.
        /// </summary>
        public void Notify()
        {
            AMMenuController.Controller.RefreshMetaData();
        }

        #endregion

        #region ILockableView

        /// <summary>
        /// Also called from Dispose(bool) on both the explicit and the finalizer path.
        /// </summary>
        public void ReleaseLockOnDispose()
        {
            AMMenuController.DataController.RemoveLock(Value);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Suppressing finalization after a full dispose keeps the finalizer from repeating the
        /// cleanup.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs Dispose(false) when the control was never disposed, which still unregisters the
        /// observer and releases the lock.
        /// </summary>
        ~LayerView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Observer unregistration and lock release run on both paths; owned components and child
        /// controls are disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                AMMenuController.Controller.VersionObservable.UnregisterObserver(this);

                ReleaseLockOnDispose();

                if (disposing && components != null)
                {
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

        #endregion

        #region Initialize

        #region InitializeComponent

        /// <summary>
        /// Creates and lays out the title label and the grid, and wires the grid's button, delete
        /// and double-click events to this class's handlers.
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
            this.amDataGridViewPackages = new BraviDor.UI.Controls.AMDataGridView();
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
            this.amDataGridViewPackages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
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
            this.amDataGridViewPackages.ButtonMoveToTopClick += new System.EventHandler(this.AMDataGridViewPackagesButtonMoveToTopClick);
            this.amDataGridViewPackages.ButtonMoveToBottomClick += new System.EventHandler(this.AMDataGridViewPackagesButtonMoveToBottomClick);
            this.amDataGridViewPackages.ButtonMoveUpClick += new System.EventHandler(this.AMDataGridViewPackagesButtonMoveUpClick);
            this.amDataGridViewPackages.ButtonMoveDownClick += new System.EventHandler(this.AMDataGridViewPackagesButtonMoveDownClick);
            this.amDataGridViewPackages.ButtonAddClick += new System.EventHandler(this.AMListViewPackagesButtonAddClick);
            this.amDataGridViewPackages.ButtonRemoveClick += new System.EventHandler(this.AMListViewPackagesButtonRemoveClick);
            this.amDataGridViewPackages.ButtonReplaceClick += new System.EventHandler(this.AMListViewPackagesButtonReplaceClick);
            this.amDataGridViewPackages.UserDeletingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.AMDataGridViewPackagesUserDeletingRow);
            this.amDataGridViewPackages.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.AMDataGridViewPackagesCellDoubleClick);
            // 
            // LayerView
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

        #endregion InitializeComponent

        #endregion Initialize

        #region Classes

        /// <summary>
        /// One bound grid row. Property names double as column keys in Columns[...] and Cells[...]
        /// lookups, so renaming a property breaks those lookups.
        /// </summary>
        private class LayerViewRow
        {
            #region Properties

            public Guid Id { get; set; }
            /// <summary>
            /// Zero-based position that Save writes into LayerPackage.OrderNumber; after
            /// renumbering it equals DisplayOrderNumber minus 1.
            /// </summary>
            public int OrderNumber { get; set; }
			/// <summary>
			/// The LayerPackage behind the row; pending-change lists and package lookups go through
			/// it.
			/// </summary>
			public LayerPackage Tag { get; set; }
            public int DisplayOrderNumber { get; set; }
            public string Name { get; set; }
            public string Parent { get; set; }
            
            #endregion Properties
        }

        #endregion Classes
    }
}
