using BraviDor.Data.Types;

namespace BraviDor.Data
{
    /// <summary>
    /// An object with descriptive properties for the meta panel.
    /// </summary>
    public interface IMetadataContainer
    {
        Metadata Metadata { get; }
    }
}
