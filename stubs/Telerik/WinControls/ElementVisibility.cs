// Stand-in for Telerik UI for WinForms: how an element shows.
namespace Telerik.WinControls
{
    /// <summary>
    /// Whether an element is drawn and whether it takes space in its parent's layout.
    /// </summary>
    public enum ElementVisibility
    {
        /// <summary>Drawn and laid out.</summary>
        Visible,

        /// <summary>Not drawn, but keeps its space.</summary>
        Hidden,

        /// <summary>Not drawn and takes no space.</summary>
        Collapsed
    }
}
