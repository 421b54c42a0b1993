using System;
using BraviDor.Plugins.ActiveDirectory;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a "group" setting: the name of a directory group, the prefix and suffix put around
    /// it, and its scope.
    /// </summary>
    public class Group : ICloneable
    {
        public string Name { get; set; } = string.Empty;

        public string Prefix { get; set; } = string.Empty;

        public string Suffix { get; set; } = string.Empty;

        public GroupScope GroupScope { get; set; }

        /// <summary>
        /// The group name between its prefix and suffix, with its scope, e.g.
        /// "GG_Editors_RW (Global)".
        /// </summary>
        public override string ToString()
        {
            return $"{Prefix}{Name}{Suffix} ({GroupScope})";
        }

        public object Clone()
        {
            return new Group
            {
                Name = Name,
                Prefix = Prefix,
                Suffix = Suffix,
                GroupScope = GroupScope
            };
        }
    }
}
