/*
 * Edits a list of strings in a Telerik list view with add and remove buttons, working on a private
 * clone of the list handed in. The Value setter clones the input and binds a BindingList over the
 * clone's items. The add and remove handlers change that binding list, raise Changed, then call
 * DoBinding, which copies the binding list's contents back into the clone's Items. The Value
 * getter repeats that copy before returning, so callers get the clone with current items.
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
    public partial class EditableListSettingValueControl : UserControl, IValueControl, IDisposable
    {

        #region -- Fields --

        /// <summary>
        /// Clone of the last list assigned to Value, or null when null was assigned or nothing has
        /// been set.
        /// </summary>
        private EditableList<string> value;
        /// <summary>
        /// Holds the items the view shows and is the source DoBinding copies from; the add and
        /// remove handlers change only this list.
        /// </summary>
        private BindingList<string> dataSource;
        private bool disposed;

        #endregion

        #region -- Constructors --
        public EditableListSettingValueControl()
        {
            InitializeComponent();
        }

        #endregion

        #region -- Properties --

        public EditableList<string> Value
        {
            get
            {
                
                if (value != null)
                {
                    // Each read copies the shown items into value.Items first, so the returned
                    // clone matches the view.
                    DoBinding();
                }
                return value;
                
            }
            set
            {
                radListView.Items.Clear();
                if (value != null)
                {
                    // The clone is stored and the binding list below wraps the clone's Items,
                    // so removals and additions never reach the caller's list.
                    this.value = (EditableList<string>) value.Clone();
                    dataSource = new BindingList<string>(this.value.Items);
                    radListView.DataSource = dataSource;
                }
                else
                {
                    this.value = null;
                }
            }
        }

        /// <summary>
        /// Replaces value.Items with a new List copied from the binding list. After the first call
        /// the binding list no longer wraps value.Items, so later edits reach value.Items only
        /// through this copy.
        /// </summary>
        private void DoBinding()
        {
            
            value.Items = dataSource.ToList();
            
        }

        #endregion

        #region -- IValueControl interface --

        object IValueControl.Value
        {
            get { return Value; }
        }
        Type IValueControl.Type { get { return typeof (EditableList<string>);} }
        /// <summary>
        /// Reports empty when no value was set or the list has no items.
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
                // Takes a snapshot of the selection because removing bound items changes
                // SelectedItems while the loop runs.
                foreach (ListViewDataItem item in radListView.SelectedItems.ToList())
                {
                    var selItem = (string)item.DataBoundItem;
                    // Remove drops the first equal string, so for [a, b, a] with the last a
                    // selected the result is [b, a].
                    dataSource.Remove(selItem);
                }
                // Changed fires before DoBinding, but handlers reading Value still get current
                // items because the getter runs DoBinding itself.
                OnChanged(e);
                DoBinding();
            }
        }

        public void SetModifiedStyle(bool bold)
        {
            FontStyle fontStyle = bold ? FontStyle.Bold : FontStyle.Regular;

            foreach (ListViewDataItem item in radListView.Items)
            {
                // Builds a new Font from the list view's font for each row; only rows present at
                // this call get the style.
                item.Font = new System.Drawing.Font(radListView.Font, fontStyle);
            }
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            
            var inputDialog = new AMTextInputDialog() { Text = "Add item to list" };

            if (inputDialog.ShowDialog() == DialogResult.OK)
            {
                // The returned string is added as given, with no check for empty or repeated text.
                string addItem = inputDialog.ReturnString;  
                try
                {
                    // EndUpdate sits in finally so the view resumes drawing even when Add throws.
                    radListView.BeginUpdate();
                    dataSource.Add(addItem);
                }
                catch (InvalidOperationException except)
                {
                    RadMessageBox.Show(except.ToString(), "Invalid operation exception", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                finally 
                {
                    radListView.EndUpdate();
                    radListView.Refresh();
                }
                // Runs after the catch too, so Changed is raised even when Add failed with
                // InvalidOperationException.
                OnChanged(e);
                DoBinding();
            }
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Explicit IDisposable re-implementation that runs managed cleanup and then stops the
        /// finalizer from calling Dispose(false).
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~EditableListSettingValueControl()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated calls do nothing.
            if (!this.disposed)
            {

                if (disposing)
                {
                    // Clearing the listbox first
                    radListView.Items.Clear();
                    // Detaches the binding list before the view is disposed.
                    radListView.DataSource = null;
                    radListView.Dispose();

                    // The remaining child controls go to DisposeMethodsClass; components holds the
                    // tooltip.
                    DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);

                    if (components != null)
                    {
                        components.Dispose();
                    }
                    // Base disposal and child control cleanup run only on explicit Dispose.
                    base.Dispose(disposing);

                }

                // Also set on the finalizer path, where setting this flag is the only step that
                // runs.
                disposed = true;
            }
        }

        #endregion

    }
}
