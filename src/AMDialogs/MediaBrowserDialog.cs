/*
 * Wraps a media browser control in a modal dialog with OK, Cancel and Remove assignment buttons. A
 * preset SelectedMediaRevision is pushed into the browser's static initial ids and makes Remove
 * assignment visible. The browser's Loaded and SelectedMediaChanged events keep OK enabled only
 * while a media is selected. OK checks the pick against that media's revisions before storing it
 * and closing. Cancel closes through the form's CancelButton.
 */
using System;
using System.Windows.Forms;
using BraviDor.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs
{
    /// <summary>
    /// Lets the user pick one revision of a media in the media store. OK returns the pick in
    /// SelectedMediaRevision; "Remove assignment", offered only when a revision was preset, closes
    /// with <see cref="DialogResult.No"/> so the caller can clear its assignment.
    /// </summary>
    public class MediaBrowserDialog : AMForm
    {
        /// <summary>
        /// Holds the preset value until OK overwrites it, so after Cancel or Remove assignment the
        /// getter still returns what the caller set.
        /// </summary>
        private MediaRevision _selectedMediaRevision;
        private System.ComponentModel.IContainer components;
        private MediaBrowserControl mediaBrowserControl;
        private RadPanel panelButtons;
        private RadButton buttonOk;
        private RadButton buttonCancel;
        private RadButton buttonRemoveAssignment;

        public MediaBrowserDialog()
        {
            InitializeComponent();
            // Both handlers recompute whether OK is enabled; Dispose detaches them again.
            mediaBrowserControl.Loaded += MediaBrowserControlOnLoaded;
            mediaBrowserControl.SelectedMediaChanged += MediaBrowserControlOnSelectedMediaChanged;
        }

        /// <summary>
        /// Set before the dialog is shown, it preselects that media and revision once the media are
        /// read; after OK it holds the revision the user picked.
        /// </summary>
        public MediaRevision SelectedMediaRevision
        {
            get { return _selectedMediaRevision; }
            set
            {
                // Stored even when null or not set, so the getter returns exactly what was
                // assigned.
                _selectedMediaRevision = value;
                // The browser reads its static initial ids once, when it loads.
                if (!MediaRevision.IsNullOrNotSet(value))
                {
                    // The ids are static, so they are shared by every browser; a null or not-set
                    // value leaves whatever ids were set earlier in place.
                    MediaBrowserControl.InitialMediaId = value.MediaId;
                    MediaBrowserControl.InitialRevisionId = value.Revision;
                }
                // Example: a caller that passes a null revision gets a dialog with only OK and
                // Cancel.
                buttonRemoveAssignment.Visible = !MediaRevision.IsNullOrNotSet(value);
            }
        }

        /// <summary>
        /// Raised on the UI thread once the media are read and the preselection is made.
        /// </summary>
        private void MediaBrowserControlOnLoaded(object sender, EventArgs e)
        {
            // If the preselection found no media, OK stays disabled until the user picks one.
            buttonOk.Enabled = mediaBrowserControl.SelectedMediaInfo != null;
        }

        private void MediaBrowserControlOnSelectedMediaChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = mediaBrowserControl.SelectedMediaInfo != null;
        }

        /// <summary>
        /// The revision list raises no event of its own, so the pick is checked here: the selected
        /// revision must belong to the selected media.
        /// </summary>
        private void ButtonOkClick(object sender, EventArgs e)
        {
            var media = mediaBrowserControl.SelectedMediaInfo;
            if (media == null)
            {
                AMMessageBox.ShowWarningMessage(this, "Please select a media.");
                return;
            }
            // A revision still selected from a previously chosen media fails this check, and the
            // dialog stays open.
            if (!media.Revisions.Contains(mediaBrowserControl.SelectedRevision))
            {
                AMMessageBox.ShowWarningMessage(this, "Please select a revision of the selected media.");
                return;
            }

            // The result is read from the browser, not built from the media and revision checked
            // above.
            _selectedMediaRevision = mediaBrowserControl.SelectedMediaRevision;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ButtonRemoveAssignmentClick(object sender, EventArgs e)
        {
            // No instead of Cancel lets the caller tell a removal from a dismissal.
            DialogResult = DialogResult.No;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached before the components are disposed.
                mediaBrowserControl.Loaded -= MediaBrowserControlOnLoaded;
                mediaBrowserControl.SelectedMediaChanged -= MediaBrowserControlOnSelectedMediaChanged;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK starts disabled and has no DialogResult, so it closes only through ButtonOkClick. As
        /// AcceptButton, Enter runs the same checks. Remove assignment starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            mediaBrowserControl = new MediaBrowserControl();
            panelButtons = new RadPanel();
            buttonOk = new RadButton();
            buttonCancel = new RadButton();
            buttonRemoveAssignment = new RadButton();
            ((System.ComponentModel.ISupportInitialize)panelButtons).BeginInit();
            panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)buttonOk).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonRemoveAssignment).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // mediaBrowserControl
            // 
            mediaBrowserControl.Dock = DockStyle.Fill;
            mediaBrowserControl.Location = new System.Drawing.Point(0, 0);
            mediaBrowserControl.Name = "mediaBrowserControl";
            mediaBrowserControl.Padding = new Padding(5);
            mediaBrowserControl.Size = new System.Drawing.Size(600, 380);
            mediaBrowserControl.TabIndex = 0;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(buttonRemoveAssignment);
            panelButtons.Controls.Add(buttonOk);
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new System.Drawing.Point(0, 380);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new System.Drawing.Size(600, 39);
            panelButtons.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)panelButtons.GetChildAt(0).GetChildAt(1)).BoxStyle = BorderBoxStyle.FourBorders;
            ((Telerik.WinControls.Primitives.BorderPrimitive)panelButtons.GetChildAt(0).GetChildAt(1)).LeftWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)panelButtons.GetChildAt(0).GetChildAt(1)).RightWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)panelButtons.GetChildAt(0).GetChildAt(1)).BottomWidth = 0F;
            // 
            // buttonRemoveAssignment
            // 
            buttonRemoveAssignment.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonRemoveAssignment.Location = new System.Drawing.Point(12, 8);
            buttonRemoveAssignment.Name = "buttonRemoveAssignment";
            buttonRemoveAssignment.Size = new System.Drawing.Size(130, 24);
            buttonRemoveAssignment.TabIndex = 300;
            buttonRemoveAssignment.Text = "Remove assignment";
            buttonRemoveAssignment.Visible = false;
            buttonRemoveAssignment.Click += ButtonRemoveAssignmentClick;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.Enabled = false;
            buttonOk.Location = new System.Drawing.Point(432, 8);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 24);
            buttonOk.TabIndex = 100;
            buttonOk.Text = "OK";
            buttonOk.Click += ButtonOkClick;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(513, 8);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 24);
            buttonCancel.TabIndex = 200;
            buttonCancel.Text = "Cancel";
            // 
            // MediaBrowserDialog
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            BackColor = System.Drawing.Color.White;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(600, 419);
            Controls.Add(mediaBrowserControl);
            Controls.Add(panelButtons);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(500, 300);
            Name = "MediaBrowserDialog";
            RootElement.ApplyShapeToControl = true;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select media";
            ((System.ComponentModel.ISupportInitialize)panelButtons).EndInit();
            panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)buttonOk).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonRemoveAssignment).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
