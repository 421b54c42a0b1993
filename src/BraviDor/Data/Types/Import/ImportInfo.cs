using System.Collections.Generic;

namespace BraviDor.Data.Types.Import
{
    /// <summary>
    /// What an export archive holds, read from its manifest before importing: the collection tree,
    /// the layers, the packages, the packages assigned straight to a collection, and whether media
    /// came along (and exist here already).
    /// </summary>
    public class ImportInfo
    {
        public List<IdNamePair> Collections { get; set; } = new List<IdNamePair>();

        public List<IdNamePair> Layers { get; set; } = new List<IdNamePair>();

        public List<PackageInfo> Packages { get; set; } = new List<PackageInfo>();

        /// <summary>
        /// Packages assigned straight to a collection; each entry exposes <c>CollectionId</c> and
        /// the package's <c>Id</c>.
        /// </summary>
        public List<dynamic> CollectionPackages { get; set; } = new List<dynamic>();

        public bool ContainsMedia { get; set; }

        public bool MediaAndRevisionExists { get; set; }
    }
}
