namespace BraviDor.UI.Controls {
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using BraviDor.Data;
	using AMDialogs;
	using Telerik.WinControls.UI;

	/// <summary>
	/// CollectionComputersView - List of computers in the collection with an add and remove button
	/// it is the collection-tabview for the computers in a collection
	/// </summary>
	public partial class CollectionComputersView : UserControl, ICustomControl, IDisposable {
		/// <summary>
		/// bool that indicate if all controls in the form are setting up
		/// </summary>
		private bool _isSetup;

		/// <summary>
		/// Saved group members. This list is changed only by Save or by assigning Value.
		/// </summary>
		private List<Computer> _computers;

		/// <summary>
		/// stores all Computers that must be removed from _computers
		/// </summary>
		private readonly List<Computer> _computersToRemove;

		/// <summary>
		/// stores all computers that must be added to _computers
		/// </summary>
		private readonly List<Computer> _computersToAdd;

		private bool _disposed;

		public CollectionComputersView() {
			this.InitializeComponent();
			this._computersToRemove = new List<Computer>();
			this._computersToAdd = new List<Computer>();
			// Removing items in code also raises ItemRemoved; the handler sorts each computer into
			// the pending lists.
			this.listViewComputers.ListViewControl.ItemRemoved += this.ListViewComputersItemRemoved;
		}
		/// <summary>
		/// get or sets AMCollection
		/// </summary>
		public BraviDor.Data.Types.IAMObject Collection { get; set; }

		/// <summary>
		/// get the collectionId
		/// </summary>
		public Guid CollectionId {
			get { return this.Collection.Id; }
		}

		/// <summary>
		/// set the Collection (used for binding instances)
		/// </summary>
		public List<Computer> Value {
			get { return this._computers; }
			set {
				// Setup mode keeps the rebuild from raising Changed. If the value is null, the
				// list view is left empty.
				this.BeginSetup();

				this._computers = value;


				this.listViewComputers.ListViewControl.Items.Clear();
				this._computersToRemove.Clear();
				this._computersToAdd.Clear();
				if (this._computers != null) {
					// Each list item wraps the Computer object itself, so Contains and Remove
					// compare by that object.
					this.listViewComputers.ListViewControl.Items.AddRange(this._computers.Cast<object>().Select(c => new ListViewDataItem(c)).ToArray());
				}


				this.EndSetup();
			}
		}

		#region IChangeable Members

		/// <summary>
		/// occurs when the state of any valiable changes
		/// </summary>
		public event EventHandler? Changed;

		/// <summary>
		/// fires the event Changed
		/// </summary>
		private void OnChanged(EventArgs e) {
			this.IsChanged = !this._isSetup;
			if (this.Changed != null && !this._isSetup) {
				this.Changed(this, e);
			}
		}

		/// <summary>
		/// gets or sets a bool showing if there were some changes in the control
		/// </summary>
		public bool IsChanged { get; set; }

		/// <summary>
		/// prevent kicking the events while setting up the control
		/// </summary>
		public void BeginSetup() {
			this._isSetup = true;
		}

		/// <summary>
		/// allow controls to send events
		/// </summary>
		public void EndSetup() {
			this._isSetup = false;
		}

		/// <summary>
		/// puts all changed values into datalayer
		/// </summary>
		public void Save() {
			if (this.IsChanged) {
				// Removals run before additions. Clearing CollectionId detaches the computer, and
				// each one is saved on its own by Id.
				foreach (var computer in this._computersToRemove) {
					this._computers.Remove(computer);
					computer.CollectionId = Guid.Empty;
					UI.Data.UIDataController.Controller.Manager.SaveComputer(computer.Id);
				}

				foreach (var computer in this._computersToAdd) {
					computer.CollectionId = this.CollectionId;
					UI.Data.UIDataController.Controller.Manager.SaveComputer(computer.Id);
					this._computers.Add(computer);
				}
				this._computersToRemove.Clear();
				this._computersToAdd.Clear();

				this.listViewComputers.RemoveLabelCount = 0;
				foreach (ListViewDataItem item in this.listViewComputers.ListViewControl.Items) {
					// Resets item fonts to regular; this needs a Parent to take the font from.
					item.Font = new System.Drawing.Font(this.Parent.Font, System.Drawing.FontStyle.Regular);
				}

				this.IsChanged = false;
			}
		}

