// Stand-in for Telerik UI for WinForms: the state of a check box or toggle button.
namespace Telerik.WinControls.Enumerations
{
    /// <summary>
    /// The state of a check box, radio button or toggle button.
    /// </summary>
    public enum ToggleState
    {
        /// <summary>Not checked.</summary>
        Off,

        /// <summary>Checked.</summary>
        On,

        /// <summary>Neither (some of what it stands for is checked).</summary>
        Indeterminate
    }
}
