using System;
using BraviDor.Data.Types;

namespace BraviDor.Data
{
    /// <summary>
    /// A folder of the package tree; categories nest through <see cref="Parent"/>.
    /// </summary>
    public class PackageCategory : NestedObject<PackageCategory>
    {
        /// <summary>
        /// Stores the category in the environment of <see cref="DataManager.Current"/>, adding it
        /// when that environment does not have it yet.
        /// </summary>
        public void Save()
        {
            var manager = DataManager.Current ?? throw new InvalidOperationException("No environment is loaded.");
            manager.UpsertPackageCategory(this);
        }
    }
}
