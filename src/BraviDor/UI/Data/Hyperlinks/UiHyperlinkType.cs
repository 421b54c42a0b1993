namespace BraviDor.UI.Data.Hyperlinks
{
    /// <summary>
    /// What a metadata link points at; each type has its own scheme
    /// (<c>amcollection://</c>, <c>amlayer://</c>, <c>ammedia://</c>).
    /// </summary>
    public enum UiHyperlinkType
    {
        Collection,
        Layer,
        Media
    }
}
