// Stand-in for Telerik UI for WinForms: how a list sorts its items.
namespace Telerik.WinControls.Enumerations
{
    /// <summary>
    /// How a list orders its items by text.
    /// </summary>
    public enum SortStyle
    {
        /// <summary>In the order they were added.</summary>
        None,

        /// <summary>A to Z.</summary>
        Ascending,

        /// <summary>Z to A.</summary>
        Descending
    }
}
