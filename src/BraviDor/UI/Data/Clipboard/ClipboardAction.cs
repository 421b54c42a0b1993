namespace BraviDor.UI.Data.Clipboard
{
    /// <summary>
    /// Whether the clipboard content was copied (pasted as new objects) or cut (moved).
    /// </summary>
    public enum ClipboardAction
    {
        Copy,
        Cut
    }
}
