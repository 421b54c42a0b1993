namespace BraviDor.UI.Data.SpeedMenu
{
    /// <summary>
    /// Data behind the dashboard's quick-action menus.
    /// </summary>
    /// <remarks>
    /// Callers import this namespace; a class named NamespaceDoc carries the namespace's
    /// documentation and keeps the namespace declared.
    /// </remarks>
    internal static class NamespaceDoc
    {
    }
}
