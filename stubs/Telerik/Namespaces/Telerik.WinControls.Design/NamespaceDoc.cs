// Stand-in for Telerik UI for WinForms: the namespace of design-time support, which src/ imports but takes no type from.
namespace Telerik.WinControls.Design
{
    /// <summary>
    /// Holds the namespace Telerik.WinControls.Design, which src/ imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
