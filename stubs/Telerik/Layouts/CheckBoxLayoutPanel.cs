// Stand-in for Telerik UI for WinForms: the layout of a check box's mark and text.
using System.Drawing;

namespace Telerik.WinControls.Layouts
{
    /// <summary>
    /// Lays out a check box: child 0 (the text) beside child 1 (the box), the box first.
    /// </summary>
    public class CheckBoxLayoutPanel : RadElement
    {
        private const int Gap = 4;

        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;

        /// <inheritdoc />
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            float width = 0;
            float height = 0;
            foreach (var child in Children)
            {
                child.Measure(availableSize);
                width += child.DesiredSize.Width;
                height = Math.Max(height, child.DesiredSize.Height);
            }

            return new SizeF(width + (Children.Count > 1 ? Gap : 0), height);
        }

        /// <inheritdoc />
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            var client = GetClientRectangle(finalSize);
            float left = client.X;
            if (Children.Count > 1)
            {
                var box = Children[1];
                box.Measure(client.Size);
                var size = box.DesiredSize;
                box.Arrange(new RectangleF(left, client.Y + (client.Height - size.Height) / 2, size.Width, size.Height));
                left += size.Width + Gap;
            }

            if (Children.Count > 0)
            {
                Children[0].Arrange(new RectangleF(left, client.Y, Math.Max(0, client.Right - left), client.Height));
            }

            return finalSize;
        }
    }
}
