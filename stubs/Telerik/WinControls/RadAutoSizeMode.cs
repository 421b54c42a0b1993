// Stand-in for Telerik UI for WinForms: how an auto-sized control takes its size.
namespace Telerik.WinControls
{
    /// <summary>
    /// How a control sizes itself when AutoSize is on.
    /// </summary>
    public enum RadAutoSizeMode
    {
        /// <summary>The control fills the size it is given.</summary>
        FitToAvailableSize,

        /// <summary>The control takes the size its content needs.</summary>
        WrapAroundChildren,

        /// <summary>The control decides.</summary>
        Auto
    }
}
