// Stand-in for Telerik UI for WinForms: which sides of a four-border box are drawn over the others.
namespace Telerik.WinControls
{
    /// <summary>
    /// Which sides of a four-border box are drawn on top where they meet.
    /// </summary>
    public enum BorderDrawModes
    {
        /// <summary>The left and right sides cover the top and bottom.</summary>
        LeftOverTop,

        /// <summary>The top and bottom sides cover the left and right.</summary>
        TopOverLeft,

        /// <summary>The horizontal sides are drawn over the vertical ones.</summary>
        HorizontalOverVertical,

        /// <summary>The vertical sides are drawn over the horizontal ones.</summary>
        VerticalOverHorizontal
    }
}
