// Stand-in for Telerik UI for WinForms: the panel of buttons at the end of a page view's tab strip.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The buttons at the right end of the tab strip: scroll left, scroll right and close, shown per the
    /// strip's StripButtons.
    /// </summary>
    public class StripViewButtonsPanel : RadElement
    {
        private RadPageViewStripButtonElement _scrollLeftButton;
        private RadPageViewStripButtonElement _scrollRightButton;
        private RadPageViewStripButtonElement _closeButton;

        /// <summary>Scrolls the tabs one to the left.</summary>
        public RadPageViewStripButtonElement ScrollLeftButton => _scrollLeftButton;

        /// <summary>Scrolls the tabs one to the right.</summary>
        public RadPageViewStripButtonElement ScrollRightButton => _scrollRightButton;

        /// <summary>Closes the selected page.</summary>
        public RadPageViewStripButtonElement CloseButton => _closeButton;

        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _scrollLeftButton = new RadPageViewStripButtonElement("<");
            _scrollRightButton = new RadPageViewStripButtonElement(">");
            _closeButton = new RadPageViewStripButtonElement("x");
            Children.Add(_scrollLeftButton);
            Children.Add(_scrollRightButton);
            Children.Add(_closeButton);
        }

        /// <summary>The visible buttons side by side.</summary>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            var count = Children.Count(child => child.Visibility != ElementVisibility.Collapsed);
            return new SizeF(count * 16, availableSize.Height);
        }

        /// <summary>Places the visible buttons side by side.</summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            float left = 0;
            foreach (var child in Children)
            {
                if (child.Visibility == ElementVisibility.Collapsed)
                {
                    continue;
                }

                child.Arrange(new RectangleF(left, 0, 16, finalSize.Height));
                left += 16;
            }

            return finalSize;
        }
    }
}
