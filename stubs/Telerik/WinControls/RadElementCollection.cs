// Stand-in for Telerik UI for WinForms: the child elements of an element.
using System.Collections.ObjectModel;

namespace Telerik.WinControls
{
    /// <summary>
    /// The child elements of an element; adding or removing one sets its parent and lays the tree out again.
    /// </summary>
    public class RadElementCollection : Collection<RadElement>
    {
        private readonly RadElement _owner;

        /// <summary>
        /// Creates the collection of the given element's children.
        /// </summary>
        public RadElementCollection(RadElement owner)
        {
            _owner = owner;
        }

        /// <summary>The element whose children these are.</summary>
        public RadElement Owner => _owner;

        /// <summary>
        /// Adds several elements in order.
        /// </summary>
        public void AddRange(params RadElement[] elements)
        {
            foreach (var element in elements)
            {
                Add(element);
            }
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, RadElement item)
        {
            item.Parent?.Children.Remove(item);
            base.InsertItem(index, item);
            item.SetParent(_owner);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, RadElement item)
        {
            var old = this[index];
            base.SetItem(index, item);
            old.SetParent(null);
            item.SetParent(_owner);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            var old = this[index];
            base.RemoveItem(index);
            old.SetParent(null);
            _owner.InvalidateMeasure();
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            var old = this.ToArray();
            base.ClearItems();
            foreach (var element in old)
            {
                element.SetParent(null);
            }

            _owner.InvalidateMeasure();
        }
    }
}
