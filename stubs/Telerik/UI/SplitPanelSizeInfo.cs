// Stand-in for Telerik UI for WinForms: how large a split panel is.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The share of a split container a panel takes: its even share plus <see cref="AutoSizeScale"/> of the
    /// container's length (the width part for side-by-side panels, the height part for stacked ones).
    /// </summary>
    public class SplitPanelSizeInfo
    {
        private SizeF _autoSizeScale;

        /// <summary>Raised when the share changes.</summary>
        public event EventHandler Changed;

        /// <summary>The share added to the even share, as a fraction of the container's length.</summary>
        public SizeF AutoSizeScale
        {
            get => _autoSizeScale;
            set
            {
                _autoSizeScale = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The pixel correction the designer recorded for a dragged splitter (kept).</summary>
        public Size SplitterCorrection { get; set; }

        /// <summary>The smallest size of the panel.</summary>
        public Size MinimumSize { get; set; } = new Size(25, 25);
    }
}
