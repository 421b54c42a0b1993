// Stand-in for Telerik UI for WinForms: the namespace of the primitives of the controls, which src/ imports but takes no type from.
namespace Telerik.WinControls.UI.Primitives
{
    /// <summary>
    /// Holds the namespace Telerik.WinControls.UI.Primitives, which src/ imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
