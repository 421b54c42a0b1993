/*
 * Keeps a newest-first list of notification actions in a pop-out form opened from an owner
 * control, and reports the unread count to the notifications menu controller. Worker threads call
 * AddNewNotification and UpdateAction, which marshal onto the UI thread and then recount unread
 * items. The two buttons change every listed item at once, then push the new count and button
 * state. On deactivation the form restores the owner's saved back colour and raises ClickOutside.
 */
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.ListControls;
using BraviDor.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Linq;
using AM.Data.WellKnown;
using AM.Data.Entities;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMDialogs
{
    /// <summary>
    /// Displays user's notifications.
    /// </summary>
    public partial class NotificationsForm : RadForm
    {

	    private readonly Control _menuOwner;
	    /// <summary>
	    /// Read from the owner once in the constructor and written back on deactivation, so any
	    /// colour set on the owner while the menu is open is undone.
	    /// </summary>
	    private readonly Color _menuOwnerBackColor;
	    private int _notificationCount;
        private readonly BindingList<INotificationAction> _dataSource;

        #region Constructor

        public NotificationsForm()
        {
            InitializeComponent();          
        }
        /// <summary>
        /// Only this constructor creates the binding list; every other member here reads
        /// _dataSource.
        /// </summary>
        public NotificationsForm(Control menuOwner) : this()
        {
	    _dataSource = new BindingList<INotificationAction>();
	    _notificationCount = 0;
            _menuOwner = menuOwner;
            listViewNotifications.DataSource = _dataSource ;
            _menuOwnerBackColor = menuOwner.BackColor;
            Deactivate += PopOutMenuFormDeactivate;
            // With the designer's 233x324 client size, the list becomes 233x330 and each item 245
            // wide by 10 tall.
            listViewNotifications.Size = new Size(ClientSize.Width, ClientSize.Height + 6);
            listViewNotifications.ItemSize = new Size(ClientSize.Width + 12, 10);
            // Lets each tile take its own height instead of the 10 set in ItemSize.
            listViewNotifications.AllowArbitraryItemHeight = true;
            listViewNotifications.ItemSpacing = 1;
            listViewNotifications.EnableKineticScrolling = true;
            listViewNotifications.ListViewElement.ViewElement.ViewElement.Margin = new Padding(0, 0, 0, 0);
            listViewNotifications.ListViewElement.ViewElement.Orientation = Orientation.Vertical;
            // The handle is made now, on the UI thread, so that InvokeRequired marshals the adds
            // and updates of worker threads even before the menu is first shown.
            CreateHandle();
        }
        #endregion Constructor

        #region Notification Update and Add


        /// <summary>
        /// Updates the notification in the list to show latest data on the tile.
        /// </summary>
        /// <param name="action">Notification to update</param>
        public void UpdateAction(INotificationAction action)
        {
            if (action == null)
            {
                return;
            }

            // Invoke is synchronous: the calling thread waits while this method runs again on the
            // UI thread, where InvokeRequired is false.
            if (this.InvokeRequired)
            {
                UpdateNotificationCallback d = UpdateAction;
                Invoke(d, new object[] { action });
            }
            else
            {
                try
                {
                    // IndexOf finds the action by equality, so an action not already in the list
                    // is ignored.
                    var index = _dataSource.IndexOf(action);
                    if (index < 0)
                    {
                        return;
                    }

                    // ResetItem raises a change for that one position so only its tile redraws;
                    // the unread count is then recomputed because the read state may have changed.
                    _dataSource.ResetItem(index);
                    CheckUnreadItemsUpdateLabel();
                }
                catch
                {
                }
            }
        }

        public void AddNewNotification(INotificationAction action)
        {
            if (action == null)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                AddNewNotificationCallback d = AddNewNotification;
                Invoke(d, new object[] { action });
            }
            else
            {
                try
                {
                    // Inserting at index 0 keeps the newest notification at the top.
                    _dataSource.Insert(0, action);
                    CheckUnreadItemsUpdateLabel();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Delegate definition to make our code thread safe
        /// </summary>
        /// <param name="item"></param>
        private delegate void AddNewNotificationCallback(INotificationAction item);

        /// <summary>
        /// Delegate definition to make our code thread safe
        /// </summary>
        /// <param name="item"></param>
        private delegate void UpdateNotificationCallback(INotificationAction item);

       

        #endregion Notification Update and Add

        #region Events

	/// <summary>
	/// Hides this form when clicked outside it.
	/// </summary>
	private void PopOutMenuFormDeactivate(object sender, EventArgs e)
	{
		_menuOwner.BackColor = _menuOwnerBackColor;
		// ClickOutside is raised only after the colour is restored.
		OnClickOutside(e);
	}

	public event EventHandler ClickOutside;
	public void OnClickOutside(EventArgs e)
	{
		ClickOutside?.Invoke(this, e);
	}

        /// <summary>
        /// Notification item is created, assign it a new one.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event argument</param>
        private void ListViewNotifications_VisualItemCreating(object sender, ListViewVisualItemCreatingEventArgs e)
        {
            NotificationsVisualListItem visualItem = new NotificationsVisualListItem();
            // Each tile's layout comes from NotificationsVisualListItem rather than the default
            // visual item.
            e.VisualItem = visualItem;
        }

	private void CheckUnreadItemsUpdateLabel()
	{
		// Null entries are skipped; for example, three items with one already read give a count of
		// 2.
		int count = _dataSource.Count(item => item != null && !item.ItemIsRead);
		_notificationCount = count;
		NotificationsMenuController.Controller.UpdateCountLabel(_notificationCount);
	}

	private void buttonMarkAllAsRead_Click(object sender, EventArgs e)
	{
		// The snapshot list is iterated instead of the binding list itself.
		var list = _dataSource.Where(item => item != null).ToList();
		list.ForEach(itm =>
		{
			itm.ItemIsRead = true;
		});
		// ResetBindings makes the list view re-read every item so all tiles show the read state;
		// the count is set straight to 0 because every non-null item is now read.
		_dataSource.ResetBindings();
		_notificationCount = 0;
		NotificationsMenuController.Controller.UpdateCountLabel(_notificationCount);
	}

	private void buttonClearAll_Click(object sender, EventArgs e)
	{
		var list = _dataSource.Where(item => item != null).ToList();
		list.ForEach(itm =>
		{
			// Each item's Delete runs while the binding list still holds it; only afterwards is
			// the list emptied.
			itm.Delete();
		});
		_dataSource.Clear();
		_dataSource.ResetBindings();
		_notificationCount = 0;
		NotificationsMenuController.Controller.UpdateCountLabel(_notificationCount);
		NotificationsMenuController.Controller.DeleteNofiticationFiles();
		// The list is empty at this point, so both buttons end up disabled.
		DisableClearAllAndMarkAllButtons();
	}

	public void DisableClearAllAndMarkAllButtons()
	{
		// Both buttons are enabled exactly when the list holds at least one entry, null or not.
		bool enableButtons = _dataSource.Count != 0;
		this.btnClearAll.Enabled = enableButtons;
		this.btnMarkAllAsRead.Enabled = enableButtons;
	}


        #endregion Events
    }
}
