namespace BraviDor.GUI.Data.Blueprint
{
    /// <summary>
    /// Blueprint data of the console (older namespace kept for the blueprint editor).
    /// </summary>
    /// <remarks>
    /// Callers import this namespace; a class named NamespaceDoc carries the namespace's
    /// documentation and keeps the namespace declared.
    /// </remarks>
    internal static class NamespaceDoc
    {
    }
}
