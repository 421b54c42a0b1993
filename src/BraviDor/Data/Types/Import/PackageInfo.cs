using System.Collections.Generic;

namespace BraviDor.Data.Types.Import
{
    /// <summary>
    /// A package listed in an export archive, the names of its imported files in the archive, and
    /// whether it brings global variables.
    /// </summary>
    public class PackageInfo
    {
        public Package Package { get; set; }

        public List<string> FileList { get; set; } = new List<string>();

        public bool HasGlobalVariables { get; set; }
    }
}
