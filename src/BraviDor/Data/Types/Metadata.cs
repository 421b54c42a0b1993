using System.Collections.Generic;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Descriptive properties of an object ("Author", "Creation date", "Last modified by",
    /// "Last modified"), shown in the meta panel.
    /// </summary>
    public class Metadata
    {
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    }
}
