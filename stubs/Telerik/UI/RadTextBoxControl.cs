// Stand-in for Telerik UI for WinForms: the text box control used for longer, possibly read-only text.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A text box with the read-only switches of the longer-text control; the editing is that of
    /// <see cref="RadTextBox"/>.
    /// </summary>
    public class RadTextBoxControl : RadTextBox
    {
        /// <summary>Whether the text can only be read.</summary>
        public bool IsReadOnly
        {
            get => ReadOnly;
            set => ReadOnly = value;
        }

        /// <summary>Whether the caret shows while read-only (kept; the native box shows it).</summary>
        public bool IsReadOnlyCaretVisible { get; set; }
    }
}
