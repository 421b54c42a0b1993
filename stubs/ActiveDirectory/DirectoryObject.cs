// Stand-in for the Active Directory object picker (CubicOrange.Windows.Forms.ActiveDirectory):
// one object the user picked.
namespace CubicOrange.Windows.Forms.ActiveDirectory
{
    /// <summary>
    /// A picked object: its name, its path (WinNT://DOMAIN/name, or WinNT://name when no domain
    /// was given) and its class (user, group or computer).
    /// </summary>
    public class DirectoryObject
    {
        public DirectoryObject(string name, string path, string schemaClassName)
        {
            Name = name;
            Path = path;
            SchemaClassName = schemaClassName;
        }

        public string Name { get; }

        public string Path { get; }

        public string SchemaClassName { get; }
    }
}
