using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraviDor.Data;
using BraviDor.Data.WellKnown;

namespace BraviDor.UI.Data
{
    /// <summary>
    /// Writes a package brought from elsewhere (a blueprint, another environment) into the
    /// environment of a manager, where it replaces the package with the same id.
    /// </summary>
    internal static class PackageTransfer
    {
        /// <summary>
        /// Stores the package with the given global settings, its private settings and its action
        /// sets and items. The caller checks the name and takes the lock first. With
        /// <paramref name="clearStoredParts"/> the stored action sets and private settings of the
        /// package are removed before, so none of the old ones stay behind; global settings the
        /// package no longer has are deleted.
        /// </summary>
        public static void Write(DataManager manager, Package package, List<Variable> globals, bool clearStoredParts)
        {
            var environment = manager.Environment;
            var oldGlobals = environment.GetGlobalVariables(package.Id);
            if (clearStoredParts)
            {
                var folder = EnvironmentFolders.PackageFolder(environment.Path, package.Id);
                DeleteFolder(Path.Combine(folder, EnvironmentFolders.Actions));
                DeleteFile(Path.Combine(folder, EnvironmentFolders.PrivateVariablesFile));
            }

            manager.EditPackage(package);

            foreach (var old in oldGlobals.Where(o => globals.All(g => g.Id != o.Id)))
            {
                manager.DeleteVariable(old);
            }

            foreach (var variable in globals)
            {
                manager.SaveVariable(variable);
            }

            var firstPrivate = package.PrivateVariables.FirstOrDefault();
            if (firstPrivate != null)
            {
                // Storing one private variable writes all of them.
                manager.SaveVariable(firstPrivate);
            }

            manager.SaveActionItems(package.Id);
        }

        public static void DeleteFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        public static void DeleteFile(string file)
        {
            if (System.IO.File.Exists(file))
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
