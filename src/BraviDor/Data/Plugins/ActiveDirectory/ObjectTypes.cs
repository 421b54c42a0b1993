using System;

namespace BraviDor.Data.Plugins.ActiveDirectory
{
    /// <summary>
    /// Kinds of directory object a setting accepts. The member names match those of the directory
    /// object picker, which the value controls parse by name.
    /// </summary>
    [Flags]
    public enum ObjectTypes
    {
        None = 0,
        Users = 1,
        Groups = 2,
        Computers = 4
    }
}
