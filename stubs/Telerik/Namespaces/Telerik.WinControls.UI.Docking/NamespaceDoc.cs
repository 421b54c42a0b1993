// Stand-in for Telerik UI for WinForms: the namespace of the docking manager, which src/ imports but takes no type from.
namespace Telerik.WinControls.UI.Docking
{
    /// <summary>
    /// Holds the namespace Telerik.WinControls.UI.Docking, which src/ imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
