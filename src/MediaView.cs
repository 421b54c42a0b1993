/*
 * Hosts a media browser inside a panel and links it to the shared action-menu controller. The menu
 * stays disabled from construction until the browser raises Loaded, each selection change reports
 * this view to the controller, and CommandViews supplies the commands for the current menu item
 * and browser. The selected revision lives in a static field, so it carries over from a disposed
 * view to the next one built.
 */
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    public partial class MediaView : UserControl, IAMMenuCommandViewsProvider, IDisposable
    {
        /// <summary>
        /// Shared by every instance; written only on an explicit Dispose and read back by each new
        /// constructor.
        /// </summary>
        private static int _selectedRevision;

        public MediaView()
        {
            InitializeComponent();
            mediaBrowserControl.Loaded += MediaBrowserControlOnLoaded;
            mediaBrowserControl.SelectedMediaChanged += MediaBrowserControlOnSelectedMediaChanged;
            mediaBrowserControl.SelectedRevision = _selectedRevision;
            // Kept off until MediaBrowserControlOnLoaded turns it back on, so the menu cannot act
            // before the browser has loaded.
            AMActionMenuController.Controller.Enabled = false;
        }

        private void MediaBrowserControlOnSelectedMediaChanged(object sender, EventArgs eventArgs)
        {
            AMActionMenuController.Controller.Selected(this);
        }

        private void MediaBrowserControlOnLoaded(object sender, EventArgs eventArgs)
        {
            AMActionMenuController.Controller.Enabled = true;
        }

        public IList<AMMenuCommandView> CommandViews()
        {
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem, mediaBrowserControl);
        }

        
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~MediaView()
        {
            Dispose(false);
        }

        /// <summary>
        /// The browser check means a second call, or one after the browser is already disposed,
        /// skips the revision read and the unsubscription.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (mediaBrowserControl!= null) && !mediaBrowserControl.IsDisposed)
            {
                // Read the revision before base.Dispose disposes the browser. The finalizer path
                // leaves the browser alone, so only an explicit Dispose remembers the revision.
                _selectedRevision = mediaBrowserControl.SelectedRevision;
                mediaBrowserControl.Loaded -= MediaBrowserControlOnLoaded;
                mediaBrowserControl.SelectedMediaChanged -= MediaBrowserControlOnSelectedMediaChanged;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
