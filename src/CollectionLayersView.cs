/*
 * Lets the user edit which layers a collection holds and in what order, shown as rows in a grid.
 * Setting Value fills the grid from the collection's layers. The add, replace, remove and move
 * handlers then change only the grid rows and two pending lists of added and removed layers,
 * highlight the touched cells and raise Changed. Save applies the pending lists to the collection,
 * copies each row's hidden OrderNumber into ProcessOrderNumber and passes the collection to the
 * data controller. Revert drops the pending lists and rebuilds the grid from the collection, which
 * only Save mutates. The move and renumber code keeps OrderNumber equal to DisplayOrderNumber
 * minus one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data.Collections;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
	public class CollectionLayersView : UserControl, ICustomControl, IDisposable
	{
		/// <summary>
		/// True only while SetData fills the grid, so OnChanged neither raises Changed nor leaves
		/// IsChanged set for changes caused by loading.
		/// </summary>
		private bool _isSetup;
		private Collection _collection;
		/// <summary>
		/// Layers added or swapped in since the last Save or Revert; they are in the grid but not
		/// yet in the collection.
		/// </summary>
		private readonly List<CollectionLayer> _addedItems = new List<CollectionLayer>();
		private readonly List<CollectionLayer> _removedItems = new List<CollectionLayer>();

		public CollectionLayersView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting the collection rebuilds the grid at once. Revert, not this setter, is what
		/// clears the pending lists.
		/// </summary>
		public Collection Value
		{
			get => _collection;
			set
			{
				_collection = value;
				SetData();
			}
		}

		/// <summary>
		/// Builds one row per layer that has a non-null Layer, ordered by ProcessOrderNumber.
		/// DisplayOrderNumber is numbered 1, 2, 3 in that order, while OrderNumber keeps the stored
		/// ProcessOrderNumber until a move or renumber rewrites it. With a null collection the grid
		/// keeps its previous data source.
		/// </summary>
		private void SetData()
		{
			BeginSetup();
			if (_collection != null)
			{
				var i = 0;
				var sortableList = new SortableBindingList<LayerViewRow>(
					_collection.Layers.Where(l => l.Layer != null).OrderBy(p => p.ProcessOrderNumber).Select(item => new LayerViewRow
					{
						Id = item.Layer.Id,
						OrderNumber = item.ProcessOrderNumber,
						Tag = item,
						DisplayOrderNumber = ++i,
						Name = item.Layer.Name
					}).ToList());
				amDataGridViewCollectionLayers.DataSource = sortableList;
				amDataGridViewCollectionLayers.Columns["Id"].IsVisible = false;
				amDataGridViewCollectionLayers.Columns["OrderNumber"].IsVisible = false;
				amDataGridViewCollectionLayers.Columns["Tag"].IsVisible = false;
				amDataGridViewCollectionLayers.Columns["DisplayOrderNumber"].HeaderText = "#";
				amDataGridViewCollectionLayers.Columns["DisplayOrderNumber"].MinWidth = 30;
				amDataGridViewCollectionLayers.Columns["DisplayOrderNumber"].MaxWidth = 30;
				amDataGridViewCollectionLayers.Columns["Name"].HeaderText = "Name";
				// User sorting is turned off after this sort so the grid always shows rows by
				// DisplayOrderNumber, which every move handler relies on.
				amDataGridViewCollectionLayers.Sort(amDataGridViewCollectionLayers.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
				foreach (var c in amDataGridViewCollectionLayers.Columns)
					c.AllowSort = false;
			}
			EndSetup();
		}

		public event EventHandler Changed;

		private void OnChanged(EventArgs e)
		{
			// A call made during setup clears IsChanged instead of setting it.
			IsChanged = !_isSetup;
			if (Changed != null && !_isSetup)
				Changed(this, e);
		}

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
		/// Does nothing unless IsChanged is set. Removals are matched by layer Id, not by
		/// reference, against the collection's current layers.
		/// </summary>
		public void Save()
		{
			if (IsChanged)
			{
				foreach (var item in _addedItems)
					_collection.Layers.Add(item);
				foreach (var item in _removedItems)
				{
					var rl = _collection.Layers.FirstOrDefault(p => p.Layer != null && p.Layer.Id == item.Layer.Id);
					if (rl != null)
						_collection.Layers.Remove(rl);
				}
				foreach (var item in _collection.Layers)
				{
					// Layers with no matching row, such as entries whose Layer is null, keep their
					// ProcessOrderNumber unchanged.
					var i = amDataGridViewCollectionLayers.Rows.FirstOrDefault(r => item.Layer != null && (Guid)r.Cells["Id"].Value == item.Layer.Id);
					if (i != null)
						item.ProcessOrderNumber = (int)i.Cells["OrderNumber"].Value;
				}
				AMMenuController.DataController.EditCollection(_collection);
				_addedItems.Clear();
				_removedItems.Clear();
				amDataGridViewCollectionLayers.RemoveLabelCount = 0;
				foreach (var r in amDataGridViewCollectionLayers.Rows)
					amDataGridViewCollectionLayers.SetRowStyle(r, new[] { "Name", "DisplayOrderNumber" }, false);
				IsChanged = false;
			}
		}

		/// <summary>
		/// Because Save is the only code that changes the collection, rebuilding from it discards
		/// every unsaved add, remove and move.
		/// </summary>
		public void Revert()
		{
			_addedItems.Clear();
			_removedItems.Clear();
			SetData();
			amDataGridViewCollectionLayers.RemoveLabelCount = 0;
			foreach (var r in amDataGridViewCollectionLayers.Rows)
				amDataGridViewCollectionLayers.SetRowStyle(r, new[] { "Name", "DisplayOrderNumber" }, false);
			IsChanged = false;
		}

		/// <summary>
		/// Compacts positions after rows are added, replaced or removed. Rows are taken by their
		/// current DisplayOrderNumber, so gaps and a new row sharing a number are resolved here.
		/// Example: after deleting #2 from 1, 2, 3, the remaining rows become DisplayOrderNumber 1,
		/// 2 with OrderNumber 0, 1.
		/// </summary>
		private void UpdateOrderNumbers()
		{
			var i = 0;
			foreach (var row in amDataGridViewCollectionLayers.Rows.OrderBy(r => ((LayerViewRow)r.DataBoundItem).DisplayOrderNumber))
			{
				row.Cells["OrderNumber"].Value = i;
				row.Cells["DisplayOrderNumber"].Value = i + 1;
				i++;
			}
			amDataGridViewCollectionLayers.Sort(amDataGridViewCollectionLayers.Columns["DisplayOrderNumber"],
				RadSortOrder.Ascending);
		}

		private void AMDataGridViewCollectionLayersCellDoubleClick(object sender, GridViewCellEventArgs e)
		{
			if (sender is RadGridView grid && grid.MasterView.CurrentRow != null)
			{
				var id = ((LayerViewRow)grid.MasterView.CurrentRow.DataBoundItem).Id;
				AMMenuController.Controller.ShowContents(id);
			}
		}

		/// <summary>
		/// Swaps exactly one selected row for a layer chosen in the dialog, keeping its position.
		/// The new row gets the old DisplayOrderNumber, so after UpdateOrderNumbers it lands in the
		/// same slot.
		/// </summary>
		private void AMDataGridViewCollectionLayersButtonReplaceClick(object sender, EventArgs e)
		{
			if (amDataGridViewCollectionLayers.SelectedRows.Count == 1)
			{
				var selectedRow = amDataGridViewCollectionLayers.SelectedRows.FirstOrDefault();
				if (selectedRow != null)
				{
					var rowSelected = (LayerViewRow)selectedRow.DataBoundItem;
					var order = rowSelected.DisplayOrderNumber;
					var dlg = new AMLayerDialog { ButtonOkText = "Replace", ReplaceMode = true };

					var layers = amDataGridViewCollectionLayers.Rows.Select(r => ((LayerViewRow)r.DataBoundItem).Tag.Layer)
						.ToList();
					// Every layer already in the grid is disabled in the dialog.
					dlg.DisabledLayers = layers;
					dlg.Text = "Replace layer";
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// A layer added in this session was never in the collection, so it is only
						// dropped from the pending additions; otherwise it is recorded for removal
						// on Save.
						if (_addedItems.FirstOrDefault(p => p.Layer.Id == rowSelected.Id) == null)
							_removedItems.Add(rowSelected.Tag);
						else
							_addedItems.Remove(rowSelected.Tag);
						amDataGridViewCollectionLayers.Rows.Remove(selectedRow);
						var newLayer = dlg.SelectedLayer;
						if (newLayer != null)
						{
							var cl = new CollectionLayer(newLayer, order - 1);
							var lv = new LayerViewRow
							{
								Id = newLayer.Id,
								Tag = cl,
								DisplayOrderNumber = order,
								Name = newLayer.Name
							};
							((SortableBindingList<LayerViewRow>)amDataGridViewCollectionLayers.DataSource).Add(lv);
							_addedItems.Add(cl);
							order++;
							UpdateOrderNumbers();
							var row = amDataGridViewCollectionLayers.Rows.FirstOrDefault(r => ((LayerViewRow)r.DataBoundItem).Tag.Layer == newLayer);
							if (row != null)
								amDataGridViewCollectionLayers.SetRowStyle(row, "Name", true);

							OnChanged(e);
						}
					}
					dlg.Dispose();
				}
			}
			else
				AMMessageBox.ShowWarningMessage("Only one layer can be replaced at a time.");
		}

		/// <summary>
		/// New layers are appended after the highest DisplayOrderNumber, or from 1 on an empty
		/// grid. Example: with three rows and two checked layers, they get 4 and 5 and OrderNumber
		/// 3 and 4.
		/// </summary>
		private void AMDataGridViewCollectionLayersButtonAddClick(object sender, EventArgs e)
		{
			var dlg = new AMLayerDialog { ButtonOkText = "Add" };

			var layers = amDataGridViewCollectionLayers.Rows.Select(r => ((LayerViewRow)r.DataBoundItem).Tag.Layer)
				.ToList();
			dlg.DisabledLayers = layers;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				var displayOrderNumber = 1;
				if (amDataGridViewCollectionLayers.Rows.Count > 0)
					displayOrderNumber = amDataGridViewCollectionLayers.Rows.Select(r => (LayerViewRow)r.DataBoundItem).Max(x => x.DisplayOrderNumber) + 1;
				foreach (var item in dlg.CheckedLayers)
				{
					var cl = new CollectionLayer(item, displayOrderNumber - 1);
					var lv = new LayerViewRow
					{
						Id = item.Id,
						Tag = cl,
						DisplayOrderNumber = displayOrderNumber,
						Name = item.Name
					};
					((SortableBindingList<LayerViewRow>)amDataGridViewCollectionLayers.DataSource).Add(lv);
					_addedItems.Add(cl);
					displayOrderNumber++;
				}
				UpdateOrderNumbers();
				foreach (var item in dlg.CheckedLayers)
				{
					// Rows are matched by Layer reference, so only the rows created just above are
					// highlighted.
					var row = amDataGridViewCollectionLayers.Rows.FirstOrDefault(r => ((LayerViewRow)r.DataBoundItem).Tag.Layer == item);
					if (row != null)
						amDataGridViewCollectionLayers.SetRowStyle(row, "Name", true);
				}

				OnChanged(e);
			}
			dlg.Dispose();
		}

		private void AMDataGridViewCollectionLayersButtonMoveDownClick(object sender, EventArgs e)
		{
			// Rows are handled from the bottom up so a selected block moves down together: in four
			// rows with 2 and 3 selected, 3 swaps with 4 first, then 2 swaps with the row now at
			// 3. A selected row whose lower neighbour is also selected stays put, so a block
			// already at the bottom does not move.
			var rows = amDataGridViewCollectionLayers.SelectedRows.OrderByDescending(row => row.Index).ToList();
			var selectedIndexes = new List<int>();
			foreach (var row in rows)
			{
				var next = amDataGridViewCollectionLayers.Rows.FirstOrDefault(r => (int)r.Cells["DisplayOrderNumber"].Value ==
					(int)row.Cells["DisplayOrderNumber"].Value + 1);
				// The selection is restored at each moved row's index + 1, after the sort has
				// applied the move. A row that cannot move keeps its index.
				selectedIndexes.Add(next != null && !next.IsSelected ? row.Index + 1 : row.Index);
				if (next != null && !next.IsSelected)
				{
					amDataGridViewCollectionLayers.SetRowStyle(row, "DisplayOrderNumber", true);
					// The row's old DisplayOrderNumber becomes its 0-based OrderNumber, which
					// equals its new DisplayOrderNumber minus one. The neighbour takes the freed
					// position, and every other row's OrderNumber is reset to DisplayOrderNumber
					// minus one.
					row.Cells["OrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value;
					row.Cells["DisplayOrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value + 1;
					next.Cells["DisplayOrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value - 1;
					foreach (var r in amDataGridViewCollectionLayers.Rows)
						if (r.Index != row.Index)
							r.Cells["OrderNumber"].Value = (int)r.Cells["DisplayOrderNumber"].Value - 1;
				}
			}

			OnChanged(e);
			// Row indexes stay at their pre-sort values until this sort, which is why the indexes
			// saved above can be used to restore the selection.
			amDataGridViewCollectionLayers.Sort(amDataGridViewCollectionLayers.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
			amDataGridViewCollectionLayers.ClearSelection();
			foreach (var item in amDataGridViewCollectionLayers.Rows.Where(row => selectedIndexes.Contains(row.Index)))
				item.IsSelected = true;
		}

		private void AMDataGridViewCollectionLayersButtonMoveToBottomClick(object sender, EventArgs e)
		{
			MoveToBottom(e);
		}

		/// <summary>
		/// Selected rows, taken from the bottom up, fill the last positions; unselected rows fill
		/// the rest downwards. Both groups keep their relative order. Example with four rows and
		/// indexes 0 and 2 selected: index 2 gets #4, index 0 gets #3, index 3 gets #2, index 1
		/// gets #1.
		/// </summary>
		private void MoveToBottom(EventArgs e)
		{
			var selectedRows = amDataGridViewCollectionLayers.SelectedRows.OrderByDescending(row => row.Index).ToList();
			var lastIndex = amDataGridViewCollectionLayers.Rows.Count - 1;
			foreach (var row in selectedRows)
			{
				row.Cells["DisplayOrderNumber"].Value = lastIndex + 1;
				row.Cells["OrderNumber"].Value = lastIndex;
				amDataGridViewCollectionLayers.SetRowStyle(row, "DisplayOrderNumber", true);
				lastIndex--;
			}
			foreach (var row in amDataGridViewCollectionLayers.Rows.OrderByDescending(row => row.Index).ToList())
			{
				if (!row.IsSelected)
				{
					row.Cells["DisplayOrderNumber"].Value = lastIndex + 1;
					row.Cells["OrderNumber"].Value = lastIndex;
					lastIndex--;
				}
			}

			OnChanged(e);
			amDataGridViewCollectionLayers.Sort(amDataGridViewCollectionLayers.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
			amDataGridViewCollectionLayers.ClearSelection();
			// After the sort the moved rows occupy the last selectedRows.Count indexes, so those
			// are reselected.
			for (var i = 0; i < selectedRows.Count; i++)
				foreach (var row in amDataGridViewCollectionLayers.Rows.Where(row => row.Index == amDataGridViewCollectionLayers.Rows.Count - 1 - i))
					row.IsSelected = true;
		}

		private void AMDataGridViewCollectionLayersButtonMoveToTopClick(object sender, EventArgs e)
		{
			// Mirror of MoveToBottom: selected rows in index order take positions 1, 2, and so on,
			// then unselected rows follow in index order, and the first selectedRows.Count rows
			// are reselected after the sort.
			var selectedRows = amDataGridViewCollectionLayers.SelectedRows.OrderBy(row => row.Index).ToList();
			var firstIndex = 0;
			foreach (var row in selectedRows)
			{
				row.Cells["DisplayOrderNumber"].Value = firstIndex + 1;
				row.Cells["OrderNumber"].Value = firstIndex;
				amDataGridViewCollectionLayers.SetRowStyle(row, "DisplayOrderNumber", true);
				firstIndex++;
			}

			foreach (var row in amDataGridViewCollectionLayers.Rows)
			{
				if (!row.IsSelected)
				{
					row.Cells["DisplayOrderNumber"].Value = firstIndex + 1;
					row.Cells["OrderNumber"].Value = firstIndex;
					firstIndex++;
				}
			}

			OnChanged(e);
			amDataGridViewCollectionLayers.Sort(amDataGridViewCollectionLayers.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
			amDataGridViewCollectionLayers.ClearSelection();
			for (var i = 0; i < selectedRows.Count; i++)
				foreach (var row in amDataGridViewCollectionLayers.Rows.Where(row => row.Index == i))
					row.IsSelected = true;
		}

		private void AMDataGridViewCollectionLayersButtonMoveUpClick(object sender, EventArgs e)
		{
			// Mirror of the move-down handler, processed from the top down so a selected block
			// moves up together and a block already at the top stays.
			var rows = amDataGridViewCollectionLayers.SelectedRows.OrderBy(row => row.Index).ToList();
			var selectedIndexes = new List<int>();
			foreach (var row in rows)
			{
				var nextRow = amDataGridViewCollectionLayers.Rows.FirstOrDefault(r => (int)r.Cells["DisplayOrderNumber"].Value ==
					(int)row.Cells["DisplayOrderNumber"].Value - 1);
				// The selection is restored at each moved row's index - 1, after the sort. A row
				// that cannot move keeps its index.
				selectedIndexes.Add(nextRow != null && !nextRow.IsSelected ? row.Index - 1 : row.Index);
				if (nextRow != null && !nextRow.IsSelected)
				{
					amDataGridViewCollectionLayers.SetRowStyle(row, "DisplayOrderNumber", true);
					// Subtracting two gives the new 0-based OrderNumber, since the row's
					// DisplayOrderNumber drops by one on the next line.
					row.Cells["OrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value - 2;
					row.Cells["DisplayOrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value - 1;
					nextRow.Cells["DisplayOrderNumber"].Value = (int)row.Cells["DisplayOrderNumber"].Value + 1;
					foreach (var r in amDataGridViewCollectionLayers.Rows.Where(row2 => row2.Index != row.Index))
						r.Cells["OrderNumber"].Value = (int)r.Cells["DisplayOrderNumber"].Value - 1;
				}
			}

			amDataGridViewCollectionLayers.Sort(amDataGridViewCollectionLayers.Columns["DisplayOrderNumber"], RadSortOrder.Ascending);
			amDataGridViewCollectionLayers.ClearSelection();
			foreach (var item in amDataGridViewCollectionLayers.Rows.Where(row => selectedIndexes.Contains(row.Index)))
				item.IsSelected = true;

			OnChanged(e);
		}

		private void AMDataGridViewCollectionLayersButtonRemoveClick(object sender, EventArgs e)
		{
			DeleteRows();
		}

		/// <summary>
		/// Asks for confirmation first. SelectedRows is copied because removing rows changes the
		/// selection while looping.
		/// </summary>
		private void DeleteRows()
		{
			if (RadMessageBox.Show(this, "Do you really want to delete selected layer(s) from this collection?",
					Messages.DefaultDialogCaption, MessageBoxButtons.YesNo,
					RadMessageIcon.Question) == DialogResult.Yes)
			{
				var iCount = 0;
				foreach (var row in amDataGridViewCollectionLayers.SelectedRows.ToList())
				{
					var data = (LayerViewRow)row.DataBoundItem;
					// Layers added in this session are just forgotten; layers that came from the
					// collection are recorded for removal on Save.
					if (_addedItems.FirstOrDefault(p => p.Layer.Id == data.Id) == null)
						_removedItems.Add(data.Tag);
					else
						_addedItems.Remove(data.Tag);
					amDataGridViewCollectionLayers.Rows.Remove(row);
					iCount++;
				}
				amDataGridViewCollectionLayers.RemoveLabelCount += iCount;
				UpdateOrderNumbers();
				OnChanged(new EventArgs());
			}
		}

		/// <summary>
		/// DeleteRows has already removed the selected rows, or the user declined, so the grid's
		/// own deletion is cancelled.
		/// </summary>
		private void AMDataGridViewCollectionLayersUserDeletingRow(object sender, GridViewRowCancelEventArgs e)
		{
			DeleteRows();
			e.Cancel = true;
		}

		#region DisposeMethods
		/// <summary>
		/// Disposes managed resources and suppresses the finalizer, which would otherwise call
		/// Dispose(false).
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		~CollectionLayersView()
		{
			Dispose(false);
		}

		private bool disposed;
		protected override void Dispose(bool disposing)
		{
			// The disposed flag makes repeated calls do nothing. The controls are cleaned up only
			// when disposing is true, not when the method is called from the finalizer.
			if (!disposed)
			{
				if (disposing)
				{
					_collection = null;
					amDataGridViewCollectionLayers.Rows.Clear();
					amDataGridViewCollectionLayers.DataSource = null;
					amDataGridViewCollectionLayers.CellDoubleClick -= AMDataGridViewCollectionLayersCellDoubleClick;
					amDataGridViewCollectionLayers.ButtonAddClick -= AMDataGridViewCollectionLayersButtonAddClick;
					amDataGridViewCollectionLayers.ButtonRemoveClick -= AMDataGridViewCollectionLayersButtonRemoveClick;
					amDataGridViewCollectionLayers.ButtonMoveToTopClick -= AMDataGridViewCollectionLayersButtonMoveToTopClick;
					amDataGridViewCollectionLayers.ButtonMoveToBottomClick -= AMDataGridViewCollectionLayersButtonMoveToBottomClick;
					amDataGridViewCollectionLayers.ButtonMoveUpClick -= AMDataGridViewCollectionLayersButtonMoveUpClick;
					amDataGridViewCollectionLayers.ButtonMoveDownClick -= AMDataGridViewCollectionLayersButtonMoveDownClick;
					amDataGridViewCollectionLayers.UserDeletingRow -= AMDataGridViewCollectionLayersUserDeletingRow;
					amDataGridViewCollectionLayers.Dispose();
					Controls.DisposeCollectionOfControls();
				}
				if (disposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			disposed = true;
		}
		#endregion

		#region Component Designer generated code
		private IContainer components;
		private AMDataGridView amDataGridViewCollectionLayers;
		private RadPanel panel1;
		private RadLabel label1;

		/// <summary>
		/// Builds the header panel and grid and subscribes the grid's button and row handlers;
		/// Dispose unsubscribes the handlers before disposing the grid.
		/// </summary>
		private void InitializeComponent()
		{
			panel1 = new RadPanel();
			label1 = new RadLabel();
			amDataGridViewCollectionLayers = new AMDataGridView();
			panel1.BeginInit();
			panel1.SuspendLayout();
			label1.BeginInit();
			SuspendLayout();
			// 
			// panel1
			// 
			panel1.BackColor = System.Drawing.Color.White;
			panel1.Controls.Add(label1);
			panel1.Dock = DockStyle.Top;
			panel1.Location = new Point(15, 0);
			panel1.Name = "panel1";
			panel1.Size = new Size(575, 44);
			panel1.TabIndex = 1;
			panel1.GetChildAt(0).GetChildAt(1).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// label1
			// 
			label1.AutoSize = false;
			label1.Dock = DockStyle.Fill;
			label1.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold,
				GraphicsUnit.Point, 186);
			label1.Location = new Point(0, 0);
			label1.Name = "label1";
			label1.Size = new Size(575, 44);
			label1.TabIndex = 0;
			label1.Text = "Layers Order";
			label1.TextAlignment = ContentAlignment.MiddleLeft;
			// 
			// amDataGridViewCollectionLayers
			// 
			amDataGridViewCollectionLayers.BackColor = System.Drawing.Color.White;
			amDataGridViewCollectionLayers.ButtonAddTooltip = "";
			amDataGridViewCollectionLayers.ButtonMoveDownTooltip = "";
			amDataGridViewCollectionLayers.ButtonMoveToBottomTooltip = "";
			amDataGridViewCollectionLayers.ButtonMoveToTopTooltip = "";
			amDataGridViewCollectionLayers.ButtonMoveUpTooltip = "";
			amDataGridViewCollectionLayers.ButtonRemoveTooltip = "";
			amDataGridViewCollectionLayers.DataSource = null;
			amDataGridViewCollectionLayers.Dock = DockStyle.Fill;
			amDataGridViewCollectionLayers.Font = new Font("Segoe UI", 9F, FontStyle.Regular,
				GraphicsUnit.Point, 186);
			amDataGridViewCollectionLayers.Location = new Point(15, 44);
			amDataGridViewCollectionLayers.Name = "amDataGridViewCollectionLayers";
			amDataGridViewCollectionLayers.Size = new Size(575, 442);
			amDataGridViewCollectionLayers.TabIndex = 0;
			amDataGridViewCollectionLayers.CellDoubleClick += AMDataGridViewCollectionLayersCellDoubleClick;
			amDataGridViewCollectionLayers.ButtonAddClick += AMDataGridViewCollectionLayersButtonAddClick;
			amDataGridViewCollectionLayers.ButtonRemoveClick += AMDataGridViewCollectionLayersButtonRemoveClick;
			amDataGridViewCollectionLayers.ButtonReplaceClick += AMDataGridViewCollectionLayersButtonReplaceClick;
			amDataGridViewCollectionLayers.ButtonMoveToTopClick += AMDataGridViewCollectionLayersButtonMoveToTopClick;
			amDataGridViewCollectionLayers.ButtonMoveToBottomClick += AMDataGridViewCollectionLayersButtonMoveToBottomClick;
			amDataGridViewCollectionLayers.ButtonMoveUpClick += AMDataGridViewCollectionLayersButtonMoveUpClick;
			amDataGridViewCollectionLayers.ButtonMoveDownClick += AMDataGridViewCollectionLayersButtonMoveDownClick;
			amDataGridViewCollectionLayers.UserDeletingRow += AMDataGridViewCollectionLayersUserDeletingRow;
			// 
			// CollectionLayersView
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			BackColor = System.Drawing.Color.White;
			Controls.Add(amDataGridViewCollectionLayers);
			Controls.Add(panel1);
			Name = "CollectionLayersView";
			Padding = new Padding(15, 0, 15, 5);
			Size = new Size(605, 491);
			panel1.EndInit();
			panel1.ResumeLayout(false);
			label1.EndInit();
			ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Row model bound to the grid. Id, OrderNumber and Tag are hidden columns. Tag holds the
		/// CollectionLayer the row stands for, OrderNumber is written back to ProcessOrderNumber on
		/// Save, and DisplayOrderNumber is the visible "#" column that all sorting uses.
		/// </summary>
		private class LayerViewRow
		{
			public Guid Id { get; set; }
			public int OrderNumber { get; set; }
			public CollectionLayer Tag { get; set; }
			public int DisplayOrderNumber { get; set; }
			public string Name { get; set; }
		}
	}
}
