/*
 * Lists the packages returned with global variables for one collection and shows the settings
 * editor of the package that is picked. Packages load off the UI thread when the control loads.
 * Picking a package first asks the host whether to save or cancel, then puts a new
 * PackageCollectionSettingsView into the settings panel. Edits in that editor are reported as
 * Changed unless BeginSetup is in effect. Save and Revert reach the hosted editors only while
 * IsChanged is set.
 */
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Primitives;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    public partial class CollectionPackagesSettingsView : UserControl, ICustomControl, IDisposable
    {
      #region private fields

        /// <summary>
        /// True between BeginSetup and EndSetup; while it is set, child changes neither raise
        /// Changed nor mark this view as changed.
        /// </summary>
        private bool isSetup;
        private readonly Collection collection;
        private bool disposed;

      #endregion

        public CollectionPackagesSettingsView(Collection collection) {
            InitializeComponent();
            this.collection = collection;

            Load += OnLoad;
        }

        private async void OnLoad(object sender, EventArgs eventArgs)
        {
            await SetData();
        }

        private async Task SetData() {
            // The package query and item creation run on a worker thread; after the await, the
            // items are added on the thread that raised Load.
            ListViewDataItem[] data = await Task.Run(() => UIDataController.Controller.Manager.GetPackagesWithGlobalVariables(collection)
                .Select(package => new ListViewDataItem() {Text = package.Name, Tag = package}).ToArray());

            listViewPackages.BeginUpdate();

            listViewPackages.Items.AddRange(data);
            // Starts with no package chosen. The item-change handlers are attached only after
            // this, so filling the list and clearing the selection trigger neither the save prompt
            // nor the editor swap.
            listViewPackages.SelectedItem = null;
            listViewPackages.CurrentItem = null;
            listViewPackages.CurrentItemChanging += ListViewPackagesCurrentItemChanging;
            listViewPackages.CurrentItemChanged += ListViewPackagesCurrentItemChanged;

            listViewPackages.EndUpdate();
        }

        #region interface methods
        public event EventHandler Changed;

        private void OnChanged(EventArgs e) {
            // During setup this sets IsChanged to false, so a change reported then also clears an
            // earlier true value.
            IsChanged = !isSetup;
            if (Changed != null && !isSetup)
                Changed(this, e);
        }

        public bool IsChanged { get; set; }

        public void BeginSetup() {
            isSetup = true;
        }

        public void EndSetup() {
            isSetup = false;
        }

        /// <summary>
        /// Returns at once when nothing changed; otherwise only children implementing
        /// ICustomControl are saved, and the flag is cleared afterwards.
        /// </summary>
        public void Save() {
            if (!IsChanged)
                return;

            if (panelSettings.Controls.Count > 0) {
                foreach (Control cont in panelSettings.Controls.Cast<Control>().Where(cont => cont is ICustomControl))
                    ((ICustomControl)cont).Save();
            }

            IsChanged = false;
        }

        public void Revert() {
            if (!IsChanged)
                return;

            if (panelSettings.Controls.Count > 0) {
                foreach (Control cont in panelSettings.Controls.Cast<Control>().Where(cont => cont is ICustomControl))
                    ((ICustomControl)cont).Revert();
            }

            IsChanged = false;
        }
        #endregion

        #region private methods
        private void PackageSettingsViewChanged(object sender, EventArgs e) {
            OnChanged(e);
        }
        #endregion

        #region event handlers

        private void ListViewPackagesCurrentItemChanging(object sender, ListViewItemChangingEventArgs e) {
            // The prompt goes to the grandparent control. Cancelling keeps the old package as both
            // the current item and the selection; without a parent, the switch goes ahead with no
            // prompt.
            if (Parent != null && AMSaveUtility.Utility.AskSaveOrCancel(Parent.Parent) == DialogResult.Cancel) {
                e.Cancel = true;
                listViewPackages.SelectedItem = e.OldItem;
            }
        }

        private void ListViewPackagesCurrentItemChanged(object sender, ListViewItemEventArgs e) {
            if (listViewPackages.SelectedItem != null) {

                // The new editor is built and subscribed before the old ones are removed, and each
                // old editor is unsubscribed before it is disposed.
                PackageCollectionSettingsView view = AMControlsFactory.CreatePackageCollectionSettingsView(
                    (Package) listViewPackages.SelectedItem.Tag, collection);
                view.Changed += PackageSettingsViewChanged;

                // Each control in panelSettings is cast to PackageCollectionSettingsView, so the
                // panel must hold only those.
                foreach (PackageCollectionSettingsView control in panelSettings.Controls) {
                    control.Changed -= PackageSettingsViewChanged;
                    control.Dispose();
                }

                panelSettings.Controls.Clear();
                panelSettings.Controls.Add(view);
            }
        }

        #endregion

        #region disposing

        /// <summary>
        /// Explicit interface implementation: disposing through IDisposable runs the managed
        /// cleanup and suppresses the finalizer.
        /// </summary>
        void IDisposable.Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CollectionPackagesSettingsView() {
            Dispose(false);
        }

        /// <summary>
        /// The handler removal and control disposal run only on the explicit dispose path; the disposed
        /// flag stops a second pass.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (!disposed) {
                if (disposing) {
                    // ReSharper disable once DelegateSubtraction
                    Load -= OnLoad;
                    listViewPackages.CurrentItemChanging -= ListViewPackagesCurrentItemChanging;
                    listViewPackages.CurrentItemChanged -= ListViewPackagesCurrentItemChanged;
                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);
                }

                if (disposing && components != null) {
                    components.Dispose();
                }

                base.Dispose(disposing);
            }

            disposed = true;
        }

        #endregion
    }
}
