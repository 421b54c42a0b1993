using System;
using System.IO;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMDialogs
{
    /// <summary>
    /// Folder picker over the WinForms <see cref="FolderBrowserDialog"/> that accepts any text as
    /// its starting path: a file path, or a folder that does not exist (yet), opens at the nearest
    /// existing folder above it.
    /// </summary>
    public class FolderBrowserDialogEx
    {
        /// <summary>
        /// The path the dialog starts from; after OK, the folder the user chose.
        /// </summary>
        public string SelectedPath { get; set; }

        /// <summary>
        /// Shows the picker modally. SelectedPath changes only when the user confirms with OK.
        /// </summary>
        public DialogResult ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog { ShowNewFolderButton = true, SelectedPath = GetExistingFolder(SelectedPath) })
            {
                var result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }

        /// <summary>
        /// Walks up from the path to the first folder that exists; an empty or invalid path gives an
        /// empty string, which starts the picker at its default root.
        /// </summary>
        private static string GetExistingFolder(string path)
        {
            try
            {
                var folder = string.IsNullOrWhiteSpace(path) ? null : Path.GetFullPath(path.Trim());
                while (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    folder = Path.GetDirectoryName(folder);
                }
                return folder ?? string.Empty;
            }
            catch (Exception)
            {
                // Characters a path cannot hold make GetFullPath throw; the picker then opens at its
                // default root.
                return string.Empty;
            }
        }
    }
}
