namespace BraviDor.UI.Common.AMWizard
{
    /// <summary>
    /// Shared wizard helpers of the console.
    /// </summary>
    /// <remarks>
    /// Callers import this namespace; a class named NamespaceDoc carries the namespace's
    /// documentation and keeps the namespace declared.
    /// </remarks>
    internal static class NamespaceDoc
    {
    }
}
