namespace BraviDor.Data
{
    /// <summary>
    /// Where a variable may be overridden (a variable's <see cref="IVariable.OverrideRules"/>) and
    /// where an override lives (<see cref="OverriddenVariable.Scope"/>).
    /// <see cref="CollectionOverriden"/> and <see cref="PackageOverriden"/> name the display groups
    /// of overridden values.
    /// </summary>
    public enum Scope
    {
        Global,
        Collection,
        Collections,
        Component,
        Package,
        PackageComponentValue,
        Plugin,
        Layer,
        Computer,
        CollectionOverriden,
        PackageOverriden
    }
}
