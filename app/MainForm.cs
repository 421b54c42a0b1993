/*
 * Builds the console's main window in code and passes its parts to controllers through the
 * properties it exposes. The form only lays out and docks controls; the only event it handles is
 * the License button's click. Layout depends on Windows Forms docking order: the control added
 * last to a collection is docked first. The order of the Add calls therefore decides which panels
 * span the full width and which get the space left over.
 */
using BraviDor.UI.Controls;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;

namespace BraviDor.UI
{
    /// <summary>
    /// The console's main window: the toolbar above, the navigation tree on the left, the current
    /// view in the middle, the action list and the metadata on the right, the status line below.
    /// </summary>
    public class MainForm : RadForm, IAMMenuContainer, IAMMetaDataDisplay
    {
        private readonly RadPanel _menuPanel = new RadPanel { Dock = DockStyle.Left, Width = 280 };
        private readonly RadPanel _contentPanel = new RadPanel { Dock = DockStyle.Fill };
        private readonly RadWaitingBar _loadingBar = new RadWaitingBar { Dock = DockStyle.Top, Height = 6, Visible = false };
        private readonly RadLabel _destinationLabel = new RadLabel { Dock = DockStyle.Fill, AutoSize = false };
        private readonly RadButton _refreshButton = new RadButton { Text = "Refresh", Dock = DockStyle.Left, Width = 80 };
        private readonly RadButton _saveButton = new RadButton { Text = "Save", Dock = DockStyle.Left, Width = 80 };
        private readonly RadButton _undoButton = new RadButton { Text = "Undo", Dock = DockStyle.Left, Width = 80 };
        private readonly RadButton _settingsButton = new RadButton { Text = "Settings", Dock = DockStyle.Right, Width = 80 };
        private readonly RadButton _notificationsButton = new RadButton { Text = "Notifications", Dock = DockStyle.Right, Width = 100 };
        private readonly RadLabel _notificationsLabel = new RadLabel { Dock = DockStyle.Right };
        private readonly RadButton _helpButton = new RadButton { Text = "Help", Dock = DockStyle.Right, Width = 80 };
        private readonly RadButton _licenseButton = new RadButton { Text = "License", Dock = DockStyle.Right, Width = 80 };
        private readonly RadLabel _multipleSelectionLabel = new RadLabel { Dock = DockStyle.Right, Text = "Several computers are selected" };
        private readonly RadLabel _statusLabel = new RadLabel { Dock = DockStyle.Bottom, AutoSize = false, Height = 24 };
        /// <summary>
        /// Horizontal orientation stacks the two panels one above the other; Panel1 gets the action
        /// list, and Panel2 is left empty here for whoever takes MetaSplitter.
        /// </summary>
        private readonly SplitContainer _metaSplitter = new SplitContainer { Dock = DockStyle.Right, Width = 260, Orientation = Orientation.Horizontal };

        public MainForm()
        {
            Size = new Size(1280, 900);
            // Places the window at the top-left corner of the screen instead of where Windows
            // would choose.
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;

            ActionMenu = new RadListView { Dock = DockStyle.Fill, ShowGroups = true, EnableCustomGrouping = true };
            _metaSplitter.Panel1.Controls.Add(ActionMenu);

            // The fill panel is added before the loading bar, so the bar is docked first and takes
            // the top six pixels, and the content fills what remains below it.
            var center = new Panel { Dock = DockStyle.Fill };
            center.Controls.Add(_contentPanel);
            center.Controls.Add(_loadingBar);

            var toolbar = new RadPanel { Dock = DockStyle.Top, Height = 36 };
            toolbar.Controls.Add(_destinationLabel);
            // Refresh is added last, so it is docked first and sits leftmost, giving Refresh,
            // Save, Undo from the left. The label was added first, so it fills the gap between the
            // two button groups.
            toolbar.Controls.AddRange(new Control[] { _undoButton, _saveButton, _refreshButton });
            // By the same rule Settings sits at the far right, followed toward the middle by
            // Notifications, its label, Help, License and the multiple-selection label.
            toolbar.Controls.AddRange(new Control[] { _multipleSelectionLabel, _licenseButton, _helpButton, _notificationsLabel, _notificationsButton, _settingsButton });

            // The center panel is added first so it is docked last and fills the leftover space.
            // The status line and toolbar are added last, so they are docked before the side
            // panels and span the whole width.
            Controls.Add(center);
            Controls.Add(_metaSplitter);
            Controls.Add(_menuPanel);
            Controls.Add(toolbar);
            Controls.Add(_statusLabel);

            _licenseButton.Click += LicenseButtonClick;
        }

        /// <summary>
        /// The action list on the right, handed to the action menu controller.
        /// </summary>
        public RadListView ActionMenu { get; }

        public Control MenuControl => _menuPanel;
        public Control ContentControl => _contentPanel;
        public Control DestinationControl => _destinationLabel;
        public Control SaveControl => _saveButton;
        public Control UndoControl => _undoButton;
        public Control SettingsControl => _settingsButton;
        public Control NotificationsControl => _notificationsButton;
        public RadLabel NotificationsLabel => _notificationsLabel;
        public Control RefreshEnvironmentControl => _refreshButton;
        public Control HelpControl => _helpButton;
        public Control LoadingControl => _loadingBar;
        public RadLabel MultipleSelectionLabel => _multipleSelectionLabel;
        /// <summary>
        /// Exposes the label's inner element rather than the label control itself.
        /// </summary>
        public RadLabelElement BottomStatusStrip => _statusLabel.LabelElement;
        public SplitContainer MetaSplitter => _metaSplitter;

        private void LicenseButtonClick(object sender, EventArgs e)
        {
            // The dialog receives the manager's ApplyLicense method to call, and is disposed once
            // the modal dialog, owned by this form, closes.
            using (var form = new LicenseManagerForm(UIDataController.Controller.Manager.ApplyLicense))
            {
                form.ShowDialog(this);
            }
        }
    }
}
