// Stand-in for Telerik UI for WinForms: the element tree of a control.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// Ties a root element to the control it is drawn on: element changes reach the control, and points on the
    /// control are resolved to elements.
    /// </summary>
    public class RadElementTree
    {
        private bool _layoutValid;

        /// <summary>
        /// Creates the tree of the given control with the given root.
        /// </summary>
        public RadElementTree(Control control, RootRadElement rootElement)
        {
            Control = control;
            RootElement = rootElement;
            rootElement.SetElementTree(this);
        }

        /// <summary>The control the tree belongs to.</summary>
        public Control Control { get; }

        /// <summary>The root element.</summary>
        public RootRadElement RootElement { get; }

        /// <summary>
        /// The element under a point in the control's coordinates: what the control reports (items of a list,
        /// nodes, cells), else the deepest visible element whose bounds hold the point, else the root.
        /// </summary>
        public RadElement GetElementAtPoint(Point point)
        {
            var host = Control as IElementTreeHost;
            var element = host?.HitTestElement(point);
            if (element != null)
            {
                return element;
            }

            EnsureLayout();
            return RootElement.HitTestTree(point) ?? RootElement;
        }

        /// <summary>
        /// Lays the tree out if a change made the layout stale.
        /// </summary>
        public void EnsureLayout()
        {
            if (_layoutValid)
            {
                return;
            }

            _layoutValid = true;
            (Control as IElementTreeHost)?.ArrangeElements();
        }

        /// <summary>
        /// Marks the tree for repainting and, when asked, for layout.
        /// </summary>
        internal void Invalidate(bool layout)
        {
            if (layout)
            {
                _layoutValid = false;
            }

            if (Control.IsHandleCreated)
            {
                Control.Invalidate();
            }
        }

        /// <summary>
        /// Reports a changed element value to the control.
        /// </summary>
        internal void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            Invalidate(e.Property.AffectsLayout);
            (Control as IElementTreeHost)?.OnElementPropertyChanged(element, e);
        }

        /// <summary>
        /// Marks the layout stale, as after a resize.
        /// </summary>
        internal void InvalidateLayout()
        {
            _layoutValid = false;
        }
    }
}
