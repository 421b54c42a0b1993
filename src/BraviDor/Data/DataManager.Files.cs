using System;
using BraviDor.Data.Factories;
using BraviDor.Data.Types;

namespace BraviDor.Data
{
    /// <summary>
    /// Files and folders imported into a package (values of imported-file and imported-folder
    /// settings): they are copied into the package's Files folder under their name with
    /// "_&lt;guid&gt;" added, so several imports of the same name stay apart.
    /// </summary>
    public partial class DataManager
    {
        /// <summary>
        /// Copies a file into the Files folder of the package (or plugin; Guid.Empty: the
        /// environment's configuration folder) and returns the value that refers to the copy.
        /// </summary>
        public ImportedFile ImportFile(string path, string extensionFilter, Guid packageId)
        {
            return ImportFile(path, extensionFilter, packageId, System.IO.Path.GetFileName(path));
        }

        /// <summary>
        /// Copies a folder with all it holds into the Files folder of the package (or plugin) and
        /// returns the value that refers to the copy.
        /// </summary>
        public ImportedFolder ImportFolder(string path, Guid packageId)
        {
            return ImportFolder(path, packageId, System.IO.Path.GetFileName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)));
        }

        /// <summary>
        /// Removes the stored copy of an imported file; null does nothing.
        /// </summary>
        public void DeleteImportedFile(ImportedFile file)
        {
            var path = file == null ? null : RequireEnvironment().GetImportedFilePath(file);
            if (path != null)
            {
                DeleteFile(path);
            }
        }

        /// <summary>
        /// Removes the stored copy of an imported folder; null does nothing.
        /// </summary>
        public void DeleteImportedFolder(ImportedFolder folder)
        {
            var path = folder == null ? null : RequireEnvironment().GetImportedFolderPath(folder);
            if (path != null && System.IO.Directory.Exists(path))
            {
                System.IO.Directory.Delete(path, true);
            }
        }

        private ImportedFile ImportFile(string path, string extensionFilter, Guid packageId, string originalName)
        {
            var id = Guid.NewGuid();
            var name = $"{System.IO.Path.GetFileNameWithoutExtension(originalName)}_{id}{System.IO.Path.GetExtension(originalName)}";
            var folder = RequireEnvironment().GetFilesFolder(packageId);
            System.IO.Directory.CreateDirectory(folder);
            System.IO.File.Copy(path, System.IO.Path.Combine(folder, name), false);
            return new ImportedFile
            {
                Id = id,
                Name = name,
                PackageGuid = packageId,
                ExtensionFilter = extensionFilter ?? string.Empty
            };
        }

        private ImportedFolder ImportFolder(string path, Guid packageId, string originalName)
        {
            var id = Guid.NewGuid();
            var name = $"{originalName}_{id}";
            var folder = RequireEnvironment().GetFilesFolder(packageId);
            Copies.CopyFolder(path, System.IO.Path.Combine(folder, name));
            return new ImportedFolder
            {
                Id = id,
                Name = name,
                PackageGuid = packageId
            };
        }

        /// <summary>
        /// The name an imported file or folder had before "_&lt;id&gt;" was added.
        /// </summary>
        private static string OriginalName(string storedName, Guid id)
        {
            var suffix = "_" + id;
            var extension = System.IO.Path.GetExtension(storedName);
            var baseName = System.IO.Path.GetFileNameWithoutExtension(storedName);
            if (baseName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
            {
                return baseName.Substring(0, baseName.Length - suffix.Length) + extension;
            }

            return storedName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) ? storedName.Substring(0, storedName.Length - suffix.Length) : storedName;
        }
    }
}
