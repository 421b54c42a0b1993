// Stand-in for Telerik UI for WinForms: how a border primitive draws its sides.
namespace Telerik.WinControls
{
    /// <summary>
    /// How a border is drawn: one width for all sides, or a width per side.
    /// </summary>
    public enum BorderBoxStyle
    {
        /// <summary>All four sides use the same width.</summary>
        SingleBorder,

        /// <summary>Each side uses its own width (LeftWidth, TopWidth, RightWidth, BottomWidth).</summary>
        FourBorders,

        /// <summary>An outer and an inner line, both of the same width.</summary>
        OuterInnerBorders
    }
}
