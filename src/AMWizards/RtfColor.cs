namespace BraviDor.UI.Controls.AMWizards
{
    /// <summary>
    /// The colours <see cref="ExRichTextBox"/> writes its text and highlight in.
    /// </summary>
    public enum RtfColor
    {
        Black,
        Red,
        White
    }
}
