namespace BraviDor.UI.Common.Extensions
{
    /// <summary>
    /// Extension methods shared by the console's controls.
    /// </summary>
    /// <remarks>
    /// Callers import this namespace; a class named NamespaceDoc carries the namespace's
    /// documentation and keeps the namespace declared.
    /// </remarks>
    internal static class NamespaceDoc
    {
    }
}
