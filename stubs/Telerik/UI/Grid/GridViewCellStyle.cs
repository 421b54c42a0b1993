// Stand-in for Telerik UI for WinForms: the own style of a grid cell.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The style a cell keeps whatever the formatting: a font that replaces the grid's.
    /// </summary>
    public class GridViewCellStyle
    {
        private readonly GridViewCellInfo _cell;
        private Font _font;

        /// <summary>
        /// Creates the style of a cell.
        /// </summary>
        public GridViewCellStyle(GridViewCellInfo cell)
        {
            _cell = cell;
        }

        /// <summary>The cell's font, or null for the grid's.</summary>
        public Font Font
        {
            get => _font;
            set
            {
                _font = value;
                _cell.RowInfo.ViewTemplate.Owner?.Presenter.InvalidateRow(_cell.RowInfo);
            }
        }
    }
}
