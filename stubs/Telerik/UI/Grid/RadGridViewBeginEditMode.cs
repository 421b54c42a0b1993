// Stand-in for Telerik UI for WinForms: when a grid cell starts editing.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// What starts the editing of a grid cell.
    /// </summary>
    public enum RadGridViewBeginEditMode
    {
        /// <summary>Typing in the current cell, F2, or a click on the current cell.</summary>
        BeginEditOnKeystrokeOrF2,

        /// <summary>Only code (a cell's BeginEdit); check boxes still toggle on a click.</summary>
        BeginEditProgrammatically
    }
}
