using System;

namespace AM.Data.Entities.Types
{
    /// <summary>
    /// A package assigned straight to a collection, as listed in an export archive
    /// (an entry of <see cref="BraviDor.Data.Types.Import.ImportInfo.CollectionPackages"/>).
    /// </summary>
    public class CollectionPackageInfo
    {
        public Guid CollectionId { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
