/*
 * Specializes the import control for single files: the constructor sets up an OpenFileDialog,
 * icons, tooltips, confirmation text and a name-length limit, and the overrides supply how a file
 * is imported, deleted and opened through UIDataController. Assigning Value keeps the dialog's
 * filter in step with the file's own ExtensionFilter.
 */
using BraviDor.Data.Types;
using BraviDor.UI.Data;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.SettingValueControls
{
    public partial class ImportFileSettingValueControl : ImportFileSystemObjectSettingValueControl, IValueControl
    {
        /// <summary>
        /// Gets or sets the file that is being edited.
        /// </summary>
        public new ImportedFile Value
        {
            get
            {
                // Uses as, so a base value of another type reads as null here.
                return base.Value as ImportedFile;
            }
            set
            {
                base.Value = value;
                if (value != null)
                {
                    if (this.OpenDialog != null)
                    {
                        // The dialog filter follows the assigned file, so every import through
                        // AssignFile, which sets Value again, refreshes it.
                        this.OpenDialog.Filter = value.ExtensionFilter;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the import file's extension filter.
        /// </summary>
        public string ExtensionFilter { get; set; }

        private new OpenFileDialog OpenDialog
        {
            get
            {
                return base.OpenDialog as OpenFileDialog;
            }
            set
            {
                base.OpenDialog = value;
            }
        }

        #region IValueControl Members

        Type IValueControl.Type
        {
            get { return typeof(ImportedFile); }
        }
        #endregion

        public ImportFileSettingValueControl()
        {
            InitializeComponent();

            this.OpenDialog = new OpenFileDialog()
            {
                Title = "Choose which file to import"
            };

            this.ButtonBrowseIcon = Properties.Resources.ImportFile;
            this.ButtonBrowseToolTip = "Import File";

            this.ButtonOpenIcon = Properties.Resources.File;
            this.ButtonOpenToolTip = "Open File";

            this.RemoveConfirmationMessage = "Are you sure you want to delete this file?";
            this.MaxFileNameLength = 72;
        }

        #region implemented abstract members of ImportFileSystemObjectSettingValueControl

        protected override void AssignFile()
        {
            // Imports the chosen path under the package of the file currently held, passing this
            // control's ExtensionFilter, and replaces Value with the returned file.
            this.Value = UIDataController.Controller.Manager.ImportFile(this.OpenDialog.FileName, this.ExtensionFilter, ((ImportedFileSystemObject)this.Value).PackageGuid);
        }

        protected override void RemoveFile(ImportedFileSystemObject file)
        {
            UIDataController.Controller.Manager.DeleteImportedFile(file as ImportedFile);
        }

        protected override void OpenFile()
        {
            // Tries the shell EDIT verb first and falls back to OPEN; if OPEN fails with the
            // no-association code, the user is offered Notepad instead.
            string path = UIDataController.Controller.Environment.GetImportedFilePath(this.Value);
            var start = new ProcessStartInfo(path)
            {
                UseShellExecute = true,
                Verb = "EDIT"
            };
            try
            {
                Process.Start(start);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                int ec = e.NativeErrorCode;
                start.Verb = "OPEN";
                try
                {
                    Process.Start(start);
                }
                catch (System.ComponentModel.Win32Exception e2)
                {
                    ec = e2.NativeErrorCode;
                    if (ec == 1155) //No application is associated with the specified file for this operation.
                    {
                        this.SuggestOpenWithNotepad(path);
                    }
                }
                // Either attempt failing with code 2 leads to one error message naming the path.
                if (e.NativeErrorCode == 2 || ec == 2)  //File not found
                {
                    AMMessageBox.ShowErrorMessage($"Unable to open file: {path}");
                }
            }
            catch (System.InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Notepad starts only when the user answers Yes in the warning box.
        /// </summary>
        private void SuggestOpenWithNotepad(string path)
        {
            if (AMMessageBox.ShowWarningMessage("There is no application associated with this file extension, would you like to open it in notepad?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Process.Start("notepad.exe", path);
            }
        }
        #endregion
    }
}
