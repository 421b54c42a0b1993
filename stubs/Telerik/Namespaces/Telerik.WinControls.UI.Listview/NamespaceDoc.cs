// Stand-in for Telerik UI for WinForms: the namespace of list view internals, which src/ imports but takes no type from.
namespace Telerik.WinControls.UI.Listview
{
    /// <summary>
    /// Holds the namespace Telerik.WinControls.UI.Listview, which src/ imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
