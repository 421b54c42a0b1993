// Stand-in for Telerik UI for WinForms: what Enter does in a grid's new row.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// What the Enter key does while the new row of a grid is being filled in.
    /// </summary>
    public enum RadGridViewNewRowEnterKeyMode
    {
        /// <summary>Enter only ends the edit of the cell.</summary>
        None,

        /// <summary>Enter adds the row and leaves the new row empty for the next one.</summary>
        EnterMovesToNextRow
    }
}
