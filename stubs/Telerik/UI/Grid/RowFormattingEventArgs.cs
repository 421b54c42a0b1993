// Stand-in for Telerik UI for WinForms: the data of a grid's row formatting events.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Raised before a grid row is painted: the handler sets the row element's margin (indent), padding,
    /// colours or text alignment, or the row's values.
    /// </summary>
    public class RowFormattingEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a row element.
        /// </summary>
        public RowFormattingEventArgs(GridRowElement rowElement)
        {
            RowElement = rowElement;
        }

        /// <summary>The element of the row being painted.</summary>
        public GridRowElement RowElement { get; }
    }
}
