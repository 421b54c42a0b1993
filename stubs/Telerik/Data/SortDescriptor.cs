// Stand-in for Telerik UI for WinForms: one sort key of a grid or list view.
using System.ComponentModel;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// Sorts by the value named <see cref="PropertyName"/> in <see cref="Direction"/>.
    /// </summary>
    public class SortDescriptor
    {
        /// <summary>
        /// Creates an empty sort key.
        /// </summary>
        public SortDescriptor()
        {
        }

        /// <summary>
        /// Creates a sort key on the named value.
        /// </summary>
        public SortDescriptor(string propertyName, ListSortDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        /// <summary>The name of the item value (column or property) sorted by.</summary>
        public string PropertyName { get; set; }

        /// <summary>The direction.</summary>
        public ListSortDirection Direction { get; set; }
    }
}
