// Stand-in for Telerik UI for WinForms: the data of a mouse event over a tree node.
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Names the node under the mouse and carries the original mouse event.
    /// </summary>
    public class RadTreeViewMouseEventArgs : RadTreeViewEventArgs
    {
        /// <summary>
        /// Creates the data for a mouse event over the given node.
        /// </summary>
        public RadTreeViewMouseEventArgs(RadTreeNode node, MouseEventArgs originalEventArgs)
            : base(node)
        {
            OriginalEventArgs = originalEventArgs;
        }

        /// <summary>The mouse event (button, position in the control's coordinates).</summary>
        public MouseEventArgs OriginalEventArgs { get; }
    }
}
