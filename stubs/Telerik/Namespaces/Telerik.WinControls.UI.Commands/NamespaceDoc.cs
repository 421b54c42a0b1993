// Stand-in for Telerik UI for WinForms: the namespace of the commands of the controls, which src/ imports but takes no type from.
namespace Telerik.WinControls.UI.Commands
{
    /// <summary>
    /// Holds the namespace Telerik.WinControls.UI.Commands, which src/ imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
