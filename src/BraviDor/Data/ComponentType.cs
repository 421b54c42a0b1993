namespace BraviDor.Data
{
    /// <summary>
    /// The kind of a <see cref="Component"/>.
    /// </summary>
    public enum ComponentType
    {
        Package,
        Plugin,
        Collection,
        Layer
    }
}
