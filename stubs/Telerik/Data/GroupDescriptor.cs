// Stand-in for Telerik UI for WinForms: how a list view or grid groups its items.
namespace Telerik.WinControls.Data
{
    /// <summary>
    /// Groups items by the values named in <see cref="GroupNames"/>; groups are ordered per their direction.
    /// </summary>
    public class GroupDescriptor
    {
        /// <summary>
        /// Creates a grouping without keys.
        /// </summary>
        public GroupDescriptor()
        {
            GroupNames = new SortDescriptorCollection();
        }

        /// <summary>The values grouped by, with the order of the groups.</summary>
        public SortDescriptorCollection GroupNames { get; }

        /// <summary>
        /// The key of an item's group: its values for the group names, joined; each function call returns an
        /// item's value for a name.
        /// </summary>
        public string GetGroupKey(Func<string, object> getValue)
        {
            return string.Join(", ", GroupNames.Select(name => Convert.ToString(getValue(name.PropertyName))));
        }
    }
}
