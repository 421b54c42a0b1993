// Stand-in for Telerik UI for WinForms: the element that holds the node and item elements of a tree or list view.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Holds the elements of the nodes or items a tree or list view shows. The control's painting surface places
    /// and paints them as they scroll into view, so this element lays none of them out, takes no space and is
    /// not hit-tested itself; it only gives them a parent (for inherited fonts and colours and for the element
    /// tree) and an origin.
    /// </summary>
    public class ItemsContainerElement : RadElement
    {
        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;

        /// <inheritdoc />
        public override bool HitTest(Point point)
        {
            return false;
        }

        /// <inheritdoc />
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return SizeF.Empty;
        }

        /// <inheritdoc />
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            return finalSize;
        }
    }
}
