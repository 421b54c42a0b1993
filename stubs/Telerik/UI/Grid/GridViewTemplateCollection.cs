// Stand-in for Telerik UI for WinForms: the child templates of a grid template.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The child templates of a template; an added template takes the owner as its parent.
    /// </summary>
    public class GridViewTemplateCollection : Collection<GridViewTemplate>
    {
        private readonly GridViewTemplate _owner;

        /// <summary>
        /// Creates the child templates of a template.
        /// </summary>
        public GridViewTemplateCollection(GridViewTemplate owner)
        {
            _owner = owner;
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, GridViewTemplate item)
        {
            base.InsertItem(index, item);
            item.AttachTo(_owner);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, GridViewTemplate item)
        {
            this[index].AttachTo(null);
            base.SetItem(index, item);
            item.AttachTo(_owner);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            item.AttachTo(null);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            var items = this.ToList();
            base.ClearItems();
            foreach (var item in items)
            {
                item.AttachTo(null);
            }
        }
    }
}
