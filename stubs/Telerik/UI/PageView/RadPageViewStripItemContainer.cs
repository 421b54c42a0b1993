// Stand-in for Telerik UI for WinForms: the row of tabs of a page view's strip.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Holds the tabs side by side, from the first visible one on, and the <see cref="ButtonsPanel"/> at the
    /// right end. The scroll buttons move the first visible tab.
    /// </summary>
    public class RadPageViewStripItemContainer : RadElement
    {
        private StripViewButtonsPanel _buttonsPanel;
        private RadElement _itemLayout;
        private int _firstVisibleIndex;

        /// <summary>The strip's buttons.</summary>
        public StripViewButtonsPanel ButtonsPanel => _buttonsPanel;

        /// <summary>The tabs, in page order.</summary>
        public IEnumerable<RadPageViewItem> Items => _itemLayout.Children.OfType<RadPageViewItem>();

        /// <summary>The index of the first tab shown.</summary>
        public int FirstVisibleIndex => _firstVisibleIndex;

        /// <summary>Whether some tabs are scrolled away or don't fit.</summary>
        public bool Overflows { get; private set; }

        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;

        /// <summary>
        /// Shows the given tab, scrolling if needed.
        /// </summary>
        public void EnsureVisible(RadPageViewItem item)
        {
            var index = _itemLayout.Children.IndexOf(item);
            if (index >= 0 && index < _firstVisibleIndex)
            {
                _firstVisibleIndex = index;
                InvalidateMeasure();
            }
        }

        internal void AddItem(RadPageViewItem item, int index)
        {
            _itemLayout.Children.Insert(Math.Min(index, _itemLayout.Children.Count), item);
        }

        internal void RemoveItem(RadPageViewItem item)
        {
            _itemLayout.Children.Remove(item);
            _firstVisibleIndex = Math.Max(0, Math.Min(_firstVisibleIndex, _itemLayout.Children.Count - 1));
        }

        internal void Scroll(int delta)
        {
            var count = _itemLayout.Children.Count;
            var next = Math.Max(0, Math.Min(count - 1, _firstVisibleIndex + delta));
            if (delta > 0 && !Overflows)
            {
                return;
            }

            if (next != _firstVisibleIndex)
            {
                _firstVisibleIndex = next;
                InvalidateMeasure();
            }
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _itemLayout = new RadElement();
            _buttonsPanel = new StripViewButtonsPanel();
            Children.Add(_itemLayout);
            Children.Add(_buttonsPanel);
            _buttonsPanel.ScrollLeftButton.Click += (sender, e) => Scroll(-1);
            _buttonsPanel.ScrollRightButton.Click += (sender, e) => Scroll(1);
        }

        /// <summary>The height of the tallest tab.</summary>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            float height = 0;
            foreach (var item in _itemLayout.Children)
            {
                item.Measure(availableSize);
                height = Math.Max(height, item.DesiredSize.Height);
            }

            return new SizeF(availableSize.Width, Math.Max(height, 22));
        }

        /// <summary>Places the tabs from the first visible one, and the buttons at the right.</summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            _buttonsPanel.Measure(finalSize);
            var buttonsWidth = _buttonsPanel.Visibility == ElementVisibility.Collapsed ? 0 : _buttonsPanel.DesiredSize.Width;
            var itemsWidth = Math.Max(0, finalSize.Width - buttonsWidth);
            _itemLayout.Arrange(new RectangleF(0, 0, itemsWidth, finalSize.Height));
            float left = 0;
            float total = 0;
            for (var i = 0; i < _itemLayout.Children.Count; i++)
            {
                var item = _itemLayout.Children[i];
                item.Measure(finalSize);
                var width = item.DesiredSize.Width;
                total += width;
                if (i < _firstVisibleIndex)
                {
                    item.Arrange(new RectangleF(-10000, 0, width, finalSize.Height));
                    continue;
                }

                item.Arrange(new RectangleF(left, 0, width, finalSize.Height));
                left += width;
            }

            Overflows = left > itemsWidth || _firstVisibleIndex > 0;
            _buttonsPanel.Arrange(new RectangleF(itemsWidth, 0, buttonsWidth, finalSize.Height));
            return finalSize;
        }
    }
}
