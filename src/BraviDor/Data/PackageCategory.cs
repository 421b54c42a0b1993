using System;
using BraviDor.Data.Types;

namespace BraviDor.Data
{
    /// <summary>
    /// A folder of the package tree; categories nest through <see cref="Parent"/>.
    /// </summary>
    public class PackageCategory : IAMObject
    {
        private Guid _parentId;
        private PackageCategory _parent;

        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The id of <see cref="Parent"/>; Guid.Empty for a top-level category.
        /// </summary>
        public Guid ParentId
        {
            get => _parent?.Id ?? _parentId;
            set
            {
                _parentId = value;
                if (_parent != null && _parent.Id != value)
                {
                    _parent = null;
                }
            }
        }

        public PackageCategory Parent
        {
            get => _parent;
            set
            {
                _parent = value;
                _parentId = value?.Id ?? Guid.Empty;
            }
        }

        /// <summary>
        /// Stores the category in the environment of <see cref="DataManager.Current"/>, adding it
        /// when that environment does not have it yet.
        /// </summary>
        public void Save()
        {
            var manager = DataManager.Current ?? throw new InvalidOperationException("No environment is loaded.");
            manager.UpsertPackageCategory(this);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
