using System;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// An object of the environment that nests in another of its kind through <see cref="Parent"/>
    /// (collections, package categories).
    /// </summary>
    public abstract class NestedObject<T> : IAMObject where T : NestedObject<T>
    {
        private Guid _parentId;
        private T _parent;

        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The id of <see cref="Parent"/>; Guid.Empty for a top-level object.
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

        public T Parent
        {
            get => _parent;
            set
            {
                _parent = value;
                _parentId = value?.Id ?? Guid.Empty;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
