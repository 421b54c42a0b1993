// Stand-in for Telerik UI for WinForms: the groups of a list view.

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The groups of a list view, in the order they show.
    /// </summary>
    public class ListViewDataItemGroupCollection : ListViewOwnedCollection<ListViewDataItemGroup>
    {
        /// <summary>
        /// Creates the groups of the given list.
        /// </summary>
        internal ListViewDataItemGroupCollection(RadListViewElement owner)
            : base(owner, (group, list) => group.Owner = list, owner.OnGroupsChanged)
        {
        }
    }
}
