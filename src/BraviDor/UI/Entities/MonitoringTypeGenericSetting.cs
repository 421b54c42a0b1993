using System.Windows.Forms;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// Type argument that names a settings group control of a plugin view
    /// (<c>nameof(VariableGroupControl&lt;MonitoringTypeGenericSetting&gt;)</c>); the group
    /// control requires a <see cref="Control"/> as its item type.
    /// </summary>
    public class MonitoringTypeGenericSetting : Control
    {
    }
}
