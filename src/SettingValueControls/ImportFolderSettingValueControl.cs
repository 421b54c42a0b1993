/*
 * Adapts the import control to folders. It chooses a folder with FolderBrowserDialog, imports it
 * into the package of the current value, opens it in Explorer and deletes folders through the data
 * manager. The base class runs the browse, remove and cleanup flow and calls these overrides.
 */
using AM.Data.Types;
using BraviDor.UI.Data;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ImportedFileSystemObject = BraviDor.Data.Types.ImportedFileSystemObject;
using ImportedFolder = BraviDor.Data.Types.ImportedFolder;

namespace BraviDor.UI.Controls.SettingValueControls
{
    public class ImportFolderSettingValueControl : ImportFileSystemObjectSettingValueControl, IValueControl
    {
        #region Variables

        private System.ComponentModel.IContainer components;

        #endregion

        #region Properties

        /// <summary>
        /// The cast yields null when the base value is not an ImportedFolder.
        /// </summary>
        public new ImportedFolder Value
        {
            get { return base.Value as ImportedFolder; }
            set { base.Value = value; }
        }
        
        public string FolderName
        {
            get { return FileName; }
            set { FileName = value; }
        }

        Type IValueControl.Type
        {
            get { return typeof(ImportedFolder); }
        }

        /// <summary>
        /// Because this dialog is not a FileDialog, the base browse handler skips the file-name
        /// length check for folders.
        /// </summary>
        private new FolderBrowserDialog OpenDialog
        {
            get { return base.OpenDialog as FolderBrowserDialog; }
            set { base.OpenDialog = value; }
        }
        #endregion

        #region Constructors

        public ImportFolderSettingValueControl()
        {
            InitializeComponent();
            ButtonBrowseIcon = Properties.Resources.import_folder;
            ButtonBrowseToolTip = "Import Folder";
            ButtonOpenIcon = Properties.Resources.Folder;
            ButtonOpenToolTip = "Open Folder";
            OpenDialog = new FolderBrowserDialog();
            RemoveConfirmationMessage = "Are you sure you want to delete this folder?";
        }
        #endregion
        #region Methods

        /// <summary>
        /// The base handler calls this only after the dialog returns OK and Value is non-null, so
        /// PackageGuid can be read. The result passes through the base setter, which stores its
        /// clone.
        /// </summary>
        protected override void AssignFile()
        {
            this.Value = UIDataController.Controller.Manager.ImportFolder(OpenDialog.SelectedPath, Value.PackageGuid);
        }

        protected override void OpenFile()
        {
            var folderPath = UIDataController.Controller.Environment.GetImportedFolderPath(Value);
            // Quoting the path keeps a folder path that contains spaces as a single argument to
            // Explorer.
            Process.Start("explorer.exe", "\"" + folderPath + "\"");
        }

        protected override void RemoveFile(ImportedFileSystemObject file)
        {
            // The cast yields null for any object that is not a folder.
            UIDataController.Controller.Manager.DeleteImportedFolder(file as ImportedFolder);
        }
        #endregion

        #region Component Designer generated code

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
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
