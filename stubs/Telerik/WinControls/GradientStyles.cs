// Stand-in for Telerik UI for WinForms: how a fill mixes its colours.
namespace Telerik.WinControls
{
    /// <summary>
    /// How a fill mixes its colours. The stand-in paints Solid with the first colour and Linear as a
    /// vertical gradient of the first two; the others are painted as Linear.
    /// </summary>
    public enum GradientStyles
    {
        /// <summary>One colour.</summary>
        Solid,

        /// <summary>A straight gradient.</summary>
        Linear,

        /// <summary>A radial gradient.</summary>
        Radial,

        /// <summary>A glass look.</summary>
        Glass,

        /// <summary>An office glass look.</summary>
        OfficeGlass,

        /// <summary>A rectangular office glass look.</summary>
        OfficeGlassRect,

        /// <summary>A gel look.</summary>
        Gel,

        /// <summary>A vista look.</summary>
        Vista
    }
}