		/// <summary>
		/// discards all changes made from the last save on
		/// </summary>
		public void Revert() {
			if (this.IsChanged) {
				this._computersToRemove.Clear();
				foreach (var item in this._computersToAdd.ToArray()) {
					var listItem = this.listViewComputers.ListViewControl.Items.FirstOrDefault(i => i.Value == (object)item);
					if (listItem != null) {
						this.listViewComputers.ListViewControl.Items.Remove(listItem);
					}
				}
				this._computersToAdd.Clear();

				// Rebuilt from the saved list so that computers queued for removal reappear.
				this.listViewComputers.ListViewControl.Items.Clear();
				this._computersToRemove.Clear();
				if (this._computers != null) {
					this.listViewComputers.ListViewControl.Items.AddRange(this._computers.Cast<object>().Select(c => new ListViewDataItem(c)).ToArray());
				}

				this.listViewComputers.RemoveLabelCount = 0;
				foreach (ListViewDataItem item in this.listViewComputers.ListViewControl.Items) {
					item.Font = new System.Drawing.Font(this.Parent.Font, System.Drawing.FontStyle.Regular);
				}

				this.IsChanged = false;
			}
		}

		#endregion

		private void ButtonRemoveClick(object? sender, EventArgs e) {
			if (this.listViewComputers.ListViewControl.SelectedItems.Count > 0) {
				int selectedCount = 0;
				// Computers still pending add are only un-queued; the rest are queued for removal.
				var selectedComputers = this.listViewComputers.ListViewControl.SelectedItems.Select(item => item.Value).Cast<Computer>().ToArray();

				this._computersToRemove.AddRange(selectedComputers.Where(computer => !this._computersToAdd.Contains(computer)));
				foreach (var c in selectedComputers.Where(computer => this._computersToAdd.Contains(computer))) {
					this._computersToAdd.Remove(c);
				}
				// A copy of the selection is taken, because removing items changes SelectedItems.
				foreach (var item in this.listViewComputers.ListViewControl.SelectedItems.ToArray()) {
					this.listViewComputers.ListViewControl.Items.Remove(item);
					selectedCount++;
				}
				this.listViewComputers.RemoveLabelCount += selectedCount;
				this.BroadcastChanges();
				this.OnChanged(e);
			}
		}

		private void BroadcastChanges() {
			// Broadcast failures are shown to the user, not thrown, so the local edit still
			// stands.
			try {
				AMControllers.Synchronization.SynchronizationBroadcaster broadcaster = new AMControllers.Synchronization.SynchronizationBroadcaster();
				broadcaster.BroadcastGeneralUpdate();
			} catch (Exception ex) {
				AMMessageBox.ShowErrorMessage(ex);
			}
		}

		private void ButtonAddClick(object? sender, EventArgs e) {
			// Pending edits are settled first, because reloading Value below replaces the list.
			if (AMControllers.AMSaveUtility.Utility.AskSaveOrCancel(this.Parent) == DialogResult.Cancel) {
				return;
			}

			var manageComputersDialog = new AMManageComputersDialog(this.Collection);
			manageComputersDialog.ShowDialog(this);

			// The dialog changes membership itself, so others are told and the list is reloaded
			// from the data layer.
			BroadcastChanges();
			List<Computer> updatedComputers = UI.Data.UIDataController.Controller.Environment.GetComputers(this.CollectionId);
			this.Value = updatedComputers;
		}

		/// <summary>
		/// A computer that was pending add is just dropped from that list; any other one is queued
		/// for removal.
		/// </summary>
		private void ListViewComputersItemRemoved(object? sender, ListViewItemEventArgs e) {
			var computer = (Computer)e.Item!.Value;
			if (this._computersToAdd.Contains(computer)) {
				this._computersToAdd.Remove(computer);
			}else{ 
				this._computersToRemove.Add(computer);
			}
			
			OnChanged(e);
		}


		#region IDispose
		void IDisposable.Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~CollectionComputersView() {
			Dispose(false);
		}
		#endregion
	}
}
