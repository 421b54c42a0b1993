// Stand-in for Telerik UI for WinForms: the namespace of the user-interface strings of the controls, which src/ imports but takes no type from.
namespace Telerik.WinControls.UI.Localization
{
    /// <summary>
    /// Holds the namespace Telerik.WinControls.UI.Localization, which src/ imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
