using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using BraviDor.Data.Types;

namespace BraviDor.Data.Variables
{
    /// <summary>
    /// Stores variable values in XML so that each value comes back with its exact type: the type
    /// is written as a short tag, texts and flags as element text, and every other value type as
    /// its XML-serialized form inside the value element.
    /// </summary>
    internal static class VariableValues
    {
        private static readonly Dictionary<string, Type> TypesByTag = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "string", typeof(string) },
            { "bool", typeof(bool) },
            { "int", typeof(int) },
            { "File", typeof(BraviDor.Data.Types.File) },
            { "Folder", typeof(Folder) },
            { "List", typeof(BraviDor.Data.Types.List) },
            { "Credentials", typeof(Credentials) },
            { "Password", typeof(AMPassword) },
            { "ImportedFile", typeof(ImportedFile) },
            { "ImportedFolder", typeof(ImportedFolder) },
            { "Group", typeof(Group) },
            { "EditableList.String", typeof(EditableList<string>) },
            { "EditableList.Target", typeof(EditableList<Target>) },
            { "ActiveDirectoryObject", typeof(ActiveDirectoryObject) },
            { "Table", typeof(Table) }
        };

        private static readonly ConcurrentDictionary<Type, XmlSerializer> Serializers = new ConcurrentDictionary<Type, XmlSerializer>();

        private static readonly XmlSerializerNamespaces NoNamespaces = CreateNoNamespaces();

        /// <summary>
        /// The tag a type is stored under; a type without a tag is stored by its full name.
        /// </summary>
        public static string TagOf(Type type)
        {
            if (type == null)
            {
                return "string";
            }

            foreach (var pair in TypesByTag)
            {
                if (pair.Value == type)
                {
                    return pair.Key;
                }
            }

            return type.FullName;
        }

        /// <summary>
        /// The type stored under a tag (or a full type name); unknown names give string.
        /// </summary>
        public static Type TypeFromTag(string tag)
        {
            if (string.IsNullOrEmpty(tag))
            {
                return typeof(string);
            }

            if (TypesByTag.TryGetValue(tag, out var type))
            {
                return type;
            }

            return typeof(VariableValues).Assembly.GetType(tag) ?? Type.GetType(tag) ?? typeof(string);
        }

        /// <summary>
        /// The value a variable of this type has when none was stored: an empty text, false, or a
        /// new empty value object.
        /// </summary>
        public static object DefaultValue(Type type)
        {
            if (type == null || type == typeof(string))
            {
                return string.Empty;
            }

            if (type.IsAbstract || type.IsInterface)
            {
                return null;
            }

            if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(type);
            }

            return null;
        }

        /// <summary>
        /// A copy of the value that shares nothing with it (texts and flags are returned as they are).
        /// </summary>
        public static object Clone(object value)
        {
            return value is ICloneable cloneable && !(value is string) ? cloneable.Clone() : value;
        }

        /// <summary>
        /// An element of the given name holding the value.
        /// </summary>
        public static XElement ToElement(XName name, Type type, object value)
        {
            var element = new XElement(name);
            if (value == null)
            {
                element.SetAttributeValue("Null", "true");
                return element;
            }

            if (value is string text)
            {
                element.Value = text;
            }
            else if (value is bool flag)
            {
                element.Value = flag ? "true" : "false";
            }
            else if (value is int number)
            {
                element.Value = number.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                var valueType = value.GetType();
                var document = new XDocument();
                using (var writer = document.CreateWriter())
                {
                    GetSerializer(valueType).Serialize(writer, value, NoNamespaces);
                }

                element.Add(document.Root);
            }

            return element;
        }

        /// <summary>
        /// The value held by an element written by <see cref="ToElement"/>; a missing element gives
        /// the type's default value.
        /// </summary>
        public static object FromElement(XElement element, Type type)
        {
            if (element == null)
            {
                return DefaultValue(type);
            }

            if ((string)element.Attribute("Null") == "true")
            {
                return null;
            }

            if (type == null || type == typeof(string))
            {
                return element.Value;
            }

            if (type == typeof(bool))
            {
                return string.Equals(element.Value.Trim(), "true", StringComparison.OrdinalIgnoreCase);
            }

            if (type == typeof(int))
            {
                return int.Parse(element.Value.Trim(), CultureInfo.InvariantCulture);
            }

            var content = element.Elements().FirstOrDefault();
            if (content == null)
            {
                return DefaultValue(type);
            }

            using (var reader = content.CreateReader())
            {
                return GetSerializer(type).Deserialize(reader);
            }
        }

        private static XmlSerializer GetSerializer(Type type)
        {
            return Serializers.GetOrAdd(type, t => new XmlSerializer(t));
        }

        private static XmlSerializerNamespaces CreateNoNamespaces()
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            return namespaces;
        }
    }
}
