// Stand-in for Telerik UI for WinForms: the data of a change in a data view.
namespace Telerik.WinControls.Data
{
    /// <summary>
    /// Says what changed in a view's data.
    /// </summary>
    public class DataViewChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data of a change of everything.
        /// </summary>
        public DataViewChangedEventArgs()
            : this(ViewChangedAction.Reset)
        {
        }

        /// <summary>
        /// Creates the data of the given change.
        /// </summary>
        public DataViewChangedEventArgs(ViewChangedAction action)
        {
            Action = action;
        }

        /// <summary>What changed.</summary>
        public ViewChangedAction Action { get; }
    }
}
