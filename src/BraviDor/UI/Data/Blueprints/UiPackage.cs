using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraviDor.Data;
using BraviDor.Data.WellKnown;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// A package of a blueprint: a copy of the package (settings, private settings, action sets),
    /// its global settings, its icon, the media it is assigned on import and where its imported
    /// files are taken from when the blueprint is written.
    /// </summary>
    public class UiPackage
    {
        public UiPackage(Package package, List<UiVariable> globalVariables)
        {
            Package = package;
            GlobalVariables = globalVariables ?? new List<UiVariable>();
        }

        public Guid Id => Package.Id;

        public string Name => Package.Name;

        public Package Package { get; set; }

        public List<UiVariable> GlobalVariables { get; set; }

        /// <summary>
        /// The media revision chosen for the package on import; null keeps the package's own.
        /// </summary>
        public PackageMediaStorage MediaStorage { get; set; }

        /// <summary>
        /// The folder whose files the package's "Files" folder gets in a written blueprint; null
        /// when they come from the archive the blueprint was read from.
        /// </summary>
        internal string FilesFolder { get; set; }

        internal byte[] IconData { get; set; }

        /// <summary>
        /// Takes the package's imported files from its folder in the current environment (when the
        /// environment has the package), so that a blueprint written again carries the files as
        /// they are now.
        /// </summary>
        public void UpdatePackageFilePath()
        {
            var package = UIDataController.Controller.Environment?.Packages.FirstOrDefault(p => p.Id == Id);
            if (package != null && !string.IsNullOrEmpty(package.Path))
            {
                FilesFolder = Path.Combine(package.Path, EnvironmentFolders.Files);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
