using System;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a "folder" setting: a path that may hold %VARIABLES%.
    /// Serializable, as the designer stores an empty one in a form's resources.
    /// </summary>
    [Serializable]
    public class Folder : ICloneable
    {
        public Guid Id { get; set; }

        public string Path { get; set; } = string.Empty;

        /// <summary>
        /// The path, as the folder box shows it.
        /// </summary>
        public override string ToString()
        {
            return Path;
        }

        public object Clone()
        {
            return new Folder
            {
                Id = Id,
                Path = Path
            };
        }
    }
}
