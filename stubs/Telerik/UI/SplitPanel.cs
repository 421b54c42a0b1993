// Stand-in for Telerik UI for WinForms: a panel of a split container.
using System.ComponentModel;
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A panel of a <see cref="RadSplitContainer"/>; its share of the container is in <see cref="SizeInfo"/>.
    /// </summary>
    public class SplitPanel : RadControl
    {
        private readonly SplitPanelSizeInfo _sizeInfo = new SplitPanelSizeInfo();

        /// <summary>
        /// Creates the panel.
        /// </summary>
        public SplitPanel()
        {
            SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            _sizeInfo.Changed += (sender, e) => Parent?.PerformLayout();
        }

        /// <summary>The panel's share of the container.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SplitPanelSizeInfo SizeInfo => _sizeInfo;

        /// <summary>Whether the panel itself is set visible, whether or not its container shows.</summary>
        [Browsable(false)]
        public bool IsShown { get; private set; } = true;

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(200, 200);

        /// <inheritdoc />
        protected override void SetVisibleCore(bool value)
        {
            IsShown = value;
            base.SetVisibleCore(value);
        }
    }
}
