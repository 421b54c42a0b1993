// Stand-in for the Active Directory object picker (CubicOrange.Windows.Forms.ActiveDirectory):
// one object the user picked.
namespace CubicOrange.Windows.Forms.ActiveDirectory
{
    /// <summary>
    /// A picked object: its name and its path (WinNT://DOMAIN/name, or WinNT://name when no
    /// domain was given).
    /// </summary>
    public class DirectoryObject
    {
        public DirectoryObject(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; }

        public string Path { get; }
    }
}
