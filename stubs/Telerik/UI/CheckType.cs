// Stand-in for Telerik UI for WinForms: which check mark a tree node or list item shows.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Which check mark an item shows.
    /// </summary>
    public enum CheckType
    {
        /// <summary>None.</summary>
        None,

        /// <summary>A check box.</summary>
        CheckBox,

        /// <summary>A radio button.</summary>
        RadioButton
    }
}
