/*
 * Shows one imported file-system object as a read-only name with Browse, Open and Remove buttons,
 * and keeps a working copy of it while the user edits. Subclasses supply the real work through
 * AssignFile, OpenFile and RemoveFile(ImportedFileSystemObject). Browse and Remove record the
 * replaced object in FilesToRemove, and Browse also records each new import in ImportedFiles. The
 * owner then calls either RemoveFiles to delete what was replaced or Revert to delete what was
 * imported, and both empty the lists. Changed is raised after each successful browse or remove.
 */
using AM.Data.Entities.Types;
using AM.Data.Types;
using AM.Data.WellKnown;
using BraviDor.UI.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using ImportedFileSystemObject = BraviDor.Data.Types.ImportedFileSystemObject;

namespace BraviDor.UI.Controls.SettingValueControls
{
    /// <summary>
    /// Exposes its current value, type and emptiness through IValueControl, and announces edits
    /// through the Changed event.
    /// </summary>
    public class ImportFileSystemObjectSettingValueControl : UserControl, IValueControl
    {
        #region Variables

        private ImportedFileSystemObject _value;

        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadPanel panel1;
        private Telerik.WinControls.UI.RadButton buttonBrowse;
        private Telerik.WinControls.UI.RadButton buttonOpen;
        private ToolTip toolTip;
        private AMTextBox textBoxValue;
        private Telerik.WinControls.UI.RadButton buttonRemove;

        #endregion

        #region Properties

        protected Image ButtonBrowseIcon
        {
            get { return buttonBrowse.Image; }
            set { buttonBrowse.Image = value; }
        }

        protected string ButtonBrowseToolTip
        {
            get { return toolTip.GetToolTip(buttonBrowse); }
            set { toolTip.SetToolTip(buttonBrowse, value); }
        }

        protected Image ButtonOpenIcon
        {
            get { return buttonOpen.Image; }
            set { buttonOpen.Image = value; }
        }

        protected string ButtonOpenToolTip
        {
            get { return toolTip.GetToolTip(buttonOpen); }
            set { toolTip.SetToolTip(buttonOpen, value); }
        }

        protected string TextBoxValueText
        {
            get { return textBoxValue.Text; }
            set { textBoxValue.Text = value; }
        }
        
        /// <summary>
        /// A value of zero or less turns off the file-name length check in IsFileNameTooLong.
        /// </summary>
        public int MaxFileNameLength { get; set; }

        protected CommonDialog OpenDialog { get; set; }
        protected string RemoveConfirmationMessage { get; set; }

