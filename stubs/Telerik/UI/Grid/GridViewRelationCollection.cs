// Stand-in for Telerik UI for WinForms: the relations of a hierarchical grid.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The relations between the templates of a grid; a change shows in the grid.
    /// </summary>
    public class GridViewRelationCollection : Collection<GridViewRelation>
    {
        private readonly RadGridView _owner;

        /// <summary>
        /// Creates the relations of a grid.
        /// </summary>
        public GridViewRelationCollection(RadGridView owner)
        {
            _owner = owner;
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, GridViewRelation item)
        {
            base.InsertItem(index, item);
            _owner.Presenter.InvalidateView();
        }

        /// <inheritdoc />
        protected override void SetItem(int index, GridViewRelation item)
        {
            base.SetItem(index, item);
            _owner.Presenter.InvalidateView();
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _owner.Presenter.InvalidateView();
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            base.ClearItems();
            _owner.Presenter.InvalidateView();
        }
    }
}
