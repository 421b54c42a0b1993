namespace BraviDor.Data.Types
{
    /// <summary>
    /// An imported folder.
    /// </summary>
    public class ImportedFolder : ImportedFileSystemObject
    {
    }
}
