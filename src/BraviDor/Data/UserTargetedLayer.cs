using System;
using System.Collections.Generic;
using BraviDor.Data.Types;

namespace BraviDor.Data
{
    /// <summary>
    /// Packages targeted at the members of a directory security group.
    /// </summary>
    public class UserTargetedLayer : IAMObject, IMetadataContainer
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Whether the group name gets the environment's prefix and suffix added.
        /// </summary>
        public bool AutoAddPrefix { get; set; }

        public string SecurityGroup { get; set; } = string.Empty;

        public List<Package> Packages { get; set; } = new List<Package>();

        public Metadata Metadata { get; set; } = new Metadata();

        public override string ToString()
        {
            return Name;
        }
    }
}
