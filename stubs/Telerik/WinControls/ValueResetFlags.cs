// Stand-in for Telerik UI for WinForms: which layers of a property value a reset clears.
namespace Telerik.WinControls
{
    /// <summary>
    /// Which sources of a property value <see cref="RadElement.ResetValue(RadProperty, ValueResetFlags)"/> clears.
    /// The stand-in keeps local values only, so every flag but None clears the local value.
    /// </summary>
    [Flags]
    public enum ValueResetFlags
    {
        /// <summary>Nothing is cleared.</summary>
        None = 0,

        /// <summary>The value set in code.</summary>
        Local = 1,

        /// <summary>The value a theme set.</summary>
        Style = 2,

        /// <summary>The value an animation set.</summary>
        Animation = 4,

        /// <summary>Every source.</summary>
        All = Local | Style | Animation
    }
}
