// Stand-in for Telerik UI for WinForms: whether a drop-down list is editable.
namespace Telerik.WinControls
{
    /// <summary>
    /// Whether the text part of a drop-down list can be typed in.
    /// </summary>
    public enum RadDropDownStyle
    {
        /// <summary>The text can be edited.</summary>
        DropDown,

        /// <summary>Only items from the list can be chosen.</summary>
        DropDownList
    }
}
