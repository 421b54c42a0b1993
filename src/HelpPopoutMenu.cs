/*
 * Builds a two-item help pop-out menu on the given owner control. One item opens the online
 * documentation link through the shell. The other shows an About dialog modally over the parent
 * window. The factory runs the constructor, which stores a new menu in a static field, and returns
 * that field. Clicking outside the menu hides it and reactivates the parent window unless the
 * About dialog is open.
 */
#region

using System;
using System.Diagnostics;
using System.Windows.Forms;
using BraviDor.UI.Controls.Properties;

#endregion

namespace BraviDor.UI.Controls
{
    public class HelpPopoutMenu
    {
        private readonly Control _menuOwner;
        private readonly IWin32Window _parentWindow;
        /// <summary>
        /// Static, so each GetHelpPopoutMenu call replaces the menu held here with a newly built
        /// one.
        /// </summary>
        private static PopOutMenuForm _helpMenu;
        /// <summary>
        /// True only while the About dialog is showing, so a click outside the menu then does not
        /// pull the parent window forward.
        /// </summary>
        private bool _aboutDialogClicked;

        private HelpPopoutMenu(Control menuOwner, IWin32Window parentWindow)
        {
            _menuOwner = menuOwner;
            _parentWindow = parentWindow;
            LoadHelpMenu();
        }

        public static PopOutMenuForm GetHelpPopoutMenu(Control menuOwner, IWin32Window parentWindow)
        {
            var helpPopoutMenu = new HelpPopoutMenu(menuOwner, parentWindow);

            // The instance is not returned. Its handlers stay attached to the menu stored in the
            // static field, which is what the caller gets.
            return _helpMenu;
        }

        private void LoadHelpMenu()
        {
            _helpMenu = new PopOutMenuForm(_menuOwner);
            _helpMenu.ClickOutside += HelpMenuOnClickOutside;

            var menuItemHelpOnline = new PopOutMenuItem
            {
                Text = Messages.AMMenuController_LoadHelpMenu_Get_help_online
            };
            menuItemHelpOnline.Click += GetHelpOnlineMenuItemOnClick;
            _helpMenu.Items.Add(menuItemHelpOnline);

            var menuItemAbout = new PopOutMenuItem
            {
                Text = Messages.AMMenuController_LoadHelpMenu_About
            };
            menuItemAbout.Click += AboutMenuItemOnClick;
            _helpMenu.Items.Add(menuItemAbout);
        }

        private void HelpMenuOnClickOutside(object sender, EventArgs eventArgs)
        {
            if (!_aboutDialogClicked)
                ((Form)_parentWindow).Activate();
            _helpMenu.Hide();
        }

        private void AboutMenuItemOnClick(object sender, EventArgs eventArgs)
        {
            _aboutDialogClicked = true;
            var amAboutDialog = new AMAboutDialog();
            if (amAboutDialog != null)
            {
                // ShowDialog blocks until the dialog closes, so the flag stays set the whole time
                // it is open.
                amAboutDialog.ShowDialog(_parentWindow);
                amAboutDialog.BringToFront();
                amAboutDialog.Activate();
                amAboutDialog.Focus();
            }

            _aboutDialogClicked = false;
        }

        private void GetHelpOnlineMenuItemOnClick(object sender, EventArgs eventArgs)
        {
            // Shell execution opens the link with the system's registered handler rather than
            // starting it as a program.
            Process.Start(new ProcessStartInfo(GlobalResources.AMDocumentationLink) { UseShellExecute = true, Verb = "open" });
        }
    }
}
