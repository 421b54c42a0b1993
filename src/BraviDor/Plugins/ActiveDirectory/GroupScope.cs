namespace BraviDor.Plugins.ActiveDirectory
{
    /// <summary>
    /// Scope of a directory group.
    /// </summary>
    public enum GroupScope
    {
        Global,
        DomainLocal,
        Universal
    }
}
