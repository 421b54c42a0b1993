/*
 * Singleton that builds the pop-out settings menu and routes its items to the menu controller, the
 * blueprint wizards and lock removal. LoadMenu must run before any click, because it sets the main
 * window and settings control that the handlers use. The automatic dashboard refresh item flips a
 * user setting and rewrites its own text. Blueprint import switches automatic refresh off while
 * the wizard runs and restores the saved value afterwards.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Controls.AMWizards;
using Point = System.Drawing.Point;

namespace BraviDor.UI.Controls.AMControllers
{
    using Properties = BraviDor.UI.Data.Properties;

    public class AMSettingsMenuController
    {
        private static AMSettingsMenuController? _controller;
        private PopOutMenuForm? _settingsMenu;
        private Control? _settingsControl;
        private IWin32Window? _mainWindow;
        private PopOutMenuItem? _dashboardRefreshMenuItem;

        /// <summary>
        /// Each call adds another Click subscription to the control and builds a new menu.
        /// </summary>
        public void LoadMenu(Control settingsControl,  IWin32Window mainWindow)
        {
            _mainWindow = mainWindow;
            _settingsControl = settingsControl;
            settingsControl.Click += SettingsControlClick;
            LoadSettingsMenu();
        }

        public static AMSettingsMenuController Controller => _controller ?? (_controller = new AMSettingsMenuController());

        private void LoadSettingsMenu()
        {
            // The menu is anchored to the settings control and is 180 wide. Items appear in the
            // order they are added below.
            _settingsMenu = new PopOutMenuForm(_settingsControl!)
            {
                Width = 180
            };
            _settingsMenu.ClickOutside += SettingsMenuClickOutside;

            var pluginSettingsMenuItem = new PopOutMenuItem
            {
                Text = "Environment Default Settings"
            };
            pluginSettingsMenuItem.Click += PluginSettingsMenuItemClick;
            _settingsMenu.Items.Add(pluginSettingsMenuItem);

            var blueprintExportItem = new PopOutMenuItem
            {
                Text = "Blueprint Export"
            };
            blueprintExportItem.Click += BlueprintExportOnClick;
            _settingsMenu.Items.Add(blueprintExportItem);

            var blueprintImportItem = new PopOutMenuItem
            {
                Text = "Blueprint Import"
            };
            blueprintImportItem.Click += BlueprintImportOnClick;
            _settingsMenu.Items.Add(blueprintImportItem);

            var blueprintEditItem = new PopOutMenuItem
            {
                Text = "Blueprint Editor"
            };
            blueprintEditItem.Click += BlueprintEditOnClick;
            _settingsMenu.Items.Add(blueprintEditItem);

            var auditingMenuItem = new PopOutMenuItem
            {
                Text = "Auditing"
            };
            auditingMenuItem.Click += AuditingMenuItemOnClick;
            _settingsMenu.Items.Add(auditingMenuItem);

            // Kept in a field so the toggle handler can rewrite its text; it reads "Disable
            // Automatic Refresh" while refresh is on.
            _dashboardRefreshMenuItem = new PopOutMenuItem
            {
                Text = $@"{(Properties.Settings.Default.AutoDashboardRefresh ? 
                    "Disable" : 
                    "Enable")} Automatic Refresh"
            };
            _dashboardRefreshMenuItem.Click += DashboardRefreshMenuItemOnClick;
            _settingsMenu.Items.Add(_dashboardRefreshMenuItem);

            var resetMyLocks = new PopOutMenuItem
            {
                Text="Reset My Locks"
            };
            resetMyLocks.Click += ResetMyLocksMenuItemOnClick;
            _settingsMenu.Items.Add(resetMyLocks);

            var resetAllLocks = new PopOutMenuItem
            {
                Text = "Reset All Locks"
            };
            resetAllLocks.Click += ResetAllLocksMenuItemOnClick;
            _settingsMenu.Items.Add(resetAllLocks);
        }

        private void PluginSettingsMenuItemClick(object? sender, EventArgs e)
        {
            AMMenuController.Controller.ShowUntaggedContents(AMControllerInterfaces.UntaggedItems.Plugins);
        }

        private void DashboardRefreshMenuItemOnClick(object? sender, EventArgs eventArgs)
        {
            // Flipping true to false sets the text to "Enable automatic refresh". The active
            // dashboard, if one exists, is told so it can start or stop refreshing.
            Properties.Settings.Default.AutoDashboardRefresh = !Properties.Settings.Default.AutoDashboardRefresh;
            _dashboardRefreshMenuItem.Text = $@"{(Properties.Settings.Default.AutoDashboardRefresh ? "Disable" : "Enable")} automatic refresh";

            DashboardControl.ActiveDashboardControl?.OnRefreshEnabledStateChanged();
        }

        private void AuditingMenuItemOnClick(object? sender, EventArgs eventArgs)
        {
            AMMenuController.Controller.ShowUntaggedContents(AMControllerInterfaces.UntaggedItems.Auditing);
        }

        private void BlueprintExportOnClick(object? sender, EventArgs eventArgs)
        {
            ShowBlueprintWizard(AMControlsFactory.CreateBlueprintExportWizardController());
        }

        private void BlueprintEditOnClick(object? sender, EventArgs eventArgs)
        {
            ShowBlueprintWizard(AMControlsFactory.CreateBlueprintEditorController());
        }

        /// <summary>
        /// async void, because an event handler cannot return a Task; errors after an await are
        /// caught and shown here.
        /// </summary>
        private async void BlueprintImportOnClick(object? sender, EventArgs eventArgs)
        {
            // The current value is saved and refresh turned off before the wizard opens. The
            // finally block restores it even if the refresh or broadcast throws.
            var currentDashboardRefresh = Properties.Settings.Default.AutoDashboardRefresh;
            Properties.Settings.Default.AutoDashboardRefresh = false;
            DashboardControl.ActiveDashboardControl?.OnRefreshEnabledStateChanged();

            var importWizardController = AMControlsFactory.CreateBlueprintImportWizardController();
            // ShowBlueprintWizard reports its own errors, so the wizard's DialogResult is read
            // even after a failure.
            ShowBlueprintWizard(importWizardController);

            try
            {
                if (importWizardController.DialogResult == DialogResult.OK)
                {
                    // The environment is reloaded before other clients are told about the import.
                    await AMMenuController.Controller.RefreshEnvironment();

                    var updater = new Synchronization.SynchronizationBroadcaster();

                    await updater.BroadcastGeneralUpdate();
                }
            }
            catch (Exception e)
            {
                AMMessageBox.ShowErrorMessage(e);
            }
            finally
            {
                Properties.Settings.Default.AutoDashboardRefresh = currentDashboardRefresh;
                DashboardControl.ActiveDashboardControl?.OnRefreshEnabledStateChanged();
            }
        }

        /// <summary>
        /// The parent window is set before showing the wizard; any exception is shown in a message
        /// box instead of propagating.
        /// </summary>
        private void ShowBlueprintWizard(IWizardController wizardController)
        {
            try
            {
                wizardController.WizardParentWindow = _mainWindow;
                wizardController.ShowWizard();
            }
            catch (Exception e)
            {
                AMMessageBox.ShowErrorMessage(e);
            }
        }

        /// <summary>
        /// Both lock items pass straight to the data controller without confirmation.
        /// </summary>
        private void ResetAllLocksMenuItemOnClick(object? sender, EventArgs eventArgs)
        {
            AMMenuController.DataController.RemoveAllLocks();
        }

        private void ResetMyLocksMenuItemOnClick(object? sender, EventArgs eventArgs)
        {
            AMMenuController.DataController.RemoveMyLocks();
        }

        private void SettingsControlClick(object? sender, EventArgs e)
        {
            // Uses the menu and window stored by LoadMenu.
            _settingsMenu.Show(_mainWindow);
        }

        /// <summary>
        /// The main window passed to LoadMenu must be a Form, because it is cast and activated
        /// before the menu hides.
        /// </summary>
        private void SettingsMenuClickOutside(object? sender, EventArgs e)
        {
            ((Form)_mainWindow!).Activate();
            _settingsMenu.Hide();
        }
    }
}
