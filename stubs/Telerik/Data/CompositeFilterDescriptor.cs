// Stand-in for Telerik UI for WinForms: a group of filter conditions joined by And or Or.
namespace Telerik.WinControls.Data
{
    /// <summary>
    /// Several conditions joined by <see cref="LogicalOperator"/>; an item passes the group as a whole.
    /// </summary>
    public class CompositeFilterDescriptor : FilterDescriptor
    {
        private FilterLogicalOperator _logicalOperator;

        /// <summary>
        /// Creates an empty group.
        /// </summary>
        public CompositeFilterDescriptor()
        {
            FilterDescriptors = new FilterDescriptorCollection();
            FilterDescriptors.CollectionChanged += (sender, e) => OnPropertyChanged(nameof(FilterDescriptors));
        }

        /// <summary>The conditions of the group.</summary>
        public FilterDescriptorCollection FilterDescriptors { get; }

        /// <summary>Whether all conditions must pass (And) or one (Or).</summary>
        public FilterLogicalOperator LogicalOperator
        {
            get => _logicalOperator;
            set
            {
                _logicalOperator = value;
                FilterDescriptors.LogicalOperator = value;
                OnPropertyChanged(nameof(LogicalOperator));
            }
        }

        /// <summary>Whether the group's result is turned round.</summary>
        public bool NotOperator { get; set; }

        /// <inheritdoc />
        public override bool Evaluate(Func<string, object> getValue)
        {
            var result = FilterDescriptors.Evaluate(getValue);
            return NotOperator ? !result : result;
        }
    }
}
