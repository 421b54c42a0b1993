namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Handles when widths can be monitored equal each other.
    /// </summary>
    public interface IWidthEqualization
    {
        /// <summary>
        /// Returns the minimum width for the control.
        /// </summary>
        int MinimumWidth { get; set; }

        /// <summary>
        /// Returns the maximum width for the control.
        /// </summary>
        int MaximumWidth { get; set; }

        /// <summary>
        /// Return the width that should be prefered for the control.
        /// </summary>
        int PreferedWidth { get; }
    }
}
