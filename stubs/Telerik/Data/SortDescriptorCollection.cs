// Stand-in for Telerik UI for WinForms: the sort keys of a grid or list view.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// The sort keys of a view, first key first. A change raises CollectionChanged, so the view sorts again.
    /// </summary>
    public class SortDescriptorCollection : ObservableCollection<SortDescriptor>
    {
        /// <summary>
        /// Adds a sort key on the named value.
        /// </summary>
        public void Add(string propertyName, ListSortDirection direction)
        {
            Add(new SortDescriptor(propertyName, direction));
        }

        /// <summary>
        /// Whether there is a key on the named value.
        /// </summary>
        public bool Contains(string propertyName)
        {
            return this.Any(sort => sort.PropertyName == propertyName);
        }

        /// <summary>
        /// The position of the key on the named value, or -1.
        /// </summary>
        public int IndexOf(string propertyName)
        {
            for (var i = 0; i < Count; i++)
            {
                if (this[i].PropertyName == propertyName)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Compares two items by the keys in order; each function returns an item's value for a name.
        /// </summary>
        public int Compare(Func<string, object> x, Func<string, object> y)
        {
            foreach (var sort in this)
            {
                var result = FilterDescriptor.CompareValues(x(sort.PropertyName), y(sort.PropertyName));
                if (result != 0)
                {
                    return sort.Direction == ListSortDirection.Ascending ? result : -result;
                }
            }

            return 0;
        }
    }
}
