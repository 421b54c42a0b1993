// Stand-in for the Active Directory object picker (CubicOrange.Windows.Forms.ActiveDirectory).
// There is no directory to browse: the user types the names (DOMAIN\name or name), one a line,
// and they come back as objects of the chosen type.
using System.Windows.Forms;

namespace CubicOrange.Windows.Forms.ActiveDirectory
{
    /// <summary>
    /// Asks for directory objects of the allowed types.
    /// </summary>
    public class DirectoryObjectPickerDialog
    {
        private DirectoryObject[] _selectedObjects = new DirectoryObject[0];

        public Locations AllowedLocations { get; set; }

        public ObjectTypes AllowedObjectTypes { get; set; }

        /// <summary>
        /// When false only one name can be entered.
        /// </summary>
        public bool MultiSelect { get; set; }

        /// <summary>
        /// The first picked object; null when none was picked.
        /// </summary>
        public DirectoryObject SelectedObject => _selectedObjects.FirstOrDefault();

        public DirectoryObject[] SelectedObjects => _selectedObjects;

        /// <summary>
        /// OK when at least one name was entered and confirmed; otherwise Cancel.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var form = new DirectoryObjectPickerForm(AllowedObjectTypes, MultiSelect))
            {
                if (form.ShowDialog(owner) != DialogResult.OK || form.Names.Count == 0)
                {
                    return DialogResult.Cancel;
                }
                _selectedObjects = form.Names
                    .Select(name => new DirectoryObject(name, "WinNT://" + name.Replace('\\', '/')))
                    .ToArray();
                return DialogResult.OK;
            }
        }
    }
}
