// Stand-in for Telerik UI for WinForms: the namespace of the themes, which src/ imports but takes no type from.
namespace Telerik.WinControls.Themes
{
    /// <summary>
    /// Holds the namespace Telerik.WinControls.Themes, which src/ imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
