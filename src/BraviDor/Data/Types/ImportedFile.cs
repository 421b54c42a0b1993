namespace BraviDor.Data.Types
{
    /// <summary>
    /// An imported file, with the filter offered when the user picks the file to import.
    /// </summary>
    public class ImportedFile : ImportedFileSystemObject
    {
        public string ExtensionFilter { get; set; } = string.Empty;
    }
}
