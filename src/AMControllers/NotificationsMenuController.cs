using System;
using System.Windows;
using System.Windows.Forms;
using System.Globalization;
using BraviDor.Data;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Point = System.Drawing.Point;

namespace BraviDor.UI.Controls.AMControllers
{
    /// <summary>
    /// Singleton that owns the notifications pop-out and the unread counter label.
    /// </summary>
    internal sealed class NotificationsMenuController
    {
        private static NotificationsMenuController? _controller;
        private NotificationsForm? _notificationsMenu;
        private Control? _notificationsButton;
        private IWin32Window? _mainWindow;
        private RadLabel? _notificationLabel;
        private delegate void UpdateCountLabelCallback(int unreadItemsCount);

        private NotificationsMenuController()
        {
        }

        public static NotificationsMenuController Controller => _controller ?? (_controller = new NotificationsMenuController());

        /// <summary>
        /// LoadMenu has to run first, since _notificationsMenu is created there.
        /// </summary>
        public async void AddCommand(INotificationAction item)
        {
            AttachEvents(item);
            // The menu is updated on a worker thread, so NotificationsForm has to marshal to the
            // UI thread itself.
            await System.Threading.Tasks.Task.Run(
                () =>
                {
                    _notificationsMenu.AddNewNotification(item);
                });
        }

        public async void UpdateItem(INotificationAction item)
        {
            await System.Threading.Tasks.Task.Run(
                () =>
                {
                    _notificationsMenu.UpdateAction(item);
                });
        }

        /// <summary>
        /// Can be called from any thread; off the UI thread it re-posts itself with BeginInvoke
        /// without waiting.
        /// </summary>
        public void UpdateCountLabel(int unreadItemsCount)
        {
            if (_notificationLabel.InvokeRequired)
            {
                var d = new UpdateCountLabelCallback(UpdateCountLabel);
                _notificationLabel.BeginInvoke(d, new object[] { unreadItemsCount });
            }
            else
            {
                // With zero unread items the text is still set but the label is hidden.
                if (unreadItemsCount > 0)
                {
                    _notificationLabel.Visible = true;
                    _notificationLabel.Text = unreadItemsCount.ToString(CultureInfo.InvariantCulture); 
                }
                else
                {
                    _notificationLabel.Visible = false;
                    _notificationLabel.Text = unreadItemsCount.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        public async void DeleteNofiticationFiles()
        {
            await System.Threading.Tasks.Task.Run(
                () =>
                {
                    // Deletes the whole folder recursively and creates it again empty.
                    var d = new System.IO.DirectoryInfo(System.IO.Path.Combine(UIDataController.Controller.Environment.Path, "monitoring", "Notifications"));
                    d.Delete(true);
                    d.Create();
                });
        }

        /// <summary>
        /// Returns a Task so OnFinish can await the write; errors are shown, not thrown.
        /// </summary>
        public async System.Threading.Tasks.Task SaveNotificationToXml(INotificationAction notificationAction)
        {
            try
            {
                await System.Threading.Tasks.Task.Run(
                    () =>
                    {
                        UIDataController.Controller.Manager.SaveNotificationToXml(notificationAction);
                    });
            }
            catch (Exception e)
            {
                AMMessageBox.ShowErrorMessage(e);
            }
        }

        public async void EditFileAsRead(INotificationAction notificationAction)
        {
            await System.Threading.Tasks.Task.Run(
                () =>
                {
                    UIDataController.Controller.Manager.EditFileAsRead(notificationAction);
                });
        }

        private void LoadNotificationsMenu()
        {
            _notificationsMenu = new NotificationsForm(_notificationsButton);
            _notificationsMenu.ClickOutside += NotificationsMenuClickOutside;

            var actions = UIDataController.Controller.Manager.ReadNotificationFiles();

            foreach (var action in actions)
            {
                AttachEvents(action);
                _notificationsMenu.AddNewNotification(action);
            }
        }

        public void LoadMenu(Control notificationsControl, RadLabel notificationLabel, IWin32Window mainWindow)
        {
            _mainWindow = mainWindow;
            _notificationsButton = notificationsControl;
            _notificationsButton.Click += NotificationsButtonClick;

            _notificationLabel = notificationLabel;
            LoadNotificationsMenu();
        }

        private void CalculateLocation()
        {
            // Screen coordinates place the menu just below the button, 1 pixel to the right.
            var origin = _notificationsButton!.Parent.PointToScreen(_notificationsButton.Location);
            if (_notificationsMenu != null)
            {
                _notificationsMenu.Location = new Point(origin.X + 1, origin.Y + _notificationsButton.Height);
            }
        }

        private void NotificationsButtonClick(object? sender, EventArgs e)
        {
            CalculateLocation();
            try
            {
                _notificationsMenu!.Show(_mainWindow);
                // Runs after Show, so the form's own setup during Show does not turn the buttons
                // back on.
                _notificationsMenu.DisableClearAllAndMarkAllButtons();
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex);
            }
        }

        private void NotificationsMenuClickOutside(object? sender, EventArgs e)
        {
            ((Form)_mainWindow!).Activate();
            _notificationsMenu!.Hide();
        }

        public void AttachEvents(INotificationAction item)
        {
            item.HandleDisplay += OnDisplay;
            item.HandleDelete += OnDelete;

            // Actions already finished when loaded never raise finish, so no handler is attached.
            if (item.ActionIsFinished == false)
            {
                item.HandleSetFinish += OnFinish;
            }
        }

        public void OnDisplay(object? sender, EventArgs e)
        {
            if (!(sender is INotificationAction action))
            {
                return;
            }

            // Stops a second progress dialog opening for the same action.
            if (action.IsDialogShowing)
            {
                return;
            }

            var dialog = new AMProgressDialog(action.GetOutputLines(), action)
            {
                ShowIcon = false
            };
            dialog.Show(_mainWindow);
            dialog.UpdateDisplay();
        }

        public void OnDelete(object? sender, EventArgs e)
        {
            if (!(sender is INotificationAction action))
            {
                return;
            }

            // Unsubscribing lets deleted actions be collected and stops later events from firing.
            action.HandleDisplay -= OnDisplay;
            action.HandleSetFinish -= OnFinish;
            action.HandleDelete -= OnDelete;
        }

        /// <summary>
        /// Refreshes the item in the menu, then saves its finished state to XML.
        /// </summary>
        public async void OnFinish(object? sender, EventArgs e)
        {
            if (!(sender is INotificationAction action))
            {
                return;
            }
            Controller.UpdateItem(action);
            await Controller.SaveNotificationToXml(action);
        }
    }
}
