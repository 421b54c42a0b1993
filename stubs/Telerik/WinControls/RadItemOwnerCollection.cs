// Stand-in for Telerik UI for WinForms: the items of a menu, drop-down button or context menu.
using System.Collections.ObjectModel;

namespace Telerik.WinControls
{
    /// <summary>
    /// The items a menu, drop-down button or context menu shows, in order. <see cref="Changed"/> tells the
    /// owner to rebuild what it shows.
    /// </summary>
    public class RadItemOwnerCollection : Collection<RadItem>
    {
        /// <summary>Raised after any change.</summary>
        public event EventHandler Changed;

        /// <summary>
        /// Adds several items in order.
        /// </summary>
        public void AddRange(params RadItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, RadItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, RadItem item)
        {
            base.SetItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
