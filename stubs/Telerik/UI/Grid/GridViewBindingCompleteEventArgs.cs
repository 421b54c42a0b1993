// Stand-in for Telerik UI for WinForms: the data of a finished binding of a grid.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The grid finished reading its data source.
    /// </summary>
    public class GridViewBindingCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a binding that ended with the given change.
        /// </summary>
        public GridViewBindingCompleteEventArgs(ListChangedType listChangedType)
        {
            ListChangedType = listChangedType;
        }

        /// <summary>What changed: Reset for a new data source.</summary>
        public ListChangedType ListChangedType { get; }
    }
}
