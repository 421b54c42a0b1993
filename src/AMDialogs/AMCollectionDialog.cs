/*
 * A collection dialog built on AMDialog that works in two modes. Created without arguments, it
 * lets the user pick an existing collection in a CollectionListControl and enables OK only while a
 * non-empty id is selected. Created through the bool constructor, it adds a name box to create a
 * collection under the selected parent; OK is enabled by any text, and ValidateName rejects blank
 * or already-used names before closing. In both modes the stored initial collection id and
 * EventMapId are pushed into the list control on Shown, so callers set them after construction and
 * before showing.
 */
using System;
using System.Linq;
using BraviDor.Data;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMDialogs
{
    public class AMCollectionDialog : AMDialog
    {
        /// <summary>
        /// Set by the bool constructor whatever argument it receives; it decides between picking
        /// and creating.
        /// </summary>
        private readonly bool createNewToggle = false;
        private Guid initialCollectionId;
        private System.ComponentModel.IContainer components;
        private CollectionListControl collectionListControl;
        private RadTextBox textBoxName;
        private ToolTip toolTip1;

        /// <summary>
        /// The getter reads the list control, while the setter only stores a field applied on
        /// Shown, so a value set before showing is not read back until then.
        /// </summary>
        public Guid InitialCollectionId
        {
            get => collectionListControl.InitialCollectionId;
            set => initialCollectionId = value;
        }

        public Guid EventMapId { get; set; }

        /// <summary>
        /// textBoxName exists only in create mode; in picking mode the getter returns an empty
        /// string and the setter does nothing.
        /// </summary>
        public string CollectionName
        {
            get
            {
                var collectionName = string.Empty;
                if (textBoxName != null)
                {
                    collectionName = textBoxName.Text;
                }

                return collectionName;
            }
            set
            {
                if (textBoxName != null)
                {
                    textBoxName.Text = value;
                }
            }
        }

        public Collection SelectedCollection => collectionListControl.SelectedCollection;

        public Guid SelectedCollectionId => collectionListControl.SelectedCollectionId;

        /// <summary>
        /// Each read builds a new object with a new Guid. In picking mode textBoxName is null, so
        /// reading it throws NullReferenceException.
        /// </summary>
        public Collection Collection => new Collection
        {
            Id = Guid.NewGuid(),
            Parent = collectionListControl.SelectedCollection,
            Name = textBoxName.Text,
            EventMapId = collectionListControl.SelectedCollectionTypeId
        };

        public AMCollectionDialog()
        {
            InitializeComponent();
            collectionListControl.SelectedNodeChanged += CollectionListControlSelectedNodeChanged;
            // In picking mode OK stays disabled until the list selection moves to a non-empty id;
            // create mode never subscribes to SelectedNodeChanged, so there the parent choice does
            // not affect OK.
            ButtonOkEnabled = SelectedCollectionId != Guid.Empty;

            ButtonOkClick += CollectionDialogButtonOkClick;
            Shown += AMCollectionDialogShown;
        }

        public AMCollectionDialog(bool toggle)
        {
            InitializeComponent();

            createNewToggle = true;
            ReshapeDialog();

            Shown += AMCollectionDialogShown;
        }

        private void ReshapeDialog()
        {
            // OK waits for the first typed character through TextBoxNameTextChanged.
            ButtonOkEnabled = false;
            ButtonOkText = "Add";
            ButtonOkClick += CollectionDialogButtonOkClick;

            Text = "New Collection";

            var label = new RadLabel
            {
                Dock = DockStyle.Top,
                TabIndex = 1,
                Text = "Enter new collection name:",
                Padding = new Padding(0, 5, 0, 0)
            };
            Size = new System.Drawing.Size(270, 420);

            textBoxName = new RadTextBox
            {
                Location = new System.Drawing.Point(0, 27),
                Size = new System.Drawing.Size(150, 23),
                TabIndex = 3
            };
            textBoxName.TextChanged += TextBoxNameTextChanged;

            var panel = new RadPanel
            {
                Dock = DockStyle.Top,
                Size = new System.Drawing.Size(200, 52)
            };
            toolTip1 = new ToolTip();
            toolTip1.SetToolTip(textBoxName, "Type in name here.");
           // Applies the same collapse of the panel's nested element that the designer code uses
           // on other RadPanels.
           panel.GetChildAt(0).GetChildAt(1).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            panel.Controls.Add(textBoxName);
            panel.Controls.Add(label);

            panelContent.Controls.Add(panel);
        }

        private bool ValidateName()
        {
            var result = true;
            // Only spaces are trimmed, so a name of three spaces becomes empty and is rejected,
            // while tabs are not.
            if (string.IsNullOrEmpty(textBoxName.Text.TrimEnd(' ').TrimStart(' ')))
            {
                RadMessageBox.Show("Collection name cannot be empty", "Empty collection name", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                result = false;
            }
            else if (UIDataController.Controller.Manager.CheckForExistingCollectionName(textBoxName.Text.TrimEnd(' ').TrimStart(' '), Collection))
            {
                // The duplicate check receives a freshly built Collection carrying the currently
                // selected parent and type.
                RadMessageBox.Show("Collection with this name already exists",
                    "Existing collection name", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                result = false;
            }
            return result;
        }

        private void TextBoxNameTextChanged(object sender, EventArgs e)
        {
            // Any character, even a space, enables OK; blank names are caught later by
            // ValidateName.
            ButtonOkEnabled = textBoxName.Text.Any();
            if (!ButtonOkEnabled && createNewToggle)
            {
                toolTip1.IsBalloon = false;
                toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                toolTip1.ToolTipTitle = "Warning:";
                // Shows the warning at offset 149,20 from the text box for 2000 ms, only in create
                // mode.
                toolTip1.Show("Name cannot be empty", textBoxName, 149, 20, 2000);
            }
        }

        private void AMCollectionDialogShown(object sender, EventArgs e)
        {
            // Done on Shown rather than in the constructor, so values assigned between
            // construction and ShowDialog take effect.
            collectionListControl.SelectedCollectionId = initialCollectionId;
            collectionListControl.SelectedCollectionTypeId = EventMapId;
            if (createNewToggle)
            {
                textBoxName.Focus();
            }
        }

        private void CollectionListControlSelectedNodeChanged(object sender, EventArgs e)
        {
            ButtonOkEnabled = SelectedCollectionId != System.Guid.Empty;
        }

        private void CollectionDialogButtonOkClick(object sender, EventArgs e)
        {
            // Picking mode closes at once; the caller then reads SelectedCollection or
            // SelectedCollectionId.
            if (createNewToggle == false)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            // If validation fails, the message box has already been shown and the dialog stays
            // open for another try.
            if (ValidateName())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            collectionListControl = new CollectionListControl();
            ((System.ComponentModel.ISupportInitialize)panelContent).BeginInit();
            panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // panelContent
            // 
            panelContent.Controls.Add(collectionListControl);
            panelContent.Padding = new Padding(10);
            panelContent.RootElement.Padding = new Padding(5);
            panelContent.Size = new System.Drawing.Size(252, 338);
            // 
            // collectionListControl
            // 
            collectionListControl.CollectionLabel = "Select parent collection:";
            collectionListControl.CollectionTypeLabel = "Select collection type:";
            collectionListControl.Dock = DockStyle.Fill;
            collectionListControl.InitialCollectionId = new Guid("00000000-0000-0000-0000-000000000000");
            collectionListControl.InitialCollectionTypeId = new Guid("bc9cce75-1518-4392-8e94-e7c28688ccdf");
            collectionListControl.Location = new System.Drawing.Point(10, 10);
            collectionListControl.Name = "collectionListControl";
            collectionListControl.RootNodeName = "\\Root";
            collectionListControl.SelectedCollectionId = new Guid("00000000-0000-0000-0000-000000000000");
            collectionListControl.Size = new System.Drawing.Size(232, 318);
            collectionListControl.TabIndex = 0;
            // 
            // AMCollectionDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            ClientSize = new System.Drawing.Size(252, 370);
            MinimumSize = new System.Drawing.Size(254, 205);
            Name = "AMCollectionDialog";
            RootElement.ApplyShapeToControl = true;
            Text = "Add Computers To...";
            ((System.ComponentModel.ISupportInitialize)panelContent).EndInit();
            panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
