/*
 * Hosts a grid and a strip of Add, Remove and Replace buttons, re-raising their clicks, grid
 * double-clicks and row-deleting notices as the control's own events. Each button click is passed
 * to subscribers first, and then UpdateButtonsState runs, an empty virtual hook that subclasses
 * override to refresh button enablement. Pressing Delete with rows selected takes the same path as
 * the Remove button. Dispose detaches the handlers before clearing and disposing the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls
{
	public class AMDataGridViewWithoutOrderButtons : UserControl, IDisposable
	{
		/// <summary>
		/// Backing value for RemoveLabelCount; subclasses that write it directly leave
		/// removedItemsLabel unchanged.
		/// </summary>
		protected int removedItemCount;

		#region Public Events

		[Browsable(true)]
		[Category("Action")]
		public event EventHandler ButtonAddClick;

		public void OnButtonAddClick(EventArgs e)
		{
			if(ButtonAddClick != null)
			{
				ButtonAddClick(this, e);
			}
		}

		[Browsable(true)]
		[Category("Action")]
		public event EventHandler ButtonRemoveClick;

		public void OnButtonRemoveClick(EventArgs e)
		{
			if(ButtonRemoveClick != null)
			{
				ButtonRemoveClick(this, e);
			}
		}

		[Browsable(true)]
		[Category("Action")]
		public event EventHandler ButtonReplaceClick;

		public void OnButtonReplaceClick(EventArgs e)
		{
			if(ButtonReplaceClick != null)
			{
				ButtonReplaceClick(this, e);
			}
		}

		[Browsable(true)]
		[Category("Action")]
		public event GridViewRowCancelEventHandler UserDeletingRow;

		public void OnUserDeletingRow(GridViewRowCancelEventArgs e)
		{
			if(UserDeletingRow != null)
			{
				UserDeletingRow(this, e);
			}
		}

		[Browsable(true)]
		[Category("Action")]
		public event GridViewCellEventHandler CellDoubleClick;

		public void OnCellDoubleClick(GridViewCellEventArgs e)
		{
			if(CellDoubleClick != null)
			{
				// The grid, not this control, is passed as the sender.
				CellDoubleClick(dataGridView, e);
			}
		}
		#endregion

		#region Constructor

		public AMDataGridViewWithoutOrderButtons()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			// This wiring and the KeyDown one are done here rather than in InitializeComponent,
			// and Dispose removes both.
			dataGridView.CellDoubleClick += DataGridViewCellDoubleClick;

			dataGridView.KeyDown += DataGridViewOnKeyDown;

		}

		#endregion

		#region Event Handling

		private void DataGridViewSelectionChanged(object sender, EventArgs e)
		{
			UpdateButtonsState();
		}

		private void DataGridViewButtonAddClick(object sender, EventArgs e)
		{
			OnButtonAddClick(e);
			// Runs after subscribers so that the button state reflects whatever the handlers
			// changed in the grid.
			UpdateButtonsState();
		}

		/// <summary>
		/// Empty here; called after every button click and each grid selection change.
		/// </summary>
		protected virtual void UpdateButtonsState()
		{
		}

		private void DataGridViewButtonRemoveClick(object sender, EventArgs e)
		{
			OnButtonRemoveClick(e);
			UpdateButtonsState();
		}

		private void buttonReplace_Click(object sender, EventArgs e)
		{
			OnButtonReplaceClick(e);
			UpdateButtonsState();
		}

		private void DataGridViewCellDoubleClick(object sender, GridViewCellEventArgs e)
		{
			OnCellDoubleClick(e);
		}

		private void DataGridViewUserDeletingRow(object sender, GridViewRowCancelEventArgs e)
		{
			OnUserDeletingRow(e);
		}

		public void SetRowStyle(GridViewRowInfo rowToModify, string cellName, bool bold)
		{
			FontStyle newFontStyle = (bold ? FontStyle.Bold : FontStyle.Regular);
			// Each call builds a new Font from the grid's font with only the style changed, for
			// example bold false gives the grid font in Regular.
			rowToModify.Cells[cellName].Style.Font = new Font(dataGridView.Font, newFontStyle);
		}

		public void SetRowStyle(GridViewRowInfo rowToModify, string[] cellName, bool bold)
		{
			FontStyle newFontStyle = (bold ? FontStyle.Bold : FontStyle.Regular);
			foreach(var name in cellName)
				rowToModify.Cells[name].Style.Font = new Font(dataGridView.Font, newFontStyle);
		}

		public void ClearSelection()
		{
			dataGridView.ClearSelection();
			// Clearing the current row as well ensures no row stays current after the selection is
			// emptied.
			dataGridView.CurrentRow = null;
		}
		#endregion

		private void DataGridViewOnKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				// Delete with no selected rows does nothing, so ButtonRemoveClick is raised only
				// when there is something to remove.
				var anyRowSelected = dataGridView.SelectedRows.Any();
				if(anyRowSelected)
					DataGridViewButtonRemoveClick(sender, EventArgs.Empty);
			}
		}

		#region Class Data
		private bool disposed = false;
		private System.ComponentModel.IContainer components;

		protected Telerik.WinControls.UI.RadPanel panelMenu;
		protected System.Windows.Forms.ToolTip toolTip;
		protected Telerik.WinControls.UI.RadPanel panelGridContainer;
		protected RadGridView dataGridView;
		protected Telerik.WinControls.UI.RadButton buttonRemove;
		protected Telerik.WinControls.UI.RadButton buttonAdd;
		protected Telerik.WinControls.UI.RadLabel removedItemsLabel;
		protected Telerik.WinControls.UI.RadButton buttonReplace;

		[Browsable(true)]
		[Category("Data")]
		public object DataSource
		{
			get { return dataGridView.DataSource; }
			set { dataGridView.DataSource = value; }
		}

		[Browsable(true)]
		public GridViewRowCollection Rows => dataGridView.Rows;

		public bool EnableCodedUiForDataGrid
		{
			set { dataGridView.EnableCodedUITests = value; }
		}

		public int RemoveLabelCount
		{
			get { return removedItemCount; }
			set
			{
				// A value of 3 shows "Removed items: 3"; zero or a negative value empties the
				// label, but the value is still stored.
				removedItemsLabel.Text = value > 0 ? $"Removed items: {value}" : "";
				removedItemCount = value;
			}
		}

		[Browsable(true)]
		public GridViewColumnCollection Columns => dataGridView.Columns;

		public GridViewSelectedRowsCollection SelectedRows => dataGridView.SelectedRows;

		#endregion

		#region Disposing

		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The finalizer skips the unsubscribe and grid-disposal steps, because those are
		/// guarded by the disposing flag.
		/// </summary>
		~AMDataGridViewWithoutOrderButtons()
		{
			Dispose(false);
		}

		protected override void Dispose(bool disposing)
		{
			if(!this.disposed)
			{
				if(disposing)
				{
					// Handlers are detached before the rows are cleared, so any selection change
					// raised while clearing cannot reach UpdateButtonsState on a control being
					// torn down.
					buttonAdd.Click -= DataGridViewButtonAddClick;
					buttonRemove.Click -= DataGridViewButtonRemoveClick;
					dataGridView.UserDeletingRow -= DataGridViewUserDeletingRow;
					dataGridView.SelectionChanged -= DataGridViewSelectionChanged;
					dataGridView.CellDoubleClick -= DataGridViewCellDoubleClick;
					dataGridView.KeyDown -= DataGridViewOnKeyDown;

					dataGridView.Rows.Clear();
					// The data source is dropped before the grid itself is disposed.
					dataGridView.DataSource = null;
					dataGridView.Dispose();

					DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
				}
				if(disposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			// Set whether or not disposal ran, so a second call, including one from the finalizer,
			// skips all of it.
			disposed = true;
		}

		#endregion

		#region Designer

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelMenu = new Telerik.WinControls.UI.RadPanel();
			this.buttonReplace = new Telerik.WinControls.UI.RadButton();
			this.removedItemsLabel = new Telerik.WinControls.UI.RadLabel();
			this.buttonRemove = new Telerik.WinControls.UI.RadButton();
			this.buttonAdd = new Telerik.WinControls.UI.RadButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panelGridContainer = new Telerik.WinControls.UI.RadPanel();
			this.dataGridView = new RadGridView();
			((System.ComponentModel.ISupportInitialize)(this.panelMenu)).BeginInit();
			this.panelMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonReplace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removedItemsLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonAdd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelGridContainer)).BeginInit();
			this.panelGridContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView.MasterTemplate)).BeginInit();
			this.SuspendLayout();
			// 
			// panelMenu
			// 
			this.panelMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelMenu.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.panelMenu.Controls.Add(this.removedItemsLabel);
			this.panelMenu.Controls.Add(this.buttonReplace);
			this.panelMenu.Controls.Add(this.buttonRemove);
			this.panelMenu.Controls.Add(this.buttonAdd);
			this.panelMenu.Location = new System.Drawing.Point(0, 0);
			this.panelMenu.Margin = new System.Windows.Forms.Padding(0);
			this.panelMenu.Name = "panelMenu";
			this.panelMenu.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this.panelMenu.Size = new System.Drawing.Size(502, 23);
			this.panelMenu.TabIndex = 0;
			// 
			// buttonReplace
			// 
			this.buttonReplace.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonReplace.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
			this.buttonReplace.Location = new System.Drawing.Point(151, 1);
			this.buttonReplace.Margin = new System.Windows.Forms.Padding(0);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new System.Drawing.Size(75, 22);
			this.buttonReplace.TabIndex = 5;
			this.buttonReplace.Text = "R&eplace";
			this.buttonReplace.Click += buttonReplace_Click;
			// 
			// removedItemsLabel
			// 
			this.removedItemsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.removedItemsLabel.Location = new System.Drawing.Point(229, 4);
			this.removedItemsLabel.Name = "removedItemsLabel";
			this.removedItemsLabel.Size = new System.Drawing.Size(2, 2);
			this.removedItemsLabel.TabIndex = 4;
			// 
			// buttonRemove
			// 
			this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonRemove.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
			this.buttonRemove.Location = new System.Drawing.Point(76, 1);
			this.buttonRemove.Margin = new System.Windows.Forms.Padding(0);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(75, 22);
			this.buttonRemove.TabIndex = 3;
			this.buttonRemove.Text = "&Remove";
			this.buttonRemove.Click += DataGridViewButtonRemoveClick;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonAdd.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
			this.buttonAdd.Location = new System.Drawing.Point(1, 1);
			this.buttonAdd.Margin = new System.Windows.Forms.Padding(0);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 22);
			this.buttonAdd.TabIndex = 2;
			this.buttonAdd.Text = "&Add";
			this.buttonAdd.Click += DataGridViewButtonAddClick;
			// 
			// panelGridContainer
			// 
			this.panelGridContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelGridContainer.Controls.Add(this.dataGridView);
			this.panelGridContainer.Location = new System.Drawing.Point(0, 23);
			this.panelGridContainer.Name = "panelGridContainer";
			this.panelGridContainer.Padding = new System.Windows.Forms.Padding(1);
			this.panelGridContainer.Size = new System.Drawing.Size(502, 300);
			this.panelGridContainer.TabIndex = 6;
			// 
			// dataGridView
			// 
			this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView.Location = new System.Drawing.Point(1, 1);
			this.dataGridView.Margin = new System.Windows.Forms.Padding(0);
			// 
			// 
			// 
			this.dataGridView.MasterTemplate.AllowColumnChooser = false;
			this.dataGridView.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
			this.dataGridView.MasterTemplate.EnableAlternatingRowColor = true;
			this.dataGridView.MasterTemplate.MultiSelect = true;
			this.dataGridView.MasterTemplate.ShowRowHeaderColumn = false;
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.ReadOnly = true;
			this.dataGridView.ShowGroupPanel = false;
			this.dataGridView.ShowNoDataText = false;
			this.dataGridView.Size = new System.Drawing.Size(500, 298);
			this.dataGridView.TabIndex = 7;
			this.dataGridView.SelectionChanged += DataGridViewSelectionChanged;
			this.dataGridView.UserDeletingRow += DataGridViewUserDeletingRow;
			// 
			// AMDataGridViewWithoutOrderButtons
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.BackColor = Color.White;
			this.Controls.Add(this.panelGridContainer);
			this.Controls.Add(this.panelMenu);
			this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
			this.Name = "AMDataGridViewWithoutOrderButtons";
			this.Size = new System.Drawing.Size(530, 325);
			((System.ComponentModel.ISupportInitialize)(this.panelMenu)).EndInit();
			this.panelMenu.ResumeLayout(false);
			this.panelMenu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonReplace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removedItemsLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonAdd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelGridContainer)).EndInit();
			this.panelGridContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
