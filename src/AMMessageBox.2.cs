namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Indicates the set of buttons that appear on the <see cref="AMMessageBox"/>.
    /// </summary>
    public enum AMMessageBoxButtons
    {
        /// <summary>
        /// A button layout of four choices, or a single OK button.
        /// </summary>
        YesToAllYesNoNotoAll,
        OK
    }

    /// <summary>
    /// Indicates the return value of an <see cref="AMMessageBox"/>. 
    /// </summary>
    public enum AMDialogResult
    {
        /// <summary>
        /// AMDialogResult has no OK member.
        /// </summary>
        YesToAll,
        Yes,
        No,
        NoToAll
    }
}
