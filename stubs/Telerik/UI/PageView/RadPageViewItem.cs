// Stand-in for Telerik UI for WinForms: the tab of a page in a page view's strip.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The tab of a page: the page's text and image, in its own Font. Clicking it selects the page (or,
    /// on its close mark, closes it).
    /// </summary>
    public class RadPageViewItem : LightVisualElement
    {
        private const int CloseMarkWidth = 14;

        /// <summary>
        /// Creates the tab of the given page.
        /// </summary>
        public RadPageViewItem(RadPageViewPage page)
        {
            Page = page;
            Padding = new Padding(8, 3, 8, 3);
            DrawBorder = true;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            TextAlignment = ContentAlignment.MiddleLeft;
            ImageAlignment = ContentAlignment.MiddleLeft;
        }

        /// <summary>The page the tab belongs to.</summary>
        public RadPageViewPage Page { get; }

        /// <summary>Whether the tab is the selected page's.</summary>
        public bool IsSelected => Page.Owner != null && Page.Owner.SelectedPage == Page;

        /// <summary>Whether the tab shows a close mark.</summary>
        internal bool ShowCloseButton { get; set; }

        /// <summary>
        /// The width of text and image plus padding (and the close mark).
        /// </summary>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            var size = base.MeasureOverride(availableSize);
            return ShowCloseButton ? new SizeF(size.Width + CloseMarkWidth, size.Height) : size;
        }

        /// <summary>
        /// Fills the selected tab with the window colour and the others with the control colour.
        /// </summary>
        protected internal override void PaintElement(Graphics graphics)
        {
            var fill = !BackColor.IsEmpty ? BackColor : IsSelected ? SystemColors.Window : SystemColors.Control;
            RenderingHelpers.ElementPainter.Fill(graphics, ControlBoundingRectangle, fill, Color.Empty, GradientStyles.Solid, 1);
            base.PaintElement(graphics);
        }

        /// <inheritdoc />
        protected internal override void PaintOverChildren(Graphics graphics)
        {
            base.PaintOverChildren(graphics);
            if (!ShowCloseButton)
            {
                return;
            }

            var mark = GetCloseMarkBounds();
            using (var pen = new Pen(ForeColor))
            {
                graphics.DrawLine(pen, mark.Left + 3, mark.Top + 3, mark.Right - 3, mark.Bottom - 3);
                graphics.DrawLine(pen, mark.Right - 3, mark.Top + 3, mark.Left + 3, mark.Bottom - 3);
            }
        }

        /// <summary>
        /// Selects the page, or closes it when the close mark was clicked.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var owner = Page.Owner;
            if (owner == null)
            {
                return;
            }

            if (ShowCloseButton && e is MouseEventArgs mouse && GetCloseMarkBounds().Contains(mouse.Location))
            {
                owner.Pages.Remove(Page);
                return;
            }

            owner.SelectedPage = Page;
        }

        private Rectangle GetCloseMarkBounds()
        {
            var bounds = ControlBoundingRectangle;
            return new Rectangle(bounds.Right - CloseMarkWidth - 2, bounds.Top + (bounds.Height - CloseMarkWidth) / 2, CloseMarkWidth, CloseMarkWidth);
        }
    }
}
