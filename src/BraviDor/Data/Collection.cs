using System;
using System.Collections.Generic;
using BraviDor.Data.FileLocking;
using BraviDor.Data.Types;

namespace BraviDor.Data
{
    /// <summary>
    /// A group of computers configured alike: its type (<see cref="EventMapId"/>), its ordered
    /// layers and packages, the settings overridden for it and the rule that adds computers to it.
    /// Collections nest through <see cref="Parent"/>.
    /// </summary>
    public class Collection : NestedObject<Collection>, ILockable, IMetadataContainer
    {
        /// <summary>
        /// The collection type: an event map of the environment.
        /// </summary>
        public Guid EventMapId { get; set; }

        /// <summary>
        /// Filter expression that decides which computers join the collection automatically.
        /// </summary>
        public string AutoAddRule { get; set; } = string.Empty;

        public AMVersion Version { get; set; } = new AMVersion(1, 0, 0, 0);

        public int OrderNumber { get; set; }

        public List<CollectionLayer> Layers { get; set; } = new List<CollectionLayer>();

        public List<CollectionPackage> Packages { get; set; } = new List<CollectionPackage>();

        public List<OverriddenVariable> OverriddenVariables { get; set; } = new List<OverriddenVariable>();

        /// <summary>
        /// Overrides found in the collection's file whose variable no longer exists.
        /// </summary>
        public List<OverriddenVariable> ObsoleteOverriddenVariables { get; set; } = new List<OverriddenVariable>();

        public Metadata Metadata { get; set; } = new Metadata();
    }
}
