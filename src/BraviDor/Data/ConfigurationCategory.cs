using System;

namespace BraviDor.Data
{
    /// <summary>
    /// A named group of plugin settings that gets a tab of its own. Two categories with the same
    /// name are the same category.
    /// </summary>
    [Serializable]
    public class ConfigurationCategory
    {
        public ConfigurationCategory(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            return obj is ConfigurationCategory other && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
