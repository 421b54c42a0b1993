using System;
using System.Xml.Serialization;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a setting whose file or folder was copied into the package: <see cref="Id"/> is
    /// empty while nothing is imported, <see cref="Name"/> is the stored name (it ends with
    /// "_&lt;guid&gt;") and <see cref="PackageGuid"/> the package that holds the copy.
    /// </summary>
    [XmlInclude(typeof(ImportedFile))]
    [XmlInclude(typeof(ImportedFolder))]
    public abstract class ImportedFileSystemObject : ICloneable
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid PackageGuid { get; set; }

        /// <summary>
        /// The stored name, as the import box shows it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// A copy of the same kind (file or folder); every member is a value or a text.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
