// Stand-in for Telerik UI for WinForms: the easing curve of an animation.
namespace Telerik.WinControls
{
    /// <summary>
    /// The curve an animation follows. Animations run at once in the stand-in; the value is kept.
    /// </summary>
    public enum RadEasingType
    {
        /// <summary>Constant speed.</summary>
        Linear,

        /// <summary>Quadratic, speeding up.</summary>
        InQuad,

        /// <summary>Quadratic, slowing down.</summary>
        OutQuad,

        /// <summary>Quadratic, speeding up then slowing down.</summary>
        InOutQuad
    }
}
