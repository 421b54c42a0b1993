/*
 * Hosts one settings page per plugin in a tabbed page view and reports their edits as a single
 * Changed event. While setup runs, the isSetup flag stops these events and keeps IsChanged false.
 * The last selected tab name is kept in a static field and shared across instances, so a new view
 * reopens on the same plugin. Before the tab changes the user is asked to save or cancel. Save and
 * Revert act only on the selected page, and after a save a general update is broadcast on a
 * background task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMControllers.Synchronization;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Image = System.Drawing.Image;
using AMMenuItem = BraviDor.UI.Data.AMMenuItem;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// This is the main view for plugins.  This class has a reference to PluginSettings.
    /// This is the container for the PluginSettings.
    /// </summary>
    public class PluginView : UserControl, ICustomControl, IAMMenuCommandViewsProvider, IDisposable
    {
        private bool isSetup;
        private static string? activeControl;
        private IContainer? components = null;
        private RadPageView pageViewMain;

        public PluginView()
        {
            // Reset in OnLoad's finally, so the loading flag clears even if page setup throws.
            AMMenuController.Controller.IsLoading = true;
            InitializeComponent();
            Load += OnLoad;
        }

        private async void OnLoad(object? sender, EventArgs eventArgs)
        {
            try
            {
                await SetupPageView();
            }
            finally
            {
                AMMenuController.Controller.IsLoading = false;
            }
        }

        private async Task SetupPageView()
        {
            BeginSetup();
            pageViewMain.Pages.Clear();

            foreach (var plugin in UIDataController.Controller.Environment.Plugins)
            {
                #region Plugin Logo

                var icon = Path.Combine(plugin.Path, "icon.png");
                Image? pluginIcon = null;

                // A plugin with no icon.png in its folder gets a page with no image.
                if (File.Exists(icon)) pluginIcon = Image.FromFile(icon);

                #endregion

                var name = plugin.Name;

                // The settings view is built on the UI thread, one plugin at a time, so pages
                // are added in plugin order.
                var view = AMControlsFactory.CreatePluginSettingsView(plugin);

                AddPage(name, view, pluginIcon);
                pluginIcon = null;
            }


            // FindPage returns null until a tab has been selected at least once, so the first view
            // keeps the page view's default selection.
            if (await FindPage(activeControl!) != null)
            {
                pageViewMain.SelectedPage = await FindPage(activeControl!);
            }

            // Handlers are attached only after the saved page is restored, so restoring it does
            // not trigger a save prompt or overwrite activeControl.
            pageViewMain.SelectedPageChanging += PageViewMainSelectedPageChanging;
            pageViewMain.SelectedPageChanged += PageViewMainSelectedPageChanged;
            pageViewMain.MouseWheel += PageViewMainMouseWheel;
            EndSetup();
        }

        private void AddPage(string text, ICustomControl control, Image? image)
        {
            Image? newImage = null;
            if (image != null)
            {
                // Resizes the icon into a new 16×16 bitmap for the tab.
                newImage = new Bitmap(image, 16, 16);
            }

            var page = new RadPageViewPage
            {
                Text = text,
                Image = newImage,
                Tag = control
            };

            // Removed again in DetachEvents during disposal.
            control.Changed += ControlChanged;
            page.Controls.Add((Control) control);
            pageViewMain.Pages.Add(page);
        }

        private Task<RadPageViewPage?> FindPage(string pageName)
        {
            // Matches on the tab's text, which is the plugin name; the result is already complete
            // and nothing runs asynchronously.
            return Task.FromResult(activeControl == null
                ? null
                : pageViewMain.Pages.FirstOrDefault(page => page.Text == pageName));
        }

        private void ControlChanged(object? sender, EventArgs e)
        {
            OnChanged(e);
        }

        public event EventHandler? Changed;

        private void OnChanged(EventArgs e)
        {
            // During setup every change resets IsChanged to false and no event is raised;
            // afterwards each change sets it to true.
            IsChanged = !isSetup;

            if (Changed != null && !isSetup)
            {
                Changed(this, e);
            }
        }

        public bool IsChanged { get; set; }

        public void BeginSetup()
        {
            isSetup = true;
        }

        public void EndSetup()
        {
            isSetup = false;
        }

        public void Save()
        {
            try
            {
                // Only the selected page is saved; pages on other tabs were already dealt with by
                // the prompt when the user left them.
                AMSaveUtility.Utility.SaveChanges(pageViewMain.SelectedPage);
                IsChanged = false;
                var broadcaster = new SynchronizationBroadcaster();
                // The broadcast is not awaited, so this catch covers only the save and the
                // scheduling of the task.
                Task.Run(() => broadcaster.BroadcastGeneralUpdate()); 
            }
            catch (Exception exc)
            {
                RadMessageBox.Show(exc.Message, "Save failed",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        public void Revert()
        {
            AMSaveUtility.Utility.RevertChanges(pageViewMain.SelectedPage);
            IsChanged = false;
        }

        private void PageViewMainSelectedPageChanging(object? sender, RadPageViewCancelEventArgs e)
        {
            if (pageViewMain.SelectedPage != null)
            {
                var result = AMSaveUtility.Utility.AskSaveOrCancel(pageViewMain.SelectedPage);
                if (result == DialogResult.Cancel)
                {
                    // Cancelling keeps the current tab; any other answer clears IsChanged before
                    // the switch.
                    e.Cancel = true;
                }
                else
                {
                    IsChanged = false;
                }
            }
        }

        private void PageViewMainSelectedPageChanged(object? sender, EventArgs e)
        {
            if (pageViewMain.SelectedPage != null)
            {
                // Stored in a static field so a later PluginView reopens on this plugin.
                activeControl = pageViewMain.SelectedPage.Text;
                AMActionMenuController.Controller.Selected(this);
            }
        }

        private void PageViewMainMouseWheel(object? sender, MouseEventArgs e)
        {
            // Scrolling the wheel up moves the tab strip left and scrolling down moves it right,
            // using the scroll buttons enabled in InitializeComponent.
            if (e.Delta > 0)
            {
                pageViewMain.ViewElement.ItemContainer.ButtonsPanel.ScrollLeftButton.PerformClick();
            }
            else
            {
                pageViewMain.ViewElement.ItemContainer.ButtonsPanel.ScrollRightButton.PerformClick();
            }
        }

        public IList<AMMenuCommandView> CommandViews()
        {
            // The command set is looked up by the "Plugins" content type.
            return CommandViewStorage.GetCommandViews(new AMMenuItem
            {
                ContentType = "Plugins"
            });
        }

        #region IDisposable Support

        private bool disposed = false;

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PluginView()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Managed cleanup runs only on explicit disposal; the finalizer path calls only
                // the base dispose.
                if (disposing)
                {
                    DetachEvents();

                    Controls.DisposeCollectionOfControls();
                }

                if (disposing && components != null) components.Dispose();
                base.Dispose(disposing);
            }

            disposed = true;
        }

        private void DetachEvents()
        {
            // The foreach casts every child of every page to ICustomControl, so each page must
            // hold only the control added by AddPage.
            foreach (var page in pageViewMain.Pages)
                foreach (ICustomControl control in page.Controls)
                {
                    control.Changed -= ControlChanged;
                }
        }

        #endregion

        /// <summary>
        /// Scroll buttons are enabled because the mouse wheel handler clicks them; close buttons
        /// are hidden so plugin pages cannot be removed.
        /// </summary>
        private void InitializeComponent()
        {
            this.pageViewMain = new RadPageView();
            ((ISupportInitialize)(this.pageViewMain)).BeginInit();
            this.SuspendLayout();
            // 
            // pageViewMain
            // 
            this.pageViewMain.Dock = DockStyle.Fill;
            this.pageViewMain.Location = new Point(0, 0);
            this.pageViewMain.Name = "pageViewMain";
            this.pageViewMain.Size = new Size(670, 580);
            this.pageViewMain.TabIndex = 0;
            ((RadPageViewStripElement)(this.pageViewMain.GetChildAt(0))).StripButtons = StripViewButtons.Scroll;
            ((RadPageViewStripElement)(this.pageViewMain.GetChildAt(0))).ShowItemCloseButton = false;
            // 
            // PluginView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = Color.White;
            this.Controls.Add(this.pageViewMain);
            this.Name = "PluginView";
            this.Size = new Size(670, 580);
            ((ISupportInitialize)(this.pageViewMain)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
