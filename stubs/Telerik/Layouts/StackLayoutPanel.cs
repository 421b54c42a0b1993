// Stand-in for Telerik UI for WinForms: the layout element that stacks its children in a row or column.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Layouts
{
    /// <summary>
    /// Stacks its children one after the other, left to right (Horizontal) or top to bottom (Vertical), each
    /// at its desired size along the stack and, if it stretches, at the full size across it.
    /// </summary>
    public class StackLayoutPanel : RadElement
    {
        /// <summary>The direction of the stack.</summary>
        public static readonly RadProperty OrientationProperty = RadProperty.Register("Orientation", typeof(Orientation), typeof(StackLayoutPanel), Orientation.Horizontal, false, true);

        /// <summary>The direction of the stack.</summary>
        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;

        /// <summary>
        /// The sum of the children along the stack and the largest across it.
        /// </summary>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            var horizontal = Orientation == Orientation.Horizontal;
            float along = 0;
            float across = 0;
            foreach (var child in Children)
            {
                if (child.Visibility == ElementVisibility.Collapsed)
                {
                    continue;
                }

                child.Measure(availableSize);
                var margin = child.Margin;
                var width = child.DesiredSize.Width + margin.Horizontal;
                var height = child.DesiredSize.Height + margin.Vertical;
                along += horizontal ? width : height;
                across = Math.Max(across, horizontal ? height : width);
            }

            return horizontal ? new SizeF(along, across) : new SizeF(across, along);
        }

        /// <summary>
        /// Places the children one after the other within the client area.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            var client = GetClientRectangle(finalSize);
            var horizontal = Orientation == Orientation.Horizontal;
            var offset = horizontal ? client.X : client.Y;
            foreach (var child in Children)
            {
                if (child.Visibility == ElementVisibility.Collapsed)
                {
                    continue;
                }

                if (child.DesiredSize.IsEmpty)
                {
                    child.Measure(client.Size);
                }

                var margin = child.Margin;
                RectangleF slot;
                if (horizontal)
                {
                    var width = child.DesiredSize.Width + margin.Horizontal;
                    slot = new RectangleF(offset, client.Y, width, client.Height);
                    offset += width;
                }
                else
                {
                    var height = child.DesiredSize.Height + margin.Vertical;
                    slot = new RectangleF(client.X, offset, client.Width, height);
                    offset += height;
                }

                child.Arrange(GetArrangeRectangle(child, slot));
            }

            return finalSize;
        }
    }
}
