/*
 * Static helpers that load an XDocument, save a root element with a UTF-8 declaration, and read
 * typed attribute and child values with defaults for absent ones. Each Format overload writes the
 * form its reader accepts back: invariant digits for GetInt, lowercase true or false for GetBool.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace BraviDor.Data.Utilities
{
    /// <summary>
    /// Reads and writes the XML files of an environment. A file is first written next to its
    /// target and then moved in place, so a reader never sees it half written.
    /// </summary>
    internal static class XmlFiles
    {
        public static XDocument Load(string path)
        {
            return XDocument.Load(path);
        }

        public static void Save(string path, XElement root)
        {
            var folder = System.IO.Path.GetDirectoryName(path);
            // A bare file name has no folder part and is written relative to the current
            // directory.
            if (!string.IsNullOrEmpty(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }

            var temporary = path + ".tmp";
            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(temporary);
            // File.Move throws when the destination exists, so the old file is deleted first.
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }

            System.IO.File.Move(temporary, path);
        }

        public static Guid GetGuid(XElement element, string attribute)
        {
            var text = (string)element.Attribute(attribute);
            // A missing or empty attribute gives Guid.Empty; any other text that is not a Guid
            // throws FormatException.
            return string.IsNullOrEmpty(text) ? Guid.Empty : Guid.Parse(text);
        }

        public static int GetInt(XElement element, string attribute)
        {
            var text = (string)element.Attribute(attribute);
            return string.IsNullOrEmpty(text) ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }

        public static bool GetBool(XElement element, string attribute)
        {
            // Only "true", in any case, is true; "1", a missing attribute or any other text gives
            // false.
            return string.Equals((string)element.Attribute(attribute), "true", StringComparison.OrdinalIgnoreCase);
        }

        public static TEnum GetEnum<TEnum>(XElement element, string attribute, TEnum defaultValue) where TEnum : struct
        {
            var text = (string)element.Attribute(attribute);
            // TryParse here is case-sensitive and also accepts numeric text; an unknown name falls
            // back to defaultValue.
            return !string.IsNullOrEmpty(text) && Enum.TryParse(text, out TEnum value) ? value : defaultValue;
        }

        public static string GetText(XElement element, string childName)
        {
            return (string)element.Element(childName) ?? string.Empty;
        }

        public static string Format(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string Format(bool value)
        {
            return value ? "true" : "false";
        }
    }
}
