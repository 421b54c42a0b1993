using System;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a "file" setting: a path (it may hold %VARIABLES%) and the filter offered by the
    /// file dialog.
    /// Serializable, as the designer stores an empty one in a form's resources.
    /// </summary>
    [Serializable]
    public class File : ICloneable
    {
        public Guid Id { get; set; }

        public string Path { get; set; } = string.Empty;

        public string ExtensionFilter { get; set; } = string.Empty;

        /// <summary>
        /// The path, as the file box shows it.
        /// </summary>
        public override string ToString()
        {
            return Path;
        }

        public object Clone()
        {
            return new File
            {
                Id = Id,
                Path = Path,
                ExtensionFilter = ExtensionFilter
            };
        }
    }
}
