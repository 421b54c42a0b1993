/*
 * Members are listed out of numeric order. String is 0, List 1, Boolean 2, File 3, then Folder to
 * ActiveDirectoryObject run 4 to 9.
 */
namespace BraviDor.UI.Controls.SettingValueControls
{
    public enum ValueTypes
    {
        String,
        Boolean = 2,
        List = 1,
        File = 3,
        Folder,
        Credentials,
        Password,
        ImportFile,
        ImportFolder,
        ActiveDirectoryObject
    }
}
