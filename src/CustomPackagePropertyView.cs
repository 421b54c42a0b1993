using BraviDor.Data;
using BraviDor.Data.VersionObservers;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.SettingValueControls;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Property panel for one package. It shows the ID, version and media path read-only, edits the
    /// description and comments, and acts as a version observer so the shown version follows
    /// outside changes.
    /// </summary>
    public class CustomPackagePropertyView : UserControl, ICustomControl, IDisposable, IVersionObserver
    {
        /// <summary>
        /// Width of the label column next to the value controls
        /// </summary>
        private const int headerSize = 200;

        /// <summary>
        /// Extra space kept free beside the value controls
        /// </summary>
        private const int indent = 30;

        /// <summary>
        /// Sets the version in the control and string entity
        /// </summary>
        public BraviDor.Data.Types.AMVersion VersionNumber
        {
            set
            {
                // Updates only the shown text. The package itself is not changed.
                versionControl.Value = value.ToString();
            }
        }

        /// <summary>
        /// The property value
        /// </summary>
        private Package value;

        /// <summary>
        /// The property value
        /// </summary>
        public Package Value
        {
            get { return value; }
            set
            {
                // Filling the text boxes raises TextChanged. Inside BeginSetup/EndSetup that
                // neither marks the panel changed nor raises Changed.
                BeginSetup();
                // A null assignment keeps the previous package and its fields on screen.
                if (value != null)
                {
                    this.value = value;
                    PopulateFields();
                }
                // Keeps the contents panel on top of any other child after a package is loaded.
                panelContents.BringToFront();
                EndSetup();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomPackagePropertyView"/> class.
        /// </summary>
        public CustomPackagePropertyView()
        {
            InitializeComponent();

            // Version and media path are derived values, so the user cannot type into them.
            versionControl.TextBoxEditable = false;
            mediaPathControl.TextBoxEditable = false;

            descriptionTextBox.TextChanged += TextBoxOnTextChanged;
            commentsTextBox.TextChanged += TextBoxOnTextChanged;

            // The observable holds this view until Dispose unregisters it. Skipping that leaves
            // the view receiving notifications after it is gone.
            AMMenuController.Controller.VersionObservable.RegisterObserver(this);
        }

        private void TextBoxOnTextChanged(object sender, EventArgs eventArgs)
        {
            OnChanged(new EventArgs());
        }

        /// <summary>
        /// Notifies UserControl of new version
        /// </summary>
        public void Notify()
        {
            // Shows the package's current version once Value is set, and then refreshes the
            // metadata.
            if (Value != null)
            {
                VersionNumber = Value.Version;
            }
            AMMenuController.Controller.RefreshMetaData();
        }
        // This is the Changed implementation for your Custom UserControl
        /// <summary>
        /// Occurs when [changed].
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CustomPackagePropertyView"/> is
        /// changed.
        /// </summary>
        /// <value><c>true</c> if changed; otherwise, <c>false</c>.</value>
        public bool IsChanged { get; set; }

        /// <summary>
        /// Called when [changed].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void OnChanged(EventArgs e)
        {
            // Text changes made while fields are filled in code clear the flag instead of setting
            // it, so loading a package never counts as an edit.
            IsChanged = !isSetup;

            // Check the FormChanged mode and if it is not set then raise the event
            if (Changed != null && !isSetup)
            {
                Changed(this, e);
            }
        }

        /// <summary>
        /// Called for resize event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        // Forces uniform size of controls
        private void CustomPackagePropertyViewSizeChanged(object sender, EventArgs e)
        {
            if (sender is Control control)
            {
                // Resizes only when the panel width differs from the version control width plus
                // the label column. A 676 wide panel gives each value control 676 - (200 + 30) =
                // 446.
                if (control.Width > versionControl.Width + headerSize ||
                    control.Width < versionControl.Width + headerSize)
                {
                    EqualizeWidth(control.Width - (headerSize + indent));
                }
            }
        }

        /// <summary>
        /// Resolves the media version from the packageDot.
        /// </summary>
        /// <returns>Media version.</returns>
        private string ResolvePackageMedia()
        {
            MediaRevision mediaRevision = value.MediaRevision;

            MediaInfo mediaInfo = null;
            if (mediaRevision != null)
            {
                // The media info is read from the imported media directory resolved from the
                // revision's media ID.
                mediaInfo = UIDataController.Controller.Manager.ReadMediaInfo(
                    UIDataController.Controller.Manager.MediaPathResolver.GetImportedMediaDirectoryPath(mediaRevision.MediaId), false);
            }

            // If there is a MediaRevision, but no Media with that revision
            return !MediaRevision.IsNullOrNotSet(mediaRevision) && mediaInfo != null ?
                $"{mediaInfo.Vendor}-{mediaInfo.SoftwareName}-{mediaInfo.Version}-{mediaInfo.Language}\\{mediaRevision.Revision}" :
                "N/A";
        }

        /// <summary>
        /// Sets the width of the controls
        /// </summary>
        /// <param name="preferredWidth">Current width of panel.</param>
        private void EqualizeWidth(int preferredWidth)
        {
            // The list exists only after the first package is populated, so resizes before that
            // are ignored.
            if (controls == null) return;
            foreach (Control control in controls)
            {
                control.Width = preferredWidth;
            }
        }

        /// <summary>
        /// Populates the fields
        /// </summary>
        private void PopulateFields()
        {
            // Create collection of controls whose size we can automatically adjust
            controls = new List<Control>();

            // Retrieving the packageDot version number.
            versionControl.Value = value.Version.ToString();
            // Every control added to this list is resized to the same width in EqualizeWidth.
            controls.Add(versionControl);

            IDControl.Text = value.Id.ToString();
            controls.Add(IDControl);

            // Retrieving the media revision
            mediaPathControl.Value = ResolvePackageMedia();
            controls.Add(mediaPathControl);

            commentsTextBox.Text = value.Comments;
            controls.Add(commentsTextBox);

            descriptionTextBox.Text = value.Description;
            controls.Add(descriptionTextBox);
        }
        // This is used during updating to determine if we should raise the FormChanged event

        /// <summary>
        /// Begins the setup
        /// </summary>
        public void BeginSetup()
        {
            isSetup = true;
        }

        /// <summary>
        /// Ends the setup
        /// </summary>
        public void EndSetup()
        {
            isSetup = false;
        }

        /// <summary>
        /// This is the Custom UserControl Save implementation
        /// </summary>
        public void Save()
        {
            // Nothing is written or sent to the data controller unless the user edited a field.
            if (IsChanged == false) return;

            value.Description = descriptionTextBox.Text;

            value.Comments = commentsTextBox.Text;

            AMMenuController.DataController.EditPackage(value);

            // Cleared only after EditPackage returns. If it throws, the panel stays marked as
            // changed.
            IsChanged = false;
        }

        /// <summary>
        /// This is the Custom UserControl Revert implementation
        /// </summary>
        public void Revert()
        {
            if (IsChanged)
            {
                VersionNumber = value.Version;

                // Update from value
                controls.Clear();
                PopulateFields();
            }

            // Must come after PopulateFields. Refilling the text boxes outside setup raises
            // Changed and sets the flag again, and this line clears it.
            IsChanged = false;
            // Resets every leaf control in the panel to regular font so nothing still looks
            // modified.
            SetModifiedStyle(false, panelContents);
        }

        /// <summary>
        /// Used to set the format to bold or regular depending on if the value used in the
        /// customUserControl fields have changed recursively for every control
        /// </summary>
        /// <param name="bold">The bold.</param>
        /// <param name="controlToChangeFontStyle">The control to change font style.</param>
        public void SetModifiedStyle(bool bold, Control controlToChangeFontStyle)
        {
            SetControlModifiedStyle(controlToChangeFontStyle, bold ? FontStyle.Bold : FontStyle.Regular);
        }

        /// <summary>
        /// Sets the control modified style.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="fontStyle">The font style.</param>
        private void SetControlModifiedStyle(Control control, FontStyle fontStyle)
        {
            // Only leaf controls get the new font. Containers pass the style down to their
            // children.
            if (control.Controls.Count > 0)
            {
                foreach (Control c in control.Controls)
                {
                    SetControlModifiedStyle(c, fontStyle);
                }
            }
            else
            {
                // Builds a new font from the control's current family and size, changing only the
                // style.
                control.Font = new Font(control.Font, fontStyle);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The destructor.
        /// </summary>
        ~CustomPackagePropertyView()
        {
            Dispose(disposing: false);
        }

        /// <summary>
        /// Override the Dispose method to free class resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose may be reached both explicitly and from the finalizer. This guard makes
            // later calls do nothing.
            if (disposed)
            {
                return;
            }

            // Unregistering and disposing components happen only on an explicit dispose. The
            // finalizer path leaves other managed objects alone.
            if (disposing)
            {
                // Dispose "managed resources".
                AMMenuController.Controller.VersionObservable.UnregisterObserver(this);
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);

            // Dispose the child controls.
            if (disposing)
            {
                DisposeMethodsClass.DisposeCollectionOfControls(Controls);
            }
            disposed = true;
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContents = new RadPanel();
            this.descriptionTextBox = new RadTextBoxControl();
            this.radLabelMedia = new RadLabel();
            this.IDControl = new RadTextBoxControl();
            this.radLabelPackageID = new RadLabel();
            this.versionControl = new StringSettingValueControl();
            this.radLabelVersion = new RadLabel();
            this.mediaPathControl = new StringSettingValueControl();
            this.radLabelComments = new RadLabel();
            this.commentsTextBox = new RadTextBoxControl();
            this.radLabelDescription = new RadLabel();
            this.editableTargetListControl = new EditableTargetListSettingValueControl();
            this.editableListGroupsControl = new EditableListSettingValueControl();
            ((ISupportInitialize)this.panelContents).BeginInit();
            this.panelContents.SuspendLayout();
            ((ISupportInitialize)this.radLabelMedia).BeginInit();
            ((ISupportInitialize)this.IDControl).BeginInit();
            ((ISupportInitialize)this.radLabelPackageID).BeginInit();
            ((ISupportInitialize)this.radLabelVersion).BeginInit();
            ((ISupportInitialize)this.radLabelComments).BeginInit();
            ((ISupportInitialize)this.radLabelDescription).BeginInit();
            this.SuspendLayout();
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.descriptionTextBox);
            this.panelContents.Controls.Add(this.radLabelMedia);
            this.panelContents.Controls.Add(this.IDControl);
            this.panelContents.Controls.Add(this.radLabelPackageID);
            this.panelContents.Controls.Add(this.versionControl);
            this.panelContents.Controls.Add(this.radLabelVersion);
            this.panelContents.Controls.Add(this.mediaPathControl);
            this.panelContents.Controls.Add(this.radLabelComments);
            this.panelContents.Controls.Add(this.commentsTextBox);
            this.panelContents.Controls.Add(this.radLabelDescription);
            this.panelContents.Dock = DockStyle.Fill;
            this.panelContents.Location = new Point(0, 0);
            this.panelContents.Name = "panelContents";
            this.panelContents.Size = new Size(676, 528);
            this.panelContents.TabIndex = 1;
            this.panelContents.SizeChanged += new EventHandler(this.CustomPackagePropertyViewSizeChanged);
            ((BorderPrimitive)this.panelContents.GetChildAt(0).GetChildAt(1)).Width = 0F;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.AutoSize = false;
            this.descriptionTextBox.Font = new Font("Segoe UI", 9F);
            this.descriptionTextBox.Location = new Point(191, 108);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Padding = new Padding(0, 1, 0, 0);
            this.descriptionTextBox.Size = new Size(435, 141);
            this.descriptionTextBox.TabIndex = 5;
            // 
            // radLabelMedia
            // 
            this.radLabelMedia.AutoSize = false;
            this.radLabelMedia.Font = new Font("Segoe UI", 9F);
            this.radLabelMedia.Location = new Point(19, 77);
            this.radLabelMedia.Name = "radLabelMedia";
            this.radLabelMedia.Size = new Size(166, 25);
            this.radLabelMedia.TabIndex = 1;
            this.radLabelMedia.Text = "Media";
            // 
            // IDControl
            // 
            this.IDControl.IsReadOnly = true;
            this.IDControl.IsReadOnlyCaretVisible = true;
            this.IDControl.Location = new Point(191, 19);
            this.IDControl.Name = "IDControl";
            this.IDControl.Padding = new Padding(0, 1, 0, 0);
            this.IDControl.Size = new Size(125, 20);
            this.IDControl.TabIndex = 3;
            // 
            // radLabelPackageID
            // 
            this.radLabelPackageID.AutoSize = false;
            this.radLabelPackageID.Font = new Font("Segoe UI", 9F);
            this.radLabelPackageID.Location = new Point(19, 19);
            this.radLabelPackageID.Name = "radLabelPackageID";
            this.radLabelPackageID.Size = new Size(100, 20);
            this.radLabelPackageID.TabIndex = 1;
            this.radLabelPackageID.Text = "Package ID";
            // 
            // versionControl
            // 
            this.versionControl.BackColor = Color.White;
            this.versionControl.Location = new Point(191, 46);
            this.versionControl.Name = "versionControl";
            this.versionControl.Padding = new Padding(0, 1, 0, 0);
            this.versionControl.Size = new Size(196, 26);
            this.versionControl.TabIndex = 1;
            this.versionControl.Value = null;
            // 
            // radLabelVersion
            // 
            this.radLabelVersion.AutoSize = false;
            this.radLabelVersion.Font = new Font("Segoe UI", 9F);
            this.radLabelVersion.Location = new Point(19, 46);
            this.radLabelVersion.Name = "radLabelVersion";
            this.radLabelVersion.Size = new Size(100, 25);
            this.radLabelVersion.TabIndex = 0;
            this.radLabelVersion.Text = "Package Version";
            // 
            // mediaPathControl
            // 
            this.mediaPathControl.BackColor = Color.White;
            this.mediaPathControl.Location = new Point(191, 77);
            this.mediaPathControl.Name = "mediaPathControl";
            this.mediaPathControl.Padding = new Padding(0, 1, 0, 0);
            this.mediaPathControl.Size = new Size(435, 26);
            this.mediaPathControl.TabIndex = 2;
            this.mediaPathControl.Value = null;
            // 
            // radLabelComments
            // 
            this.radLabelComments.AutoSize = false;
            this.radLabelComments.Font = new Font("Segoe UI", 9F);
            this.radLabelComments.Location = new Point(19, 257);
            this.radLabelComments.Name = "radLabelComments";
            this.radLabelComments.Size = new Size(153, 87);
            this.radLabelComments.TabIndex = 4;
            this.radLabelComments.Text = "Comments";
            // 
            // commentsTextBox
            // 
            this.commentsTextBox.AutoSize = false;
            this.commentsTextBox.Font = new Font("Segoe UI", 9F);
            this.commentsTextBox.Location = new Point(191, 257);
            this.commentsTextBox.Multiline = true;
            this.commentsTextBox.Name = "commentsTextBox";
            this.commentsTextBox.Padding = new Padding(0, 1, 0, 0);
            this.commentsTextBox.Size = new Size(435, 171);
            this.commentsTextBox.TabIndex = 6;
            // 
            // radLabelDescription
            // 
            this.radLabelDescription.AutoSize = false;
            this.radLabelDescription.Font = new Font("Segoe UI", 9F);
            this.radLabelDescription.Location = new Point(19, 108);
            this.radLabelDescription.Name = "radLabelDescription";
            this.radLabelDescription.Size = new Size(153, 25);
            this.radLabelDescription.TabIndex = 3;
            this.radLabelDescription.Text = "Description";
            // 
            // editableTargetListControl
            // 
            this.editableTargetListControl.Location = new Point(207, 189);
            this.editableTargetListControl.Name = "editableTargetListControl";
            this.editableTargetListControl.Size = new Size(435, 100);
            this.editableTargetListControl.TabIndex = 6;
            this.editableTargetListControl.Value = null;
            // 
            // editableListGroupsControl
            // 
            this.editableListGroupsControl.Location = new Point(207, 83);
            this.editableListGroupsControl.Name = "editableListGroupsControl";
            this.editableListGroupsControl.Size = new Size(435, 100);
            this.editableListGroupsControl.TabIndex = 5;
            this.editableListGroupsControl.Value = null;
            // 
            // CustomPackagePropertyView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = Color.White;
            this.Controls.Add(this.panelContents);
            this.Name = "CustomPackagePropertyView";
            this.Size = new Size(676, 528);
            ((ISupportInitialize)this.panelContents).EndInit();
            this.panelContents.ResumeLayout(false);
            ((ISupportInitialize)this.radLabelMedia).EndInit();
            ((ISupportInitialize)this.IDControl).EndInit();
            ((ISupportInitialize)this.radLabelPackageID).EndInit();
            ((ISupportInitialize)this.radLabelVersion).EndInit();
            ((ISupportInitialize)this.radLabelComments).EndInit();
            ((ISupportInitialize)this.radLabelDescription).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Whether the fields are being set up, so no change is raised.
        /// </summary>
        private bool isSetup;

        /// <summary>
        /// The controls
        /// </summary>
        private List<Control> controls;

        /// <summary>
        /// Container of controls
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Whether the control is disposed.
        /// </summary>
        private bool disposed;

        private RadPanel panelContents;
        private RadLabel radLabelVersion;
        private RadLabel radLabelMedia;
        private RadLabel radLabelDescription;
        private EditableTargetListSettingValueControl editableTargetListControl;
        private EditableListSettingValueControl editableListGroupsControl;
        private RadLabel radLabelComments;
        private StringSettingValueControl mediaPathControl;
        private StringSettingValueControl versionControl;
        private RadLabel radLabelPackageID;
        private RadTextBoxControl IDControl;
        private RadTextBoxControl descriptionTextBox;
        private RadTextBoxControl commentsTextBox;
    }
}
