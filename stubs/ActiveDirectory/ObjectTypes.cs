// Stand-in for the Active Directory object picker (CubicOrange.Windows.Forms.ActiveDirectory):
// the kinds of object the picker offers. The names match the data layer's ObjectTypes, which
// callers convert by name.
namespace CubicOrange.Windows.Forms.ActiveDirectory
{
    [Flags]
    public enum ObjectTypes
    {
        None = 0,
        Users = 1,
        Groups = 2,
        Computers = 4
    }
}
