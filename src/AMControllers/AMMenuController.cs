/*
 * Runs the main window's navigation as one shared controller. It builds the navigation tree from
 * the menu reader, builds the matching view in the content panel when an item is selected, and
 * wires the refresh, save, undo and help buttons. RegisterWindow must run before anything else,
 * because it captures the window's panels and buttons into fields that nearly every other member
 * reads; ShowMenu then fills the tree. A selection passes through ShowContent(item), which updates
 * the metadata and action-menu controllers, then through ShowContentAsync into the content-type
 * switch, which disposes the old view, requests a lock where one is needed and adds the new view.
 * Lock results from the data manager decide whether the content panel and the save state are
 * enabled, and the Edit and Delete wrappers turn a lock conflict into a message and a false
 * result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Exceptions;
using BraviDor.Data.FileLocking;
using BraviDor.Data.Types;
using BraviDor.Data.VersionObservers;
using BraviDor.Licensing.AMLicenseReader.Exceptions;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMContextMenus.Commands.PackageCommands;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.UserTargetedLayer_controls;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls.UI;
using Resources = BraviDor.UI.Controls.Properties.Resources;
using AMMenuItem = BraviDor.UI.Data.AMMenuItem;

namespace BraviDor.UI.Controls.AMControllers
{
    /// <summary>
    /// One instance is shared through the static Controller and DataController accessors. The
    /// constructor is private, so no other code can create a second one.
    /// </summary>
    public class AMMenuController : IAMDataController
    {

        /// <summary>
        /// Created on the first read of Controller or DataController. Both accessors return this
        /// same object.
        /// </summary>
        private static AMMenuController _instance;
       
        /// <summary>
        /// Static, but assigned in the constructor, so it exists only once the instance has been
        /// created. The Edit methods notify it after a successful save.
        /// </summary>
        private static VersionObservable _versionObservable;

        /// <summary>
        /// Created by the NavigationsMenu getter on first use. ShowContentAsync reads this field
        /// directly, so NavigationsMenu must have been read before it runs.
        /// </summary>
        private INavigationMenu _navigationMenu;
        private Control _menuControl;
        private Control _contentControl;
        private Control _destinationControl;
        /// <summary>
        /// Static so that GetStatusLabel can return it without an instance. It stays null until
        /// RegisterWindow receives an IAMMenuContainer.
        /// </summary>
        private static RadLabelElement _lblStatusInfo;
        private static RadLabel _dashboardMultipleSelectionLabel;
        private Control _saveControl;
        private Control _undoControl;
        private Control _settingsControl;
        private Control _notificationsControl;
        private RadLabel _notificationsLabel;
        private Control _helpControl;
        private Control _refreshEnvironmentControl;
        private Control _loadingControl;
        private PopOutMenuForm _helpMenu;
        private IWin32Window _mainWindow;
        /// <summary>
        /// Set by RefreshEnvironment. It is cleared in ShowContent's finally block, or by
        /// RefreshEnvironment itself when no view gets shown or an exception escapes.
        /// </summary>
        private bool _isRefreshInProgress;
        private AMMenu _menu;
        /// <summary>
        /// Starts as a failed lock, so RemoveMyLocks leaves the panel alone until RequestLock has
        /// stored a message whose setting is LockReadOk.
        /// </summary>
        private FileLockMessage _latestFileLockMessage = FileLockMessage.ForeignLock(TimeSpan.FromMinutes(1), String.Empty, FileLockMessageEnumeration.LockRequestFailed);
        /// <summary>
        /// Reached only through the lazy accessors. Each construction resets
        /// PackageLastViewSettings to false.
        /// </summary>
        private AMMenuController()
        {
            _versionObservable = new VersionObservable();
            PackageLastViewSettings = false;
        }

        public static bool PackageLastViewSettings { get; set; }

        private delegate Task DisplayContent(string contentType, object tag);

        /// <summary>
        /// Caches the root menu. A new AMMenuReader builds it when the cache is null or holds no
        /// items, so an empty menu is read again on every access. RefreshMenu sets _menu to null to
        /// force a fresh read. The reader is disposed straight after CreateRootMenu.
        /// </summary>
        private AMMenu Menu
        {
            get
            {
                if (_menu != null && _menu.Items.Any()) return _menu;
                using (var reader = new AMMenuReader())
                {
                    _menu = reader.CreateRootMenu();
                }

                return _menu;
            }
        }

        /// <summary>
        /// Flattens the tree depth-first, each parent before its children, into a new list on every
        /// read, so later changes to Menu show up on the next read. Example: root A with children B
        /// and C, where B has child D, yields A, B, D, C.
        /// </summary>
        private IEnumerable<AMMenuItem> MenuItems
        {
            get
            {
                var items = new List<AMMenuItem>();
                if (!Menu.Items.Any()) return items;

                foreach (var item in Menu.Items)
                {
                    GetAllMenuItems(items, item);
                }

                return items;
            }
        }

        /// <summary>
        /// Creates the instance lazily. DataController below returns the same object, typed as the
        /// interface.
        /// </summary>
        public static AMMenuController Controller => _instance ?? (_instance = new AMMenuController());

        public AMStatusBarControl StatusBar { get; private set; }

        public static IAMDataController DataController => _instance ?? (_instance = new AMMenuController());

        public AMMenuItem CurrentMenuItem { get; private set; }

        public AMMenuItem GetSelectedMenuItem()
        {
            // Reading NavigationsMenu can create the tree control and add it to _menuControl, so
            // the menu panel must already be registered.
            return NavigationsMenu.SelectedItem;
        }

        private INavigationMenu NavigationsMenu
        {
            get
            {
                if (_navigationMenu != null) return _navigationMenu;
                // The tree is created on first use and added to the registered menu panel. Later
                // reads return the same control.
                _navigationMenu = AMControlsFactory.CreateNavigationMenu();
                _menuControl.Controls.Add((Control)_navigationMenu);

                return _navigationMenu;
            }
        }

        /// <summary>
        /// Picks a removal command by the exact runtime type of the item's Tag. A subclass of these
        /// types matches no branch, and a null or unknown tag does nothing.
        /// </summary>
        public async Task DeleteItem(AMMenuItem item)
        {
            var item1 = item.Tag;
            if (item1 == null) return;

            AMMenuAbstractCommand command = null;
            if (item1.GetType() == typeof(Collection))
            {
                command = new AMMenuRemoveCollectionCommand((Collection)item1);
            }
            else if (item1.GetType() == typeof(Layer))
            {
                command = new AMMenuRemoveLayerCommand((Layer)item1);
            }
            else if (item1.GetType() == typeof(Package))
            {
                command = new AMMenuRemovePackageCommand((Package)item1);
            }
            else if (item1.GetType() == typeof(PackageCategory))
            {
                command = new AMMenuRemovePackageCategoryCommand((PackageCategory)item1);
            }
            else if (item1.GetType() == typeof(UserTargetedLayer))
            {
                command = new AMMenuRemoveUserTargetedLayerCommand((UserTargetedLayer)item1);
            }

            if(command != null) await command.Execute();
        }

        /// <summary>
        /// Returns null until RegisterWindow has received an IAMMenuContainer.
        /// </summary>
        public static RadLabelElement GetStatusLabel()
        {
            return _lblStatusInfo;
        }

        public static RadLabel GetMultipleSelectionLabel()
        {
            return _dashboardMultipleSelectionLabel;
        }

        public VersionObservable VersionObservable => _versionObservable;

        public bool IsLoading { get; set; }

        /// <summary>
        /// Disabling the content panel also disables every child view, so a locked view cannot be
        /// edited.
        /// </summary>
        public void LockContentsPanel(bool locked)
        {
            _contentControl.Enabled = !locked;
        }

        /// <summary>
        /// Matches on IdentificationKey against id.ToString(), the lowercase hyphenated Guid form,
        /// so keys must be stored in that form. The item leaves the visible tree first, then the
        /// menu model, and whatever the tree now reports as selected is shown again.
        /// </summary>
        public async Task RemoveMenuItem(Guid id)
        {
            var itemToBeRemoved = MenuItems.FirstOrDefault(i => i.IdentificationKey == id.ToString());
            if (itemToBeRemoved == null) return;

            NavigationsMenu.RemoveItemFromMenu(itemToBeRemoved);

            // Only sub-items are searched, so a match that is itself a root item stays in
            // Menu.Items.
            Menu.Items.ForEach(rootItem => RemoveItem(rootItem, itemToBeRemoved));

            await SelectItem(GetSelectedMenuItem());
        }

        /// <summary>
        /// Updates the model title and the tree text. It then hands the current view's command
        /// provider to the action menu again and rebuilds the breadcrumb, so both show the new
        /// name.
        /// </summary>
        public void ChangeMenuItemText(Guid id, string text)
        {
            var menuItem = MenuItems.FirstOrDefault(i => i.IdentificationKey == id.ToString());
            if (menuItem == null) return;
            menuItem.Title = text;
            NavigationsMenu.RenameItem(menuItem, text);

            AMActionMenuController.Controller.Selected(FindContentProvider(_contentControl));

            if (_destinationControl != null) _destinationControl.Text = GetItemChainString(menuItem);
        }

        /// <summary>
        /// Alternative to RegisterWindow for hosts that are not an IAMMenuContainer.
        /// NavigationsMenu and LoadNavigationMenu add their controls to this panel.
        /// </summary>
        public void RegisterMenuControl(Control menu)
        {
            _menuControl = menu;
        }
        public void RegisterContentControl(Control content)
        {
            _contentControl = content;
        }

        /// <summary>
        /// Hooks the window's Shown, Load and FormClosing events. For an IAMMenuContainer it also
        /// captures every panel and button used later. Save and undo start disabled and are turned
        /// on by a view's Changed event. StatusBar is created only here, so the lock methods need
        /// this to have run with a container.
        /// </summary>
        public void RegisterWindow(Form window)
        {
            AMSaveUtility.Utility.RegisterWindow(window);
            _mainWindow = window;
            window.Shown += WindowShown;
            window.Load += WindowLoad;
            window.FormClosing += WindowClosing;

            if (window is IAMMenuContainer container)
            {
                _menuControl = container.MenuControl;
                _contentControl = container.ContentControl;
                _destinationControl = container.DestinationControl;
                _lblStatusInfo = container.BottomStatusStrip;
                StatusBar = new AMStatusBarControl();
                _dashboardMultipleSelectionLabel = container.MultipleSelectionLabel;
                _saveControl = container.SaveControl;
                _undoControl = container.UndoControl;
                _settingsControl = container.SettingsControl;
                _notificationsControl = container.NotificationsControl;
                _notificationsLabel = container.NotificationsLabel;
                _helpControl = container.HelpControl;
                _refreshEnvironmentControl = container.RefreshEnvironmentControl;
                _loadingControl = container.LoadingControl;
                _saveControl.Enabled = false;
                _undoControl.Enabled = false;
                _dashboardMultipleSelectionLabel.Visible = false;
                _refreshEnvironmentControl.Click += RefreshEnvironmentControlClick;
                _saveControl.Click += SaveControlOnSaveButtonClicked;
                _undoControl.Click += UndoControlOnUndoButtonClicked;
                _helpControl.Click += HelpControlOnClick;
            }
        }

        /// <summary>
        /// Throws when no environment is loaded. Otherwise it sets the window title, adds the
        /// search box and fills the tree.
        /// </summary>
        public void ShowMenu()
        {
            CheckEnvironmentIntegrity();
            LoadNavigationMenu();
        }

        /// <summary>
        /// The default new Guid() equals Guid.Empty and means "keep the current selection". The
        /// tree is rebuilt from freshly read AMMenuItem objects, so the old selection is looked up
        /// again by the Id of its tag. That finds the matching new item instead of a stale
        /// reference. A selection without an Id, such as a null tag, is passed to ShowContent as it
        /// is.
        /// </summary>
        public async Task RefreshMenu(Guid targetItemId = new Guid())
        {
            // Dropping the cache makes the Menu getter re-read the menu, so added or removed
            // objects appear.
            _menu = null;
            AMActionMenuController.Controller.Selected(null);
            CheckEnvironmentIntegrity();
            AMMetaDataController.Controller.Selected(null);
            NavigationsMenu.Refresh(Menu.Items);
            if (targetItemId == new Guid())
            {
                var currentItem = GetSelectedMenuItem();
                var guid = ((IAMObject)currentItem?.Tag)?.Id ?? Guid.Empty;
                if (guid == Guid.Empty)
                {
                    await ShowContent(currentItem);
                }
                else
                {
                    await ShowContents(guid);
                }
            }
            else
            {
                await ShowContents(targetItemId);
            }
        }

        public async Task RefreshEnvironment()
        {
            // A refresh counts as in progress until ShowContent's finally block clears the flag,
            // or until the end below when no view is shown. Clicks that arrive before then are
            // ignored.
            if (_isRefreshInProgress) return;
            try
            {
                // Shows the invisible panel while the refresh runs; the finally block hides it
                // again whether or not the refresh succeeds.
                NavigationsMenu.ShowInvisiblePanel(true);
                _isRefreshInProgress = true;
                _refreshEnvironmentControl.Enabled = false;
                // Reloads the environment data before any view is rebuilt from it.
                UIDataController.Controller.RefreshEnvironments();

                DisposeControls();
                // DisposeControls may leave children when the tree has a selection, so the whole
                // content panel is emptied here as well.
                DisposeMethodsClass.DisposeCollectionOfControls(_contentControl.Controls);
                // Untagged views have no tree item, so they are recognised by the breadcrumb text
                // ShowContent set for them: "Auditing", which equals
                // UntaggedItems.Auditing.ToString(), or the plugin settings resource text.
                if (_destinationControl.Text == UntaggedItems.Auditing.ToString())
                {
                    ShowUntaggedContents(UntaggedItems.Auditing);
                }
                else if (_destinationControl.Text == GlobalResources.AMMenuController_DestinationText_For_Plugin_Settings_View)
                {
                    ShowUntaggedContents(UntaggedItems.Plugins);
                }
                else
                {
                    await RefreshMenu();
                }
                // After the reload, corrupted data files and obsolete variable overrides are
                // reported just as at start-up.
                CheckDataErrors();
                CheckObsoleteVariableErrors();
                // A refresh that shows no view (nothing was selected, the selected item is gone,
                // or the save prompt was cancelled) never reaches ShowContent, so it ends here.
                if (_contentControl.Controls.Count == 0)
                {
                    _refreshEnvironmentControl.Enabled = true;
                    _isRefreshInProgress = false;
                }
            }
            catch (Exception)
            {
                // Re-enables the button and clears the flag so a later refresh can run, then
                // passes the exception on.
                _refreshEnvironmentControl.Enabled = true;
                _isRefreshInProgress = false;
                throw;
            }
            finally
            {
                NavigationsMenu.ShowInvisiblePanel(false);
            }
        }

        /// <summary>
        /// Hands the tree's current selection, which may be null, to the metadata controller again.
        /// </summary>
        public void RefreshMetaData()
        {
            var item = NavigationsMenu.SelectedItem;
            AMMetaDataController.Controller.Selected(item);
        }

        /// <summary>
        /// Any answer but Cancel to the save prompt goes on. The tree selection and both side
        /// panels are cleared, then the view is chosen by the enum's name, which the content switch
        /// matches as "Auditing" or "Plugins", with a null tag.
        /// </summary>
        public void ShowUntaggedContents(UntaggedItems untaggedItem)
        {
            var query = AMSaveUtility.Utility.AskSaveOrCancel(_contentControl);

            if (query == DialogResult.Cancel) return;
            NavigationsMenu.SelectItem(null);
            AMActionMenuController.Controller.Selected(null);
            AMMetaDataController.Controller.Selected(null);

            ShowContentAsync(untaggedItem.ToString(), null);
        }

        /// <summary>
        /// Clears the action menu first. ShowContent sets it to the item, and then to the new
        /// view's command provider once the view is built.
        /// </summary>
        public async Task SelectItem(AMMenuItem selectedItem)
        {
            AMActionMenuController.Controller.Selected(null);
            await ShowContent(selectedItem);
        }

        /// <summary>
        /// Dashboard items get no context menu. A null item still reaches GetCommandViews, since ?.
        /// makes the check false.
        /// </summary>
        public IList<AMMenuCommandView> GetContextMenu(AMMenuItem menuItem)
        {
            if (menuItem?.ContentType == "Dashboard") return null;

            return CommandViewStorage.GetCommandViews(menuItem);
        }

        /// <summary>
        /// Any answer other than Cancel allows navigation.
        /// </summary>
        public bool QueryIfNavigationAllowed()
        {
            var query = AMSaveUtility.Utility.AskSaveOrCancel(_contentControl);

            return query != DialogResult.Cancel;
        }

        /// <summary>
        /// An id that matches no menu item leaves the current view as it is.
        /// </summary>
        public async Task ShowContents(Guid contentsId)
        {
            var item = MenuItems.FirstOrDefault(i => i.IdentificationKey == contentsId.ToString());
            if (item == null) return;

            await ShowContent(item);
        }

        /// <summary>
        /// Selects the item in the tree even when it is null, which clears the tree selection, then
        /// stops. CurrentMenuItem changes only for a non-null item.
        /// </summary>
        private async Task ShowContent(AMMenuItem item)
        {
            await NavigationsMenu.SelectItem(item);
            if (item == null) return;

            CurrentMenuItem = item;
            AMMetaDataController.Controller.Selected(item);
            AMActionMenuController.Controller.Selected(item);

            if (_destinationControl != null) _destinationControl.Text = GetItemChainString(item);
            await ShowContentAsync(item.ContentType, item.Tag);
        }

        /// <summary>
        /// Returns a copy, so later menu changes do not show up in the returned collection.
        /// </summary>
        public ReadOnlyCollection<AMMenuItem> GetAllMenuItems()
        {
            return new ReadOnlyCollection<AMMenuItem>(MenuItems.ToList());
        }

        private Control GetTreeSearchRadTextBox()
        {
            var textbox = AMControlsFactory.CreateTreeSearchRadTextBox();
            // Every keystroke in the search box updates the tree's filter.
            textbox.TextChanged += TreeSearchRadTextBoxTextChanged;

            return textbox;
        }

        private void LoadNavigationMenu()
        {
            // The search box goes into the menu panel before the tree is brought in front of it.
            // Reading NavigationsMenu creates and adds the tree if that has not happened yet.
            var textBox = GetTreeSearchRadTextBox();
            _menuControl.Controls.Add(textBox);
            NavigationsMenu.BringToFront();
            NavigationsMenu.Populate(Menu.Items);
        }

        /// <summary>
        /// Once the main window's handle exists, the loading indicator is shown while the view is
        /// built. Before that, the indicator and the invisible panel are hidden first and the view
        /// is built without them. The cast requires the registered window to be a RadForm.
        /// </summary>
        private async Task ShowContentAsync(string contentType, object tag)
        {
            if (((RadForm)_mainWindow).IsHandleCreated)
            {
                _loadingControl.Visible = true;
                await ShowContent(contentType, tag);
                _loadingControl.Visible = false;
                _navigationMenu.ShowInvisiblePanel(false);
            }
            else
            {
                _navigationMenu.ShowInvisiblePanel(false);
                _loadingControl.Visible = false;
                await ShowContent(contentType, tag);
            }
        }

        /// <summary>
        /// Every view starts with save and undo shown but disabled and the save state enabled.
        /// Overview views hide both buttons. A content type that matches no case adds nothing.
        /// Exceptions are shown with their stack trace instead of being passed on, and the finally
        /// block always ends a running refresh.
        /// </summary>
        private async Task ShowContent(string contentType, object tag)
        {
            try
            {
                _dashboardMultipleSelectionLabel.Visible = false;
                _saveControl.Show();
                _undoControl.Show();
                SetSaveRevertButtonsEnabled(false);
                AMSaveUtility.Utility.State = new AMSaveUtilityEnabledState();
                // The old view is taken down before the new one is added, so the panel holds one
                // view and its Changed subscription is removed.
                DisposeControls();

                switch (contentType)
                {
                    case "Collections":
                        // The view is built on a thread-pool thread. The await resumes on the
                        // caller's context, so when called from the UI thread the Add runs there.
                        var collectionsView = await Task<CollectionsView>.Run(AMControlsFactory.CreateCollectionsView);
                        _contentControl.Controls.Add(collectionsView);
                        _saveControl.Hide();
                        _undoControl.Hide();
                        break;
                    case "Layers":
                        _contentControl.Controls.Add(await Task<LayersView>.Run(AMControlsFactory.CreateLayersView));
                        _saveControl.Hide();
                        _undoControl.Hide(); 
                        break;
                    case "PackageCategories":
                        _contentControl.Controls.Add(AMControlsFactory.CreatePackageCategoriesView());
                        _saveControl.Hide();
                        _undoControl.Hide();
                        break;
                    case "Collection":
                        var collection = (Collection)tag;
                        // The lock is requested before the view exists, so a failed lock has
                        // already disabled the content panel and the save state when the view
                        // appears.
                        RequestLock(collection);
                        _contentControl.Controls.Add(await Task<CollectionView>.Run(() => AMControlsFactory.CreateCollectionView(collection)));
                        break;
                    case "Filters":
                        _contentControl.Controls.Add(AMControlsFactory.CreateFilterView(UIDataController.Controller.Environment.Filters));
                        break;
                    case "Package":
                        // With no package, nothing is added and save and undo stay visible but
                        // disabled.
                        if (tag == null) break;
                        var package = (Package)tag;
                        DisplayPackageView(package);
                        break;
                    case "PackageCategory":
                        // The buttons are hidden even when there is no category to show.
                        if (tag != null)
                        {
                            var packageCategory = (PackageCategory)tag;
                            _contentControl.Controls.Add(AMControlsFactory.CreatePackageCategoryView(packageCategory));
                        }
                        _saveControl.Hide();
                        _undoControl.Hide();
                        break;
                    // A plugin item adds no view, whether or not it has a tag.
                    case "Plugin":
                        if (tag == null) break;
                        break;
                    case "Dashboard":
                        _contentControl.Controls.Add(AMControlsFactory.CreateDashBoard());
                        _saveControl.Hide();
                        _undoControl.Hide();
                        break;
                    case "Media":
                        _contentControl.Controls.Add(AMControlsFactory.CreateMediaView());
                        _saveControl.Hide();
                        _undoControl.Hide();
                        break;
                    case "Layer":
                        var layer = (Layer)tag;
                        RequestLock(layer);
                        _contentControl.Controls.Add(await Task<LayerView>.Run(() => AMControlsFactory.CreateLayerView(layer)));
                        break;
                    case "UTLs":
                        _saveControl.Hide();
                        _undoControl.Hide();
                        _contentControl.Controls.Add(AMControlsFactory.CreateUtlRootView());
                        break;
                    // No lock is requested for this view, and save and undo stay visible.
                    case "UTL":
                        var utl = (UserTargetedLayer)tag;
                        _contentControl.Controls.Add(await Task<UserTargetedLayerView>.Run(() => AMControlsFactory.CreateUserTargetedLayerView(utl)));
                        break;
                    // The buttons are shown explicitly here. The breadcrumb is set to the resource
                    // text that RefreshEnvironment compares against.
                    case "Plugins":
                        _saveControl.Show();
                        _undoControl.Show();
                        _destinationControl.Text = GlobalResources.AMMenuController_DestinationText_For_Plugin_Settings_View;
                        _contentControl.Controls.Add(AMControlsFactory.CreatePluginView());
                        break;
                    case "Auditing":
                        _saveControl.Hide();
                        _undoControl.Hide();
                        // This literal equals UntaggedItems.Auditing.ToString(), which
                        // RefreshEnvironment checks for.
                        _destinationControl.Text = @"Auditing";
                        _contentControl.Controls.Add(AMControlsFactory.CreateAuditingView());
                        break;
                }

                // Waits until IsLoading is false before subscribing, so changes made while the
                // view is loading do not turn on the save buttons.
                await WaitForLoadingIsFinished();

                // Only the panel's first control is subscribed. DisposeControls unsubscribes that
                // same control.
                if (_contentControl.Controls.Count > 0 && _contentControl.Controls[0] is ICustomControl amObject)
                {
                    amObject.Changed += ControlOnChanged;
                }

                // The dashboard gets no command provider; every other view hands the first
                // provider found in its control tree to the action menu.
                if (contentType != "Dashboard")
                {
                    var provider = FindContentProvider(_contentControl);
                    AMActionMenuController.Controller.Selected(provider);
                }
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception.Message + "\n" + exception.StackTrace);
            }
            finally
            {
                _isRefreshInProgress = false;
                _refreshEnvironmentControl.Enabled = true;
            }
        }

        /// <summary>
        /// Polls IsLoading every 100 ms on a thread-pool thread, so the UI thread stays free. It
        /// returns at once when IsLoading is already false, and it never finishes while IsLoading
        /// stays true.
        /// </summary>
        private async Task WaitForLoadingIsFinished()
        {
            await Task.Run(() =>
            {
                while (true)
                {
                    if (!IsLoading) break;
                    System.Threading.Thread.Sleep(100);
                }
            });
        }

        /// <summary>
        /// Reads the package's private variables and action items first. When old-format action
        /// items are present they are saved and read back, so the view is built from the re-read
        /// items. Errors are then checked and the lock requested before the view is added, all on
        /// the calling thread.
        /// </summary>
        private void DisplayPackageView(Package package)
        {
            UIDataController.Controller.Manager.ReadPrivateVariables(package.Id);
            UIDataController.Controller.Manager.ReadActionItems(package.Id);
            if (package.ContainsOldFormatActionItems)
            {
                UIDataController.Controller.Manager.SaveActionItems(package.Id);
                UIDataController.Controller.Manager.ReadActionItems(package.Id);
            }
            CheckDataErrors();
            RequestLock(package);
            _contentControl.Controls.Add(AMControlsFactory.CreatePackageView(package));
        }

        /// <summary>
        /// With no tree selection, the children are disposed without unsubscribing. Otherwise the
        /// first control's Changed handler is removed first. For the dashboard, its worker is
        /// stopped before the control is disposed.
        /// </summary>
        private void DisposeControls()
        {
            var item = NavigationsMenu.SelectedItem;
            if (item == null)
            {
                DisposeMethodsClass.DisposeCollectionOfControls(_contentControl.Controls);
                return;
            }
            if (_contentControl.Controls.Count > 0 && _contentControl.Controls[0] is ICustomControl selectableControl)
            {
                selectableControl.Changed -= ControlOnChanged;
            }

            if (item.ContentType == "Dashboard")
            {
                // Find with false searches only the panel's direct children, by control name.
                var dashBoard = _contentControl.Controls.Find(@"DashboardControl", false).FirstOrDefault();
                if (dashBoard is DashboardControl dashboardControl)
                {
                    dashboardControl.StopWorker();
                    _contentControl.Controls.Remove(dashboardControl);
                    dashboardControl.Dispose();
                }
            }
            DisposeMethodsClass.DisposeCollectionOfControls(_contentControl.Controls);
        }

        /// <summary>
        /// Turns the buttons on only while the save state's ToString() is "Enabled". After a failed
        /// lock has set the disabled state, edits leave save and undo off.
        /// </summary>
        private void ControlOnChanged(object sender, EventArgs eventArgs)
        {
            if (AMSaveUtility.Utility.State.ToString() == @"Enabled")
            {
                SetSaveRevertButtonsEnabled(true);
            }
        }

        /// <summary>
        /// Save and undo are always set together. The check skips the assignment when both already
        /// match.
        /// </summary>
        internal void SetSaveRevertButtonsEnabled(bool enabled)
        {
            if (_saveControl.Enabled != enabled || _undoControl.Enabled != enabled)
            {
                _saveControl.Enabled = enabled;
                _undoControl.Enabled = enabled;
            }
        }

        /// <summary>
        /// Builds the breadcrumb from the tree path. For a collection with a known event map the
        /// map's name is added: path P with map M gives "P (M)".
        /// </summary>
        private string GetItemChainString(AMMenuItem menuItem)
        {
            string chain = NavigationsMenu.ItemFullPath(menuItem);
            if (menuItem.Tag is Collection colzItem)
            {
                EventMap eventMap = UIDataController.Controller.Environment.EventMap.FirstOrDefault(em => em.Id == colzItem.EventMapId);
                if (eventMap != null)
                {
                    chain += " (" + eventMap.Name + ")";
                }
            }

            return chain;
        }

        /// <summary>
        /// Searches depth-first. Each control is checked before its descendants, and those before
        /// the next sibling. Returns the first control that provides command views, or null when
        /// none does.
        /// </summary>
        private IAMMenuCommandViewsProvider FindContentProvider(Control contentControl)
        {
            IAMMenuCommandViewsProvider provider = null;

            foreach (var control in contentControl.Controls)
            {
                if (control is IAMMenuCommandViewsProvider commandViewsProvider)
                {
                    provider = commandViewsProvider;
                    break;
                }

                provider = FindContentProvider((Control)control);
                if (provider != null) break;
            }

            return provider;
        }

        /// <summary>
        /// Removes a direct child match and stops going down that branch. Other branches are still
        /// searched, so the same item is removed wherever it appears.
        /// </summary>
        private void RemoveItem(AMMenuItem item, AMMenuItem itemToRemove)
        {
            if (item.SubItems.Contains(itemToRemove))
            {
                item.SubItems.Remove(itemToRemove);
                return;
            }

            foreach (var subItem in item.SubItems)
            {
                RemoveItem(subItem, itemToRemove);
            }
        }

        /// <summary>
        /// Adds each item before its children, giving the pre-order list that MenuItems returns.
        /// </summary>
        private static void GetAllMenuItems(List<AMMenuItem> items, AMMenuItem item)
        {
            items.Add(item);

            if (!item.SubItems.Any()) return;
            foreach (var menuItem in item.SubItems)
            {
                GetAllMenuItems(items, menuItem);
            }
        }

        private void TreeSearchRadTextBoxTextChanged(object sender, EventArgs e)
        {
            if (sender is RadTextBox textBox)
            {
                NavigationsMenu.SetFilter(textBox.Text);
            }
        }

        /// <summary>
        /// An async void handler: an exception that RefreshEnvironment passes on is raised on the
        /// UI context.
        /// </summary>
        private async void RefreshEnvironmentControlClick(object sender, EventArgs e)
        {
            await RefreshEnvironment();
        }

        /// <summary>
        /// Builds the settings, notifications and help pop-up menus once the window loads. The help
        /// menu is kept for HelpControlOnClick.
        /// </summary>
        private void WindowLoad(object sender, EventArgs e)
        {
            AMSettingsMenuController.Controller.LoadMenu(_settingsControl, _mainWindow);
            NotificationsMenuController.Controller.LoadMenu(_notificationsControl, _notificationsLabel, _mainWindow);
            _helpMenu = HelpPopoutMenu.GetHelpPopoutMenu(_helpControl, _mainWindow);
        }

        /// <summary>
        /// Settings are saved before the form closes, so the write is done before the process can
        /// end.
        /// </summary>
        private void WindowClosing(object sender, FormClosingEventArgs formClosingEventArgs)
        {
            BraviDor.UI.Data.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The buttons are disabled only after a successful save. A license failure or any other
        /// exception is shown as a message, and the buttons stay enabled so the user can retry.
        /// </summary>
        public void SaveChanges()
        {
            try
            {
                AMSaveUtility.Utility.SaveChanges(_contentControl);
                SetSaveRevertButtonsEnabled(false);
            }
            catch (NotLicensedException)
            {
                AMMessageBox.ShowErrorMessage(Messages.NotLicensedExceptionMessage);
            }
            catch (Exception exception)
            {
                Telerik.WinControls.RadMessageBox.Show(exception.Message, @"Save failed", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// After the revert there is nothing left to save, so both buttons are turned off.
        /// </summary>
        public void RevertChanges()
        {
            AMSaveUtility.Utility.RevertChanges(_contentControl);
            SetSaveRevertButtonsEnabled(false);
        }

        private void SaveControlOnSaveButtonClicked(object sender, EventArgs eventArgs)
        {
            SaveChanges();
        }

        private void UndoControlOnUndoButtonClicked(object sender, EventArgs eventArgs)
        {
            RevertChanges();
        }

        /// <summary>
        /// The full license check runs only when the grace-period check did not already warn, so at
        /// most one license warning is shown. Data checks follow.
        /// </summary>
        private void WindowShown(object sender, EventArgs e)
        {
            if (!CheckLicenseGracePeriod()) CheckLicense();
            CheckDataErrors();
            CheckObsoleteVariableErrors();
        }

        private void HelpControlOnClick(object sender, EventArgs eventArgs)
        {
            _helpMenu.Show(_mainWindow);
        }

        /// <summary>
        /// With no environment loaded, corrupted files are reported and an exception stops the
        /// caller. Otherwise the window title becomes "environment name - product title".
        /// </summary>
        private void CheckEnvironmentIntegrity()
        {
            if (UIDataController.Controller.Environment == null)
            {
                CheckDataErrors();
                throw new Exception("An error occured during reading environment data.");
            }
            if (_mainWindow is Form window)
            {
                window.Text = UIDataController.Controller.Environment != null
                    ? $@"{UIDataController.Controller.Environment.Name} - {GlobalResources.ProductTitle}"
                    : GlobalResources.ProductTitle;
            }
        }

        /// <summary>
        /// A license exception becomes a warning instead of being passed on.
        /// </summary>
        private void CheckLicense()
        {
            try
            {
                UIDataController.Controller.Manager.TryGetLicense();
            }
            catch (AmLicenseException exception)
            {
                AMMessageBox.ShowWarningMessage(exception.Message);
            }
        }

        /// <summary>
        /// Returns true only when the manager throws GracePeriodException, after showing its
        /// message.
        /// </summary>
        private bool CheckLicenseGracePeriod()
        {
            bool gracePeriodExceeded = false;
            try
            {
                UIDataController.Controller.Manager.CheckLicenseGracePeriod();
            }
            catch (GracePeriodException exception)
            {
                AMMessageBox.ShowWarningMessage(exception.Message);
                gracePeriodExceeded = true;
            }

            return gracePeriodExceeded;
        }

        /// <summary>
        /// The file list is fetched on a thread-pool thread. When it has entries, a modal error
        /// form is shown and the list returned by a second call is cleared. As async void, callers
        /// go on without waiting for it.
        /// </summary>
        private async void CheckDataErrors()
        {
            var xmlCorrupted = await Task.Run(() => UIDataController.Controller.Manager.GetCorruptedXmlFileList());
            if (xmlCorrupted != null && xmlCorrupted.Count > 0)
            {
                var errorForm = new DataLoadErrorForm();
                errorForm.ShowDialog(_mainWindow);
                errorForm.Dispose();
                UIDataController.Controller.Manager.GetCorruptedXmlFileList().Clear();
            }
        }

        private void CheckObsoleteVariableErrors()
        {
            try
            {
                // Any collection, computer or package with a non-empty obsolete override list
                // counts; a null list counts as none.
                bool obsoleteOverridesExist = UIDataController.Controller.Environment.Collections.Any(c =>
                        c.ObsoleteOverriddenVariables != null && c.ObsoleteOverriddenVariables.Count > 0)
                    || UIDataController.Controller.Environment.Computers.Any(c =>
                        c.ObsoleteOverriddenVariables != null && c.ObsoleteOverriddenVariables.Count > 0)
                    || UIDataController.Controller.Environment.Packages.Any(p =>
                        p.ObsoleteOverriddenVariables != null && p.ObsoleteOverriddenVariables.Count > 0);
                if (obsoleteOverridesExist)
                {
                    // Warns once, then deletes all obsolete overrides. Errors are shown as
                    // messages instead of being passed on.
                    AMMessageBox.ShowWarningMessage(_mainWindow, @"Obsolete variable overrides were found. These will automatically be removed.");
                    UIDataController.Controller.Manager.DeleteObsoleteOverrides();
                }
            }
            catch (NotLicensedException)
            {
                AMMessageBox.ShowErrorMessage(Messages.NotLicensedExceptionMessage);
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception.Message);
            }
        }

        /// <summary>
        /// Chooses by the exact type name. A layer gets one child per package. A collection gets
        /// its layers, each with its own packages, followed by its own packages. Example: a
        /// collection with layer L holding P1 and P2, plus package P3, gives collection → [L → [P1,
        /// P2], P3]. Other types give null.
        /// </summary>
        private static UiDtapTrackObject GetDtapTrackObject(IAMObject amObject)
        {
            var type = amObject.GetType().Name;
            switch (type)
            {
                case "Package":
                    return new UiDtapPackageTrackObject((Package)amObject)
                    {
                        Icon = (Image)Resources.package_type
                    };
                case "Layer":
                    {
                        var layer = (Layer)amObject;
                        var layerTrackObject = new UiDtapLayerTrackObject(layer)
                        {
                            Icon = (Image)Resources.layer_type
                        };

                        var packages = layer.Packages.Select(l => l.Package);
                        foreach (var package in packages)
                        {
                            layerTrackObject.ChildItems.Add(GetDtapTrackObject(package));
                        }

                        return layerTrackObject;
                    }
                case "Collection":
                    {
                        var colz = (Collection)amObject;
                        var colzTrackObject = new UiDtapCollectionTrackObject(colz)
                        {
                            Icon = (Image)Resources.collection_type
                        };

                        foreach (var layer in colz.Layers.Select(c => c.Layer))
                        {
                            colzTrackObject.ChildItems.Add(GetDtapTrackObject(layer));
                        }

                        foreach (var package in colz.Packages.Select(c => c.Package))
                        {
                            colzTrackObject.ChildItems.Add(GetDtapTrackObject(package));
                        }

                        return colzTrackObject;
                    }
            }

            return null;
        }

        /// <summary>
        /// Looks up the environment's own object with the same Id, so the tree is built from the
        /// environment's data. Returns null when the Id is not found or the type is not one of the
        /// three.
        /// </summary>
        public static UiDtapTrackObject GetDtapTrackObject(BraviDor.Data.Environment environment, IAMObject amObject)
        {
            switch (amObject)
            {
                case Package _:
                    var package = environment.Packages.FirstOrDefault(p => p.Id == amObject.Id);
                    if (package != null) return GetDtapTrackObject(package);
                    break;
                case Layer _:
                    var layer = environment.Layers.FirstOrDefault(l => l.Id == amObject.Id);
                    if (layer != null) return GetDtapTrackObject(layer);
                    break;
                case Collection _:
                    var colz = environment.Collections.FirstOrDefault(c => c.Id == amObject.Id);
                    if (colz != null) return GetDtapTrackObject(colz);
                    break;
            }

            return null;
        }

        /// <summary>
        /// Removes every lock and re-enables the panel and the save state without checking any
        /// earlier lock result.
        /// </summary>
        public void RemoveAllLocks()
        {
            UIDataController.Controller.Manager.RemoveLocks(removeAll:true);
            AMSaveUtility.Utility.State = new AMSaveUtilityEnabledState();
            StatusBar.Clear();
            Controller.LockContentsPanel(false);
        }

        /// <summary>
        /// After removing this user's locks, the panel is re-enabled only when the last lock
        /// request was LockReadOk. Otherwise it stays as it was.
        /// </summary>
        public void RemoveMyLocks()
        {
            UIDataController.Controller.Manager.RemoveLocks();
            if (_latestFileLockMessage.LockSettings == FileLockMessageEnumeration.LockReadOk)
            {
                AMSaveUtility.Utility.State = new AMSaveUtilityEnabledState();
                StatusBar.Clear();
                Controller.LockContentsPanel(false);
            }
        }

        /// <summary>
        /// The message goes to the status bar and is kept for RemoveMyLocks. Only LockRequestFailed
        /// disables the panel and the save state; any other setting enables both.
        /// </summary>
        public void RequestLock(ILockable lockableObject)
        {
            var message = UIDataController.Controller.Manager.RequestLock(lockableObject);
            StatusBar.SetStatus(message);
            _latestFileLockMessage = message;


            IAMSaveUtilityState state;
            if (message.LockSettings == FileLockMessageEnumeration.LockRequestFailed)
            {
                state = new AMSaveUtilityDisabledState();
                Controller.LockContentsPanel(true);
            }
            else
            {
                state = new AMSaveUtilityEnabledState();
                Controller.LockContentsPanel(false);
            }

            AMSaveUtility.Utility.State = state;
        }

        /// <summary>
        /// Only FileLockedException is turned into a message and a false result. Other exceptions
        /// reach the caller.
        /// </summary>
        public bool TryLockConditions(ILockable lockableObject)
        {
            var conditionsVerified = true;
            try
            {
                UIDataController.Controller.Manager.TryLockConditions(lockableObject);
            }
            catch (FileLockedException exception)
            {
                conditionsVerified = false;
                AMMessageBox.ShowErrorMessage(exception.Message);
            }

            return conditionsVerified;
        }

        /// <summary>
        /// Clears the status bar and re-enables the panel once the lock on the object is removed.
        /// </summary>
        public void RemoveLock(ILockable lockableObject)
        {
            UIDataController.Controller.Manager.RemoveLock(lockableObject);
            StatusBar.Clear();
            Controller.LockContentsPanel(false);
        }

        /// <summary>
        /// Saves the layer; false when another user holds its lock (the message is shown). A
        /// save tells the version observers, as it raises the layer's version.
        /// </summary>
        public bool EditLayer(Layer layer)
        {
            var saved = false;
            // The lambda ignores its id argument and uses the captured layer. When the manager
            // throws, saved stays false.
            RunILockableMethod(id => saved = UIDataController.Controller.Manager.EditLayer(layer), layer.Id);
            if (saved) _versionObservable.NotifyObservers();
            return saved;
        }

        /// <summary>
        /// Saves the collection; false when another user holds its lock (the message is shown). A
        /// save tells the version observers, as it raises the collection's version.
        /// </summary>
        public bool EditCollection(Collection collection)
        {
            var saved = false;
            RunILockableMethod(id => saved = UIDataController.Controller.Manager.EditCollection(collection), collection.Id);
            if (saved) _versionObservable.NotifyObservers();
            return saved;
        }

        /// <summary>
        /// Saves the package; false when another user holds its lock (the message is shown). A
        /// save tells the version observers, as it raises the package's version.
        /// </summary>
        public bool EditPackage(Package package)
        {
            var saved = false;
            RunILockableMethod(id => saved = UIDataController.Controller.Manager.EditPackage(package), package.Id);
            if (saved) _versionObservable.NotifyObservers();
            return saved;
        }

        /// <summary>
        /// Deletes the package; false when it is gone already or another user holds its lock (the
        /// message is shown).
        /// </summary>
        public bool DeletePackage(Guid packageId)
        {
            var deleted = false;
            // The id passed to the lambda is packageId itself, as RunILockableMethod forwards it
            // unchanged.
            RunILockableMethod(id => deleted = UIDataController.Controller.Manager.DeletePackage(id), packageId);
            return deleted;
        }

        /// <summary>
        /// Deletes the collection; false when it is gone already or another user holds its lock
        /// (the message is shown).
        /// </summary>
        public bool DeleteCollection(Guid collectionId)
        {
            var deleted = false;
            RunILockableMethod(id => deleted = UIDataController.Controller.Manager.DeleteCollection(id), collectionId);
            return deleted;
        }

        /// <summary>
        /// Deletes the layer; false when it is gone already or another user holds its lock (the
        /// message is shown).
        /// </summary>
        public bool DeleteLayer(Guid layerId)
        {
            var deleted = false;
            RunILockableMethod(id => deleted = UIDataController.Controller.Manager.DeleteLayer(id), layerId);
            return deleted;
        }

        /// <summary>
        /// Catches only FileLockedException, shows its message and returns false. Other exceptions
        /// reach the caller. The Edit and Delete wrappers rely on the flag set inside their lambda.
        /// </summary>
        private static bool RunILockableMethod(Action<Guid> method, Guid id)
        {
            bool successful = true;
            try
            {
                method.Invoke(id);
            }
            catch (FileLockedException exception)
            {
                successful = false;
                AMMessageBox.ShowErrorMessage(exception.Message);
            }

            return successful;
        }

    }

}
