namespace BraviDor.Data
{
    /// <summary>
    /// Where a variable is defined: a global variable of a package, a private variable of a
    /// package or plugin, or a global variable of a plugin (an environment default setting).
    /// </summary>
    public enum VariableScope
    {
        Global,
        Private,
        Plugin,
        Package
    }
}
