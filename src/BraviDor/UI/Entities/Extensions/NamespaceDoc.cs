namespace BraviDor.UI.Entities.Extensions
{
    /// <summary>
    /// Extension methods on the console's UI entities.
    /// </summary>
    /// <remarks>
    /// Callers import this namespace; a class named NamespaceDoc carries the namespace's
    /// documentation and keeps the namespace declared.
    /// </remarks>
    internal static class NamespaceDoc
    {
    }
}
