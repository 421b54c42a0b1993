// Stand-in for Telerik UI for WinForms: the filters of a grid or list view.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// The filters of a view, joined by <see cref="LogicalOperator"/>. A change of the list or of any filter in
    /// it raises CollectionChanged, so the view filters again.
    /// </summary>
    public class FilterDescriptorCollection : ObservableCollection<FilterDescriptor>
    {
        /// <summary>Whether all filters must pass (And) or one (Or).</summary>
        public FilterLogicalOperator LogicalOperator { get; set; }

        /// <summary>
        /// Whether an item passes the filters; an empty collection passes everything.
        /// </summary>
        public bool Evaluate(Func<string, object> getValue)
        {
            if (Count == 0)
            {
                return true;
            }

            return LogicalOperator == FilterLogicalOperator.And
                ? this.All(filter => filter.Evaluate(getValue))
                : this.Any(filter => filter.Evaluate(getValue));
        }

        /// <summary>
        /// Removes the filters on the named value; returns whether any was removed.
        /// </summary>
        public bool Remove(string propertyName)
        {
            var found = this.Where(filter => filter.PropertyName == propertyName).ToList();
            foreach (var filter in found)
            {
                Remove(filter);
            }

            return found.Count > 0;
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, FilterDescriptor item)
        {
            item.PropertyChanged += OnFilterChanged;
            base.InsertItem(index, item);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, FilterDescriptor item)
        {
            this[index].PropertyChanged -= OnFilterChanged;
            item.PropertyChanged += OnFilterChanged;
            base.SetItem(index, item);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            this[index].PropertyChanged -= OnFilterChanged;
            base.RemoveItem(index);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            foreach (var filter in this)
            {
                filter.PropertyChanged -= OnFilterChanged;
            }

            base.ClearItems();
        }

        private void OnFilterChanged(object sender, PropertyChangedEventArgs e)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
