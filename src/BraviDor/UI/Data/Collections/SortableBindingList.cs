using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BraviDor.UI.Data.Collections
{
    /// <summary>
    /// A <see cref="BindingList{T}"/> that a grid can sort by any column: sorting orders the
    /// items by the column's property value and raises a reset.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;

        public SortableBindingList(IList<T> list) : base(list)
        {
        }

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => _isSorted;

        protected override ListSortDirection SortDirectionCore => _sortDirection;

        protected override PropertyDescriptor SortPropertyCore => _sortProperty;

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            // Items is the wrapped list itself, so it is reordered in place without raising
            // an event per item.
            var sorted = Sort(Items.ToList(), property, direction);
            for (var i = 0; i < sorted.Count; i++)
            {
                Items[i] = sorted[i];
            }

            _sortProperty = property;
            _sortDirection = direction;
            _isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            _isSorted = false;
            _sortProperty = null;
        }

        private static List<T> Sort(List<T> items, PropertyDescriptor property, ListSortDirection direction)
        {
            Comparison<T> comparison = (a, b) => CompareValues(property.GetValue(a), property.GetValue(b));
            var comparer = Comparer<T>.Create(comparison);
            // OrderBy is a stable sort, so rows with equal values keep their previous order.
            return direction == ListSortDirection.Ascending
                ? items.OrderBy(item => item, comparer).ToList()
                : items.OrderByDescending(item => item, comparer).ToList();
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null)
            {
                return b == null ? 0 : -1;
            }

            if (b == null)
            {
                return 1;
            }

            if (a is IComparable comparable && a.GetType() == b.GetType())
            {
                return comparable.CompareTo(b);
            }

            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
