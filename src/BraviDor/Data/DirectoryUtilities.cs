using System;
using System.IO;
using System.Text.RegularExpressions;
using BraviDor.Data.Factories;

namespace BraviDor.Data
{
    /// <summary>
    /// Helpers for imported files and folders, whose stored names end with "_&lt;guid&gt;" (before
    /// the extension of a file).
    /// </summary>
    public static class DirectoryUtilities
    {
        private static readonly Regex TrailingGuid = new Regex(
            "_([0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}|[0-9a-fA-F]{32})$",
            RegexOptions.Compiled);

        /// <summary>
        /// Copies the imported file or folder at <paramref name="path"/> to the same place under its
        /// name without the trailing GUID ("setup_&lt;guid&gt;.msi" becomes "setup.msi") and returns
        /// the path of that copy, so it can be imported again under a new GUID. A name without a
        /// trailing GUID is returned as it is.
        /// </summary>
        public static string GetFilePathWithStrippedTrailingGuid(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            var folder = Path.GetDirectoryName(path) ?? string.Empty;
            var name = Path.GetFileName(path);
            string strippedName;
            if (TrailingGuid.IsMatch(name))
            {
                strippedName = TrailingGuid.Replace(name, string.Empty);
            }
            else
            {
                var extension = Path.GetExtension(name);
                var baseName = Path.GetFileNameWithoutExtension(name);
                if (!TrailingGuid.IsMatch(baseName))
                {
                    return path;
                }

                strippedName = TrailingGuid.Replace(baseName, string.Empty) + extension;
            }

            var strippedPath = Path.Combine(folder, strippedName);
            if (Directory.Exists(path))
            {
                Copies.CopyFolder(path, strippedPath);
            }
            else if (System.IO.File.Exists(path))
            {
                System.IO.File.Copy(path, strippedPath, true);
            }

            return strippedPath;
        }
    }
}
