using System;

namespace AM.Data.Utilities.Text
{
    /// <summary>
    /// How object names are checked and compared: names are compared trimmed and in any case, and
    /// package names (which become folder and file names on agents) may not hold certain
    /// characters.
    /// </summary>
    internal static class NameRules
    {
        private static readonly char[] InvalidPackageNameCharacters = { '/', '\\', '[', ']', ':', ';', '|', '=', '+', '*', '?', '<', '>', '@', '"' };

        public static bool IsValidPackageName(string name)
        {
            return name == null || name.IndexOfAny(InvalidPackageNameCharacters) < 0;
        }

        public static bool SameName(string a, string b)
        {
            return string.Equals((a ?? string.Empty).Trim(), (b ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
