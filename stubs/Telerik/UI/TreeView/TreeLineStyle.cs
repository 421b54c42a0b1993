// Stand-in for Telerik UI for WinForms: how the lines that join tree nodes are drawn.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The dash style of the lines between tree nodes.
    /// </summary>
    public enum TreeLineStyle
    {
        /// <summary>Solid lines.</summary>
        Solid,

        /// <summary>Dotted lines.</summary>
        Dot
    }
}
