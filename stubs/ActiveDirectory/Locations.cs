// Stand-in for the Active Directory object picker (CubicOrange.Windows.Forms.ActiveDirectory):
// where the picker may look for objects.
namespace CubicOrange.Windows.Forms.ActiveDirectory
{
    [Flags]
    public enum Locations
    {
        None = 0,
        JoinedDomain = 2,
        EnterpriseDomain = 4,
        ExternalDomain = 16
    }
}
