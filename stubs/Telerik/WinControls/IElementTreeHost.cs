// Stand-in for Telerik UI for WinForms: what a control that holds an element tree offers the tree.
using System.Drawing;

namespace Telerik.WinControls
{
    /// <summary>
    /// Implemented by the controls that hold an element tree (<see cref="RadControl"/>, RadForm): the tree
    /// reports element changes to them and asks them for the element under a point.
    /// </summary>
    internal interface IElementTreeHost
    {
        /// <summary>Applies a changed element value to the WinForms control.</summary>
        void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e);

        /// <summary>The element under the point (control coordinates), or null to hit-test the tree's bounds.</summary>
        RadElement HitTestElement(Point location);

        /// <summary>Lays the tree out on the control's client area.</summary>
        void ArrangeElements();
    }
}
