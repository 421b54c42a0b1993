namespace BraviDor.UI.Common.Entities
{
    /// <summary>
    /// Shared entities of the console's dialogs and wizards.
    /// </summary>
    /// <remarks>
    /// Callers import this namespace; a class named NamespaceDoc carries the namespace's
    /// documentation and keeps the namespace declared.
    /// </remarks>
    internal static class NamespaceDoc
    {
    }
}
