// Stand-in for Telerik UI for WinForms: the selected items of a list view.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The selected items of a list view, in the order they were selected; <see cref="Clear"/> unselects all.
    /// </summary>
    public class ListViewSelectedItemCollection : ReadOnlyCollection<ListViewDataItem>
    {
        private readonly RadListViewElement _owner;

        /// <summary>
        /// Wraps the list's selection.
        /// </summary>
        internal ListViewSelectedItemCollection(RadListViewElement owner, IList<ListViewDataItem> selection)
            : base(selection)
        {
            _owner = owner;
        }

        /// <summary>
        /// Unselects every item.
        /// </summary>
        public void Clear()
        {
            _owner.ClearSelection();
        }
    }
}
