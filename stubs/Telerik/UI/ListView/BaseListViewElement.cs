// Stand-in for Telerik UI for WinForms: the element of a list view's current layout, which holds its item elements.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of a list view's layout (RadListViewElement.ViewElement, the list element's GetChildAt(0)).
    /// Children: 0 the element that holds the item elements (<see cref="ViewElement"/>), 1 the horizontal and 2
    /// the vertical scroll bar element; setting the vertical one's Value scrolls the list. Hit tests over empty
    /// space in the list return this element.
    /// </summary>
    public class BaseListViewElement : LightVisualElement
    {
        private ItemsContainerElement _itemsContainer;
        private RadScrollBarElement _hScrollBar;
        private RadScrollBarElement _vScrollBar;
        private Orientation _orientation = Orientation.Horizontal;

        /// <summary>
        /// Creates the layout element of the given list.
        /// </summary>
        public BaseListViewElement(RadListViewElement owner)
        {
            Owner = owner;
        }

        /// <summary>The list the layout belongs to.</summary>
        public RadListViewElement Owner { get; }

        /// <summary>The element that holds the item elements.</summary>
        public RadElement ViewElement => _itemsContainer;

        /// <summary>The horizontal scroll bar element.</summary>
        public RadScrollBarElement HScrollBar => _hScrollBar;

        /// <summary>The vertical scroll bar element.</summary>
        public RadScrollBarElement VScrollBar => _vScrollBar;

        /// <summary>
        /// How items follow each other in the icons layout: Horizontal flows them in rows, Vertical puts one
        /// under the other.
        /// </summary>
        public Orientation Orientation
        {
            get => _orientation;
            set
            {
                _orientation = value;
                Owner?.Refresh(true);
            }
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _itemsContainer = new ItemsContainerElement();
            _hScrollBar = new RadScrollBarElement { ScrollType = ScrollType.Horizontal };
            _vScrollBar = new RadScrollBarElement { ScrollType = ScrollType.Vertical };
            Children.Add(_itemsContainer);
            Children.Add(_hScrollBar);
            Children.Add(_vScrollBar);
        }

        /// <inheritdoc />
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return SizeF.Empty;
        }

        /// <summary>
        /// Places the item holder at the top left of the client area (the list places the items as they
        /// scroll into view); the scroll bar elements mirror the list's scroll bars and take no space.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            var client = GetClientRectangle(finalSize);
            _itemsContainer.Arrange(new RectangleF(client.Location, SizeF.Empty));
            _hScrollBar.Arrange(RectangleF.Empty);
            _vScrollBar.Arrange(RectangleF.Empty);
            return finalSize;
        }
    }
}
