// Stand-in for Telerik UI for WinForms: the icon of a message box.
namespace Telerik.WinControls
{
    /// <summary>
    /// The icon a message box shows beside its text.
    /// </summary>
    public enum RadMessageIcon
    {
        /// <summary>No icon.</summary>
        None,

        /// <summary>Information.</summary>
        Info,

        /// <summary>A question.</summary>
        Question,

        /// <summary>A warning.</summary>
        Exclamation,

        /// <summary>An error.</summary>
        Error
    }
}
