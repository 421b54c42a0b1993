/*
 * Shows a fixed "This value is filtered." label that fills the control, in place of an editor.
 */
using System.Windows.Forms;

namespace BraviDor.UI.Controls.SettingValueControls
{
    public partial class FilteredSettingValueControl : UserControl
    {
        public FilteredSettingValueControl()
        {
            InitializeComponent();
        }
    }
}
