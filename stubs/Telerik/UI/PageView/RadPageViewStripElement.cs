// Stand-in for Telerik UI for WinForms: the strip view of a page view: tabs on top, page below.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The strip view (GetChildAt(0) of a page view): child 0 is the row of tabs (<see cref="ItemContainer"/>),
    /// child 1 the content area. <see cref="StripButtons"/> says which strip buttons may show.
    /// </summary>
    public class RadPageViewStripElement : RadPageViewElement
    {
        /// <summary>The strip buttons that may show.</summary>
        public static readonly RadProperty StripButtonsProperty = RadProperty.Register("StripButtons", typeof(StripViewButtons), typeof(RadPageViewStripElement), StripViewButtons.Scroll, false, true);

        /// <summary>Whether each tab has a close mark.</summary>
        public static readonly RadProperty ShowItemCloseButtonProperty = RadProperty.Register("ShowItemCloseButton", typeof(bool), typeof(RadPageViewStripElement), false, false, true);

        private RadPageViewStripItemContainer _itemContainer;
        private RadPageViewContentAreaElement _contentArea;

        /// <summary>The row of tabs.</summary>
        public RadPageViewStripItemContainer ItemContainer => _itemContainer;

        /// <summary>The content area.</summary>
        public RadPageViewContentAreaElement ContentArea => _contentArea;

        /// <summary>The strip buttons that may show.</summary>
        public StripViewButtons StripButtons
        {
            get => (StripViewButtons)GetValue(StripButtonsProperty);
            set => SetValue(StripButtonsProperty, value);
        }

        /// <summary>Whether each tab has a close mark.</summary>
        public bool ShowItemCloseButton
        {
            get => (bool)GetValue(ShowItemCloseButtonProperty);
            set => SetValue(ShowItemCloseButtonProperty, value);
        }

        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _itemContainer = new RadPageViewStripItemContainer();
            _contentArea = new RadPageViewContentAreaElement();
            Children.Add(_itemContainer);
            Children.Add(_contentArea);
        }

        /// <summary>
        /// Tabs across the top at their height, the content area below.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            var buttons = StripButtons;
            foreach (var item in _itemContainer.Items)
            {
                item.ShowCloseButton = ShowItemCloseButton;
            }

            _itemContainer.Measure(finalSize);
            var stripHeight = _itemContainer.DesiredSize.Height;
            _itemContainer.Arrange(new RectangleF(0, 0, finalSize.Width, stripHeight));
            var panel = _itemContainer.ButtonsPanel;
            var overflow = _itemContainer.Overflows;
            panel.ScrollLeftButton.Visibility = overflow && (buttons & StripViewButtons.LeftScroll) != 0 ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            panel.ScrollRightButton.Visibility = overflow && (buttons & StripViewButtons.RightScroll) != 0 ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            panel.CloseButton.Visibility = (buttons & StripViewButtons.Close) != 0 ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            _itemContainer.Arrange(new RectangleF(0, 0, finalSize.Width, stripHeight));
            _contentArea.Arrange(new RectangleF(0, stripHeight - 1, finalSize.Width, Math.Max(0, finalSize.Height - stripHeight + 1)));
            return finalSize;
        }
    }
}
