// Stand-in for Telerik UI for WinForms: the base of the elements that show list view items.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element that shows one list view item (<see cref="Data"/>). The list creates one per item when the
    /// item first shows (VisualItemCreating may supply a subclass), and calls <see cref="Synchronize"/> when the
    /// item or the list changed: <see cref="SynchronizeProperties"/> takes the item's text, image and look, then
    /// VisualItemFormatting is raised.
    /// </summary>
    public class BaseListViewVisualItem : LightVisualElement
    {
        /// <summary>The item shown.</summary>
        public ListViewDataItem Data { get; private set; }

        /// <summary>Whether the item shown is selected.</summary>
        public bool IsSelected => Data != null && Data.Selected;

        /// <summary>Whether the item shown is the list's current item.</summary>
        public bool IsCurrent => Data != null && Data.Owner != null && Data.Owner.CurrentItem == Data;

        /// <summary>The list the element shows an item of.</summary>
        internal RadListViewElement ListViewElement { get; private set; }

        /// <summary>The list's change counter when the element last took the item's values.</summary>
        internal long SyncStamp { get; set; } = -1;

        /// <summary>
        /// Takes the item's values (<see cref="SynchronizeProperties"/>) and raises VisualItemFormatting.
        /// </summary>
        public virtual void Synchronize()
        {
            if (Data == null)
            {
                return;
            }

            SynchronizeProperties();
            ListViewElement?.RaiseVisualItemFormatting(this);
        }

        /// <summary>
        /// Ties the element to an item of a list.
        /// </summary>
        internal void Attach(ListViewDataItem item, RadListViewElement listViewElement)
        {
            Data = item;
            ListViewElement = listViewElement;
        }

        /// <summary>
        /// Takes the item's text, image, font, colours, alignment and enabled state.
        /// </summary>
        protected virtual void SynchronizeProperties()
        {
            var item = Data;
            Text = item.Text;
            Image = item.Image;
            TextAlignment = item.TextAlignment;
            Enabled = item.Enabled;
            Apply(FontProperty, item.Font, item.Font != null);
            Apply(ForeColorProperty, item.ForeColor, !item.ForeColor.IsEmpty);
            Apply(BackColorProperty, item.BackColor, !item.BackColor.IsEmpty);
            DrawFill = !item.BackColor.IsEmpty;
            if (!item.BorderColor.IsEmpty)
            {
                BorderColor = item.BorderColor;
            }

            DrawBorder = !item.BorderColor.IsEmpty;
        }

        private void Apply(RadProperty property, object value, bool set)
        {
            if (set)
            {
                SetValue(property, value);
            }
            else
            {
                ResetValue(property, ValueResetFlags.Local);
            }
        }
    }
}