        /// <summary>
        /// The setter stores the result of Clone() rather than the passed instance. Setting the
        /// text first raises TextChanged, which turns the buttons on for a non-empty name. The Open
        /// button is then set from the Id, so an object with a name but an empty Id leaves Open
        /// off. A null value clears the stored object but leaves the text as it was.
        /// </summary>
        protected ImportedFileSystemObject Value
        {
            get { return _value; }
            set
            {
                if (value != null)
                {
                    _value = (ImportedFileSystemObject)value.Clone();
                    textBoxValue.Text = value.Name;
                    buttonOpen.Enabled = value.Id != Guid.Empty;
                }
                else
                {
                    _value = null;
                    buttonOpen.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Setting a name has no effect while Value is null.
        /// </summary>
        public string FileName
        {
            get { return textBoxValue.Text; }
            set
            {
                if(Value != null)
                {
                    Value.Name = value;
                    this.textBoxValue.Text = value;
                }
            }
        }

        Type IValueControl.Type
        {
            get { return typeof(ImportedFileSystemObject); }
        }

        object IValueControl.Value
        {
            get { return Value; }
        }

        /// <summary>
        /// Counts as empty both when there is no value and when the value has been cleared to
        /// Guid.Empty, which is how RemoveFile() marks a removal.
        /// </summary>
        bool IValueControl.IsEmpty
        {
            get { return Value == null || Value.Id == Guid.Empty; }
        }

        /// <summary>
        /// Holds clones of objects replaced or removed during the edit. RemoveFiles deletes them
        /// and Revert discards them.
        /// </summary>
        public List<ImportedFileSystemObject> FilesToRemove { get; private set; }

        /// <summary>
        /// Holds clones of each object imported during the edit, in import order. Revert deletes
        /// all of them, and RemoveFiles deletes all but the last.
        /// </summary>
        public List<ImportedFileSystemObject> ImportedFiles { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Protected, so only derived controls are created. They are expected to set OpenDialog,
        /// the icons, the tooltips and RemoveConfirmationMessage.
        /// </summary>
        protected ImportFileSystemObjectSettingValueControl()
        {
            InitializeComponent();
            FilesToRemove = new List<ImportedFileSystemObject>();
            ImportedFiles = new List<ImportedFileSystemObject>();
            this.textBoxValue.KeyPressed += this.PressedDeleteKey;
        }

        #endregion

        #region Methods

        private void OnLoad(object sender, EventArgs e)
        {
            this.RefreshButtonEnabledState();
        }

        #region ValueControl

        public event EventHandler Changed;

        public void OnChanged(EventArgs e)
        {
            this.Changed?.Invoke(this, e);
        }

        #endregion ValueControl

        private void ButtonBrowseOnClick(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens when no dialog is set, when the user cancels, or when there is
                // no current value for the subclass to attach the import to.
                if (OpenDialog != null && OpenDialog.ShowDialog() == DialogResult.OK && Value != null)
                {
                    // The length check applies only to FileDialog instances, so a folder dialog
                    // skips it.
                    if (OpenDialog is FileDialog fileDialog && this.IsFileNameTooLong(fileDialog.FileName)) 
                    {
                        AMMessageBox.ShowWarningMessage("The specified file name is too long. The file name must be less than 73 characters.\n" +
                                           "Please, rename file and try again.");
                        return;
                    }

                    // The clone is taken before AssignFile replaces Value, so the object being
                    // replaced can still be queued for deletion.
                    ImportedFileSystemObject oldFile = (ImportedFileSystemObject)Value.Clone();
                    AssignFile();
                    FilesToRemove.Add(oldFile);
                    if (Value != null)
                    {
                        ImportedFiles.Add((ImportedFileSystemObject)this.Value.Clone());
                    }

                    OnChanged(e);
                }
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Measures only the final path segment. For example, with a limit of 72,
        /// "C:\\docs\\report.docx" gives 11 and passes. For a null path the length is null, and the
        /// lifted comparison is false.
        /// </summary>
        private bool IsFileNameTooLong(string path)
        {
            bool isTooLong = false;
            if (MaxFileNameLength > 0)
            {
                int? fileNameLength = Path.GetFileName(path)?.Length;
                if (fileNameLength > MaxFileNameLength)
                {
                    isTooLong = true;
                }
            }
            return isTooLong;
        }

        protected virtual void AssignFile()
        {
        }

        private void ButtonOpenOnClick(object sender, EventArgs e)
        {
            try
            {
                this.OpenFile();
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex);
            }
        }

        protected virtual void OpenFile()
        {
        }

        private void textBoxValue_TextChanged(object sender, EventArgs e)
        {
            this.RefreshButtonEnabledState();
        }

        private void ButtonRemoveOnClick(object sender, EventArgs e)
        {
            try
            {
                if (Value == null)
                {
                    return;
                }

                ImportedFileSystemObject oldFile = (ImportedFileSystemObject)Value.Clone();
                // The old object is queued and Changed is raised only when the user confirms the
                // removal.
                if (RemoveFile())
                {
                    FilesToRemove.Add(oldFile);
                    OnChanged(e);
                }
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Marks the value as removed by clearing its Id and Name rather than setting Value to
        /// null, so IsEmpty becomes true. Clearing the text disables both buttons through
        /// TextChanged. Any exception is shown as a warning and the result is false.
        /// </summary>
        protected bool RemoveFile()
        {
            try
            {
                if (FileName != null && 
                    AMMessageBox.ShowWarningMessage(RemoveConfirmationMessage, MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    TextBoxValueText = string.Empty;
                    Value.Id = Guid.Empty;
                    Value.Name = null;
                    return true;
                }
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowWarningMessage(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Run after the edit is kept. The last entry in ImportedFiles is the most recent import,
        /// so it is skipped and survives.
        /// </summary>
        public void RemoveFiles()
        {
            foreach (ImportedFileSystemObject fileToRemove in FilesToRemove)
            {
                RemoveFile(fileToRemove);
            }
            FilesToRemove.Clear();
            
            if (ImportedFiles.Any())
            {
                for (int i = 0; i < ImportedFiles.Count - 1; i++)
                {
                    RemoveFile(ImportedFiles[i]);
                }

                ImportedFiles.Clear();
            }
        }

        /// <summary>
        /// Run when the edit is abandoned. It deletes every import, including the last. Replaced
        /// objects are only forgotten, not deleted.
        /// </summary>
        public void Revert()
        {
            foreach (ImportedFileSystemObject importedFile in ImportedFiles)
            {
                RemoveFile(importedFile);
            }
            
            ImportedFiles.Clear();
            FilesToRemove.Clear();
        }

        protected virtual void RemoveFile(ImportedFileSystemObject file)
        {
        }

        /// <summary>
        /// The text box is read-only, so the Delete key leads into the same confirmed remove path
        /// as the Remove button.
        /// </summary>
        private void PressedDeleteKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && !string.IsNullOrEmpty(this.textBoxValue.Text))
            {
                ButtonRemoveOnClick(sender, e);
            }
        }
        
        private void RefreshButtonEnabledState()
        {
            if (string.IsNullOrEmpty(this.textBoxValue.Text))
            {
                this.buttonOpen.Enabled = false;
                this.buttonRemove.Enabled = false;
            }
            else
            {
                this.buttonOpen.Enabled = true;
                this.buttonRemove.Enabled = true;
            }
        }
        #endregion Methods

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box fills the space left of a right-docked panel holding Browse, Open and
        /// Remove. Only Remove gets its icon and tooltip here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new Telerik.WinControls.UI.RadPanel();
            this.buttonRemove = new Telerik.WinControls.UI.RadButton();
            this.buttonOpen = new Telerik.WinControls.UI.RadButton();
            this.buttonBrowse = new Telerik.WinControls.UI.RadButton();
            this.toolTip = new ToolTip(this.components);
            this.textBoxValue = new AMTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxValue)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonRemove);
            this.panel1.Controls.Add(this.buttonOpen);
            this.panel1.Controls.Add(this.buttonBrowse);
            this.panel1.Dock = DockStyle.Right;
            this.panel1.Location = new Point(311, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(86, 25);
            this.panel1.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panel1.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Image = Properties.Resources.remove;
            this.buttonRemove.ImageAlignment = ContentAlignment.MiddleCenter;
            this.buttonRemove.Location = new Point(56, 0);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Padding = new Padding(0, 0, 1, 1);
            this.buttonRemove.Size = new Size(22, 22);
            this.buttonRemove.TabIndex = 3;
            this.toolTip.SetToolTip(this.buttonRemove, "Remove File");
            this.buttonRemove.Click += new EventHandler(this.ButtonRemoveOnClick);
            // 
            // buttonOpen
            // 
            this.buttonOpen.ImageAlignment = ContentAlignment.MiddleCenter;
            this.buttonOpen.Location = new Point(31, 0);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Padding = new Padding(0, 0, 1, 1);
            this.buttonOpen.Size = new Size(22, 22);
            this.buttonOpen.TabIndex = 2;
            this.buttonOpen.Click += new EventHandler(this.ButtonOpenOnClick);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.ImageAlignment = ContentAlignment.MiddleCenter;
            this.buttonBrowse.Location = new Point(6, 0);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Padding = new Padding(0, 0, 1, 1);
            this.buttonBrowse.Size = new Size(22, 22);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Click += new EventHandler(this.ButtonBrowseOnClick);
            // 
            // textBoxValue
            // 
            this.textBoxValue.AutoSize = false;
            this.textBoxValue.Dock = DockStyle.Fill;
            this.textBoxValue.Location = new Point(0, 1);
            this.textBoxValue.MaximumSize = new Size(0, 22);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.ReadOnly = true;
            this.textBoxValue.RootElement.MaxSize = new Size(0, 22);
            this.textBoxValue.Size = new Size(311, 22);
            this.textBoxValue.TabIndex = 0;
            this.textBoxValue.TextChanged += new EventHandler(this.textBoxValue_TextChanged);
            // 
            // ImportFileSystemObjectSettingValueControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.panel1);
            this.Name = "ImportFileSystemObjectSettingValueControl";
            this.Padding = new Padding(0, 1, 0, 0);
            this.Size = new Size(397, 26);
            this.Load += new EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxValue)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
