using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data.Types;

namespace BraviDor.Data.Factories
{
    /// <summary>
    /// Makes the copies that copying and importing objects need.
    /// </summary>
    internal static class Copies
    {
        /// <summary>
        /// Deep copies of overrides, owned by another collection, package or computer.
        /// </summary>
        public static List<OverriddenVariable> CopyOverrides(IEnumerable<OverriddenVariable> overrides, Scope scope, Guid ownerId)
        {
            return overrides.Select(v =>
            {
                var copy = (OverriddenVariable)v.Clone();
                copy.Scope = scope;
                copy.ScopeElementId = ownerId;
                return copy;
            }).ToList();
        }

        /// <summary>
        /// A copy of a variable for another package: the same id, the new owner, and imported
        /// files and folders pointing at the new package.
        /// </summary>
        public static T CopyVariableTo<T>(T variable, Guid packageId) where T : Variable
        {
            var copy = (T)variable.Clone();
            copy.ParentId = packageId;
            if (copy.Value is ImportedFileSystemObject imported && imported.Id != Guid.Empty)
            {
                imported.PackageGuid = packageId;
            }

            return copy;
        }

        /// <summary>
        /// Copies a folder with all it holds; a missing source copies nothing.
        /// </summary>
        public static void CopyFolder(string source, string target)
        {
            if (!System.IO.Directory.Exists(source))
            {
                return;
            }

            System.IO.Directory.CreateDirectory(target);
            foreach (var file in System.IO.Directory.GetFiles(source))
            {
                System.IO.File.Copy(file, System.IO.Path.Combine(target, System.IO.Path.GetFileName(file)), true);
            }

            foreach (var folder in System.IO.Directory.GetDirectories(source))
            {
                CopyFolder(folder, System.IO.Path.Combine(target, System.IO.Path.GetFileName(folder)));
            }
        }
    }
}
