// Stand-in for Telerik UI for WinForms: the data of a grid collection (sort keys) about to change.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A sort key of a template about to change by a header click: <see cref="OldValue"/> is the key before
    /// (null when the column was not sorted), <see cref="NewValue"/> the key after (null when sorting is cleared).
    /// <see cref="CancelEventArgs.Cancel"/> keeps the sort as it is.
    /// </summary>
    public class GridViewCollectionChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Creates the data for a change of a template's sort keys.
        /// </summary>
        public GridViewCollectionChangingEventArgs(GridViewTemplate template, object oldValue, object newValue)
        {
            GridViewTemplate = template;
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>The template whose keys change.</summary>
        public GridViewTemplate GridViewTemplate { get; }

        /// <summary>The key before the change, or null.</summary>
        public object OldValue { get; }

        /// <summary>The key after the change, or null.</summary>
        public object NewValue { get; }
    }
}
