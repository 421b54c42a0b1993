/*
 * Edits a list of Target objects in a Telerik list view that shows only each target's Name, with
 * add, remove and edit buttons. The Value setter stores a clone of the given list. The handlers
 * change that clone's Items directly, then call DoBinding, which rebuilds a list of names from
 * Items and rebinds the view before Changed is raised. Rows are tied back to targets only by
 * matching names. The remove and edit buttons are enabled only while a row is selected, refreshed
 * on selection changes and clicks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using BraviDor.Data.Types;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.SettingValueControls
{
    public partial class EditableTargetListSettingValueControl : UserControl, IValueControl, IDisposable
    {

        #region -- Fields --

        /// <summary>
        /// Clone of the last list assigned to Value, or null; each edit changes its Items, the
        /// source the view is rebuilt from.
        /// </summary>
        private EditableList<Target> value;
        /// <summary>
        /// Names projected from value.Items; every DoBinding call replaces it with a new list.
        /// </summary>
        private BindingList<string> dataSource;
        private bool disposed;

        #endregion

        #region -- Constructors --
        public EditableTargetListSettingValueControl()
        {
            InitializeComponent();
            addButton.Click += AddButtonClick;
            removeButton.Click += RemoveButtonClick;
            editTargetButton.Click += EditTargetButtonClick;
            radListView.Click += RadListViewClick;
            radListView.SelectedItemChanged += RadListViewSelectedItemChanged;
            // Both buttons start disabled, since no row is selected yet.
            removeButton.Enabled = ButtonEnabler;
            editTargetButton.Enabled = ButtonEnabler;
            // Handling both the single and the multiple selection events keeps the buttons in step
            // with lasso and multi-select changes.
            radListView.SelectedItemsChanged += RadListViewSelectedItemChanged;
        }

        #endregion

        #region -- Event handlers --

        private void RadListViewSelectedItemChanged(object sender, EventArgs e)
        {
            removeButton.Enabled = ButtonEnabler;
            editTargetButton.Enabled = ButtonEnabler;
        }
        private void RadListViewClick(object sender, EventArgs e)
        {
            removeButton.Enabled = ButtonEnabler;
            editTargetButton.Enabled = ButtonEnabler;
        }

        #endregion

        #region -- Properties --


        /// <summary>
        /// True when at least one row is selected; the edit button uses it too, so it stays enabled
        /// with several rows selected and the edit handler rejects that case.
        /// </summary>
        private bool ButtonEnabler
        {
            get
            {
                return radListView.SelectedItems.Count != 0;
            }
        }

        public EditableList<Target> Value
        {
            get
            {
                if (value != null)
                {
                    // Each read rebuilds the names from value.Items and rebinds the view.
                    DoBinding();
                }
                return value;
            }
            set
            {
                radListView.Items.Clear();
                if (value != null)
                {
                    // Inside the setter, value is the passed list; the field gets its clone, and
                    // later edits change only the clone.
                    this.value = (EditableList<Target>)value.Clone();

                    // The names shown here are read from the passed list's items; the BindingList
                    // wrapper only feeds the Select projection.
                    dataSource = new BindingList<string>(new BindingList<Target>(value.Items).Select(i => i.Name).ToList());
                    radListView.DataSource = dataSource;
                }
                else
                {
                    this.value = null;
                }
            }
        }

        private void DoBinding()
        {
            dataSource = new BindingList<string>(new BindingList<Target>(value.Items).Select(i => i.Name).ToList());
            // The view's items are cleared before the new names list is bound.
            radListView.Items.Clear();
            radListView.DataSource = dataSource;
        }

        #endregion

        #region -- IValueControl interface --

        object IValueControl.Value
        {
            get { return Value; }
        }
        Type IValueControl.Type { get { return typeof(EditableList<Target>); } }
        /// <summary>
        /// Reports empty when no value was set or the value has no items.
        /// </summary>
        bool IValueControl.IsEmpty { get { return value == null || value.Items == null || value.Items.Count == 0; } }

        #endregion

        #region --- Events ---

        public event EventHandler Changed;

        #endregion

        #region --- Event Handlers ---

        public void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        private void RemoveButtonClick(object sender, EventArgs e)
        {
            if (radListView.SelectedItems.Count == 0)
            {
                RadMessageBox.Show("Select at least one item to remove.", "Remove item", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            if (RadMessageBox.Show("Are you sure you want to delete selected items?", 
                "Confirm delete", MessageBoxButtons.YesNo, 
                RadMessageIcon.Question) == DialogResult.Yes)
            {
                foreach (ListViewDataItem item in radListView.SelectedItems.ToList())
                {
                    // Rows are matched to targets by Name, and only the first target with that
                    // name is removed, so for A, B, B with one B row selected only the first B
                    // goes.
                    value.Items.Remove(
                        value.Items.FirstOrDefault(targ => targ.Name == item.Text));
                    
                }
                // Rebinding comes before Changed, so handlers see the view already showing the
                // remaining names.
                DoBinding();
                OnChanged(e);
            }
            
        }

        public void SetModifiedStyle(bool bold)
        {
            FontStyle fontStyle = bold ? FontStyle.Bold : FontStyle.Regular;

            foreach (ListViewDataItem item in radListView.Items)
            {
                item.Font = new System.Drawing.Font(radListView.Font, fontStyle);
            }
        }

        private void AddButtonClick(object sender, EventArgs e)
        {

            var addTarDiag = new AMTargetDialog();

            if (addTarDiag.ShowDialog() == DialogResult.OK)
            {
                radListView.BeginUpdate();
                // The new name goes into the shown list and the target into value.Items; DoBinding
                // below rebuilds the names from value.Items anyway.
                dataSource.Add(addTarDiag.ReturnTarget.Name);
                value.Items.Add(addTarDiag.ReturnTarget);
                radListView.EndUpdate();
                radListView.Refresh();
 
                DoBinding();
                OnChanged(e);
            }
        }

        private void EditTargetButtonClick(object sender, EventArgs e)
        {
            if (radListView.SelectedItems.Count == 0)
            {
                RadMessageBox.Show("Select at least one item to edit.", "Edit item", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }
            else if (radListView.SelectedItems.Count > 1)
            {
                RadMessageBox.Show("Select one item to edit.", "Edit item", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            // Finds the first target whose Name equals the selected row's text; for rows A, B, C
            // with B selected the index is 1.
            int index = value.Items.FindIndex(n => n.Name == radListView.SelectedItem.Text);

            // The dialog gets a clone, so cancelling leaves the stored target unchanged.
            var editTarDiag = new AMTargetDialog((Target)value.Items[index].Clone());

            if (editTarDiag.ShowDialog() == DialogResult.OK)
            {
                radListView.BeginUpdate();
                // When no target comes back the stored one stays, yet the view is still rebuilt
                // and Changed still raised.
                if (editTarDiag.ReturnTarget != null)
                {
                    value.Items[index] = editTarDiag.ReturnTarget;
                }
                radListView.EndUpdate();
                radListView.Refresh();
                DoBinding();
                OnChanged(e);
            }

        }

        #endregion

        #region --- Methods ---


        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~EditableTargetListSettingValueControl()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Runs only on the Dispose(true) path; from the finalizer this check fails, nothing
            // runs and disposed stays false.
            if (!this.disposed && disposing)
            {
                // The list view's handlers are detached before the view is disposed.
                radListView.Click -= RadListViewClick;
                radListView.SelectedItemChanged -= RadListViewSelectedItemChanged;
                radListView.SelectedItemsChanged -= RadListViewSelectedItemChanged;
                radListView.DataSource = null;
                radListView.Dispose();

                DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
                // The buttons sit inside radPanel1, so its children are passed separately from
                // this control's own.
                DisposeMethodsClass.DisposeCollectionOfControls(this.radPanel1.Controls);
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    base.Dispose(disposing);
                    dataSource = null;
                }

                disposed = true;
            }
        }
    }
    #endregion

}
