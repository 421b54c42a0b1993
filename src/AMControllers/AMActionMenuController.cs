/*
 * Drives one shared action menu. RegisterOutcomeMenu hands in a RadListView, and each later call
 * to Selected rebuilds its items from the command views that the selected object provides. Select
 * moves itself onto the list view's UI thread and removes the old items. It then creates one group
 * per distinct category and one item per command view, and stores each view in its item's Tag.
 * Clicking an item runs the stored command, after an AD credential check for dashboard commands
 * that ask for one. RegisterOutcomeMenu must run before Enabled, EnableCommandViews, Select's
 * rebuild or Dispose, because they all use the stored list view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Licensing.AMLicenseReader.Exceptions;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Entities;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMControllers
{
    /// <summary>
    /// AM Action Menu Controller
    /// </summary>
    public class AMActionMenuController : IDisposable
    {
        /// <summary>
        /// Holds the lazily created shared instance; Dispose sets it back to null so the next
        /// Controller access builds a new one.
        /// </summary>
        private static AMActionMenuController controller;
        private RadListView _actionMenuListView;

        /// <summary>
        /// Shared font given to every item; a bold copy of it is used for group headers.
        /// </summary>
        private readonly System.Drawing.Font font = new ("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point,
            186);

        private const int ActionMenuGroupIndent = 10;

        #region Constructors

        /// <summary>
        /// Private, so instances are obtained only through Controller.
        /// </summary>
        private AMActionMenuController()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Creates the instance on first access and returns that same instance until Dispose clears
        /// it.
        /// </summary>
        public static AMActionMenuController Controller => controller ?? (controller = new AMActionMenuController());
        
        public bool Enabled
        {
            get => _actionMenuListView.Enabled;
            set => _actionMenuListView.Enabled = value;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Affects only the items currently in the list; the next Select replaces them with new
        /// items.
        /// </summary>
        public void EnableCommandViews(bool enabled)
        {
            foreach (ListViewDataItem actionMenuItem in this._actionMenuListView.Items)
            {
                actionMenuItem.Enabled = enabled;
                actionMenuItem.Font = font;
            }
        }

        #endregion

        #region Outcome Menu

        /// <summary>
        /// Stores the list view that later Select calls fill and subscribes the click and hover
        /// handlers that Dispose unsubscribes.
        /// </summary>
        public void RegisterOutcomeMenu(RadListView menu)
        {
            _actionMenuListView = menu;
            _actionMenuListView.BackgroundImageLayout = ImageLayout.Center;
            _actionMenuListView.ItemMouseClick += this.ActionMenuListViewOnItemMouseClick;
            _actionMenuListView.ItemMouseEnter += this.ActionMenuListViewOnItemMouseEnter;
            _actionMenuListView.ItemMouseLeave += this.ActionMenuListViewOnItemMouseLeave;
        }

        /// <summary>
        /// Runs the command held in the clicked item's Tag; items whose Tag is not an
        /// AMMenuCommandView do nothing.
        /// </summary>
        private async void ActionMenuListViewOnItemMouseClick(
            object sender,
            ListViewItemEventArgs e)
        {
            try
            {
                if (e.Item.Tag is AMMenuCommandView commandView)
                {
                    // The command runs when it is not a dashboard command, when it does not ask
                    // for a credential check, or when the check passes; only a failed check stops
                    // it.
                    if (commandView.Command is not IAMMenuDashboardCommand command ||
                        !command.CheckAdCredentials || AMMenuDashboardCommandExtensions.CheckAdCredentials(command))
                    {
                        // Every exception from Execute is swallowed here, so the outer handler
                        // only sees an AmLicenseException raised before execution, such as from
                        // the credential check.
                        try
                        {
                            await commandView.Command.Execute();
                        }
                        catch
                        {
                            //Catch Exception when window is closed
                        }
                    }
                }
            }
            catch (AmLicenseException exception)
            {
                // Falls back to the stored not-licensed text when the exception's message is null
                // or empty.
                AMMessageBox.ShowErrorMessage(string.IsNullOrEmpty(exception.Message)
                    ? Messages.NotLicensedExceptionMessage
                    : exception.Message);
            }
        }

        /// <summary>
        /// Undoes the highlight set in ItemMouseEnter once the pointer leaves the item.
        /// </summary>
        private void ActionMenuListViewOnItemMouseLeave(object sender, ListViewItemEventArgs e)
        {
            ListViewDataItem item = e.Item;
            if (item != null)
            {
                item.ForeColor = AMColors.FontColor();
                item.BorderColor = Color.White;
            }
        }

        private void ActionMenuListViewOnItemMouseEnter(object sender, ListViewItemEventArgs e)
        {
            ListViewDataItem item = e.Item;
            if (item != null)
            {
                item.ForeColor = AMColors.Color1();
                item.BorderColor = AMColors.Color3();
            }
        }

        /// <summary>
        /// Public entry point; the private Select also serves as the delegate target used for
        /// cross-thread calls.
        /// </summary>
        public void Selected(object selection) => this.Select(selection);

        private delegate void UpdateActionsMenu(object selection);

        /// <summary>
        /// A selection that is not an IAMMenuCommandViewsProvider, or one with no command views,
        /// leaves the menu empty.
        /// </summary>
        private void Select(object selection)
        {
            if (_actionMenuListView == null)
                return;
            
            // A call from another thread invokes this method again, synchronously, on the list
            // view's UI thread and then returns, so all list changes happen on that thread.
            if (_actionMenuListView.InvokeRequired)
            {
                UpdateActionsMenu updateCommandsMenu = this.Select;
                this._actionMenuListView.Invoke(updateCommandsMenu, selection);
                return;
            }

            _actionMenuListView.SuspendLayout();

            IAMMenuCommandViewsProvider provider = selection as IAMMenuCommandViewsProvider;

            _actionMenuListView.BeginUpdate();
            // Copies the items first, so the collection can be changed while the copy is
            // enumerated.
            List<ListViewDataItem> items = _actionMenuListView.Items.ToList();
            foreach (ListViewDataItem existingItem in items)
            {
                _actionMenuListView.Items.Remove(existingItem);
                _actionMenuListView.Groups.Clear();
                existingItem.Dispose();
            }

            if (provider != null)
            {
                IList<AMMenuCommandView> commandViews = provider.CommandViews();
                if (commandViews.Count > 0)
                {
                    _actionMenuListView.GroupIndent = ActionMenuGroupIndent;
                    _actionMenuListView.Padding = new Padding();

                    // Creates groups in order of first appearance: views in categories A, B, A
                    // give the groups A and B.
                    foreach (string categoryName in
                             commandViews.DistinctBy(v => v.CategoryName).Select((p) => p.CategoryName))
                    {
                        ListViewDataItemGroup group = new ListViewDataItemGroup(categoryName);
                        group.BackColor = SystemColors.Control;
                        group.Font = new System.Drawing.Font(font, FontStyle.Bold);
                        _actionMenuListView.Groups.Add(group);
                    }

                    foreach (AMMenuCommandView commandView in commandViews)
                    {
                        ListViewDataItem item = new ListViewDataItem(commandView.Text)
                        {
                            Image = commandView.Image,
                            Tag = commandView
                        };
                        item.BackColor = Color.White;
                        // Places the item in the first group whose text equals its category name.
                        item.Group = _actionMenuListView.Groups.FirstOrDefault(
                            (g) => g.Text == commandView.CategoryName);

                        item.Font = this.font;
                        _actionMenuListView.Items.Add(item);
                    }
                }
            }

            // Ends the batched update, then lays the control out once.
            _actionMenuListView.EndUpdate();

            _actionMenuListView.ResumeLayout(false);
            _actionMenuListView.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Removes and disposes each item, clears the shared instance, unhooks the three handlers
        /// and disposes the list view itself.
        /// </summary>
        public void Dispose()
        {
            foreach (ListViewDataItem item in _actionMenuListView.Items.ToList())
            {
                _actionMenuListView.Items.Remove(item);
                item.Dispose();
            }
            controller = null;
            _actionMenuListView.Groups.Clear();
            _actionMenuListView.ItemMouseClick -= this.ActionMenuListViewOnItemMouseClick;
            _actionMenuListView.ItemMouseEnter -= this.ActionMenuListViewOnItemMouseEnter;
            _actionMenuListView.ItemMouseLeave -= this.ActionMenuListViewOnItemMouseLeave;
            _actionMenuListView.Dispose();
        }
    }
}
