// Stand-in for Telerik UI for WinForms: the page view, tabs over pages.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Tabs over pages: the strip view (<see cref="ViewElement"/>, GetChildAt(0)) draws the tabs and the
    /// content area; the pages are panels in Controls, and only the selected page shows, over the content
    /// area. Clicking a tab selects its page: <see cref="SelectedPageChanging"/> may cancel, then
    /// <see cref="SelectedPageChanged"/> follows.
    /// </summary>
    public class RadPageView : RadControl
    {
        private readonly RadPageViewPageCollection _pages;
        private RadPageViewStripElement _viewElement;
        private RadPageViewPage _selectedPage;

        /// <summary>
        /// Creates an empty page view.
        /// </summary>
        public RadPageView()
        {
            _pages = new RadPageViewPageCollection(this);
            _viewElement.ItemContainer.ButtonsPanel.CloseButton.Click += (sender, e) =>
            {
                if (_selectedPage != null)
                {
                    _pages.Remove(_selectedPage);
                }
            };
        }

        /// <summary>Raised before another page is selected; set Cancel to keep the current one.</summary>
        public event EventHandler<RadPageViewCancelEventArgs> SelectedPageChanging;

        /// <summary>Raised after another page was selected.</summary>
        public event EventHandler SelectedPageChanged;

        /// <summary>The pages.</summary>
        [Browsable(false)]
        public RadPageViewPageCollection Pages => _pages;

        /// <summary>The strip view: tabs and content area.</summary>
        [Browsable(false)]
        public RadPageViewStripElement ViewElement => _viewElement;

        /// <summary>The page the designer marked as the first one to show.</summary>
        public RadPageViewPage DefaultPage { get; set; }

        /// <summary>The page that shows, or null; setting it asks <see cref="SelectedPageChanging"/> first.</summary>
        [Browsable(false)]
        public RadPageViewPage SelectedPage
        {
            get => _selectedPage;
            set => SelectPage(value);
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(400, 300);

        /// <summary>
        /// Selects a page unless a SelectedPageChanging handler cancels; returns whether it is selected.
        /// </summary>
        public bool SelectPage(RadPageViewPage page)
        {
            if (page == _selectedPage || (page != null && page.Owner != this))
            {
                return page == _selectedPage;
            }

            var args = new RadPageViewCancelEventArgs(page);
            SelectedPageChanging?.Invoke(this, args);
            if (args.Cancel)
            {
                return false;
            }

            var old = _selectedPage;
            _selectedPage = page;
            if (page != null)
            {
                _viewElement.ItemContainer.EnsureVisible(page.Item);
            }

            LayoutPages();
            if (page != null)
            {
                page.Visible = true;
                page.BringToFront();
            }

            if (old != null && old != page)
            {
                old.Visible = false;
            }

            Invalidate();
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        internal void OnPageAdded(RadPageViewPage page, int index)
        {
            page.Owner = this;
            page.Visible = false;
            _viewElement.ItemContainer.AddItem(page.Item, index);
            Controls.Add(page);
            LayoutPages();
            if (_selectedPage == null)
            {
                SelectPage(page);
            }
        }

        internal void OnPageRemoved(RadPageViewPage page, int index)
        {
            _viewElement.ItemContainer.RemoveItem(page.Item);
            if (!page.IsDisposed && Controls.Contains(page))
            {
                Controls.Remove(page);
            }

            page.Owner = null;
            if (page == _selectedPage)
            {
                _selectedPage = null;
                var next = _pages.Count == 0 ? null : _pages[Math.Min(index, _pages.Count - 1)];
                if (next != null)
                {
                    SelectPage(next);
                }
                else
                {
                    SelectedPageChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            Invalidate();
        }

        /// <summary>
        /// Takes a page added to Controls (as the designer adds them) into <see cref="Pages"/>.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RadPageViewPage page && !_pages.Contains(page))
            {
                _pages.Add(page);
            }
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _viewElement = new RadPageViewStripElement();
            parent.Children.Add(_viewElement);
        }

        /// <inheritdoc />
        protected override void ArrangeElements()
        {
            base.ArrangeElements();
            LayoutPages();
        }

        /// <inheritdoc />
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            ElementTree.EnsureLayout();
            LayoutPages();
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(element, e);
            if (e.Property.AffectsLayout)
            {
                PerformLayout();
            }
        }

        private void LayoutPages()
        {
            if (_viewElement == null)
            {
                return;
            }

            var bounds = _viewElement.ContentArea.GetPageBounds();
            foreach (var page in _pages)
            {
                if (page.Bounds != bounds)
                {
                    page.Bounds = bounds;
                }
            }
        }
    }
}
