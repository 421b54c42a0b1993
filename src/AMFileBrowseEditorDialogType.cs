namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Identifies which dialog type to use when browsing for/saving files.
    /// </summary>
    public enum AMFileBrowseEditorDialogType
    {
        /// <summary>
        /// Chooses between an open dialog and a save dialog.
        /// </summary>
        OpenFileDialog,
        SaveFileDialog
    }
}
