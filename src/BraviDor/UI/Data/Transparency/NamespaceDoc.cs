namespace BraviDor.UI.Data.Transparency
{
    /// <summary>
    /// Data behind the transparent overlays that block input while a view loads.
    /// </summary>
    /// <remarks>
    /// Callers import this namespace; a class named NamespaceDoc carries the namespace's
    /// documentation and keeps the namespace declared.
    /// </remarks>
    internal static class NamespaceDoc
    {
    }
}
