using BraviDor.Data;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// A media revision a blueprint's package installs from.
    /// </summary>
    public class PackageMediaStorage
    {
        public MediaInfo MediaInfo { get; set; }

        public int RevisionNo { get; set; }
    }
}
