// Stand-in for Telerik UI for WinForms: the data of a change of the selected position in a list.
namespace Telerik.WinControls.UI.Data
{
    /// <summary>
    /// Says which position (index) a list moved its selection to; -1 when nothing is selected.
    /// </summary>
    public class PositionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a move to the given position.
        /// </summary>
        public PositionChangedEventArgs(int position)
        {
            Position = position;
        }

        /// <summary>The new position.</summary>
        public int Position { get; }
    }
}
