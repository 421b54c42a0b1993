using System;
using System.Collections.Generic;
using BraviDor.Data.FileLocking;
using BraviDor.Data.Types;

namespace BraviDor.Data
{
    /// <summary>
    /// An ordered set of packages that collections share.
    /// </summary>
    public class Layer : IAMObject, ILockable, IMetadataContainer
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public AMVersion Version { get; set; } = new AMVersion(1, 0, 0, 0);

        public List<LayerPackage> Packages { get; set; } = new List<LayerPackage>();

        public Metadata Metadata { get; set; } = new Metadata();

        /// <summary>
        /// Lists show the layer by name, so a layer created without one shows as empty text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
