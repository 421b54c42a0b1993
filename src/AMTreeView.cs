/*
 * Tree view that intercepts window message 515 on a checkbox and toggles the node itself, raising
 * the before and after check events as a mouse action.
 */
using System.Windows.Forms;

namespace BraviDor.UI.Controls {
    public class AMTreeView : TreeView {
        protected override void WndProc(ref Message m) {
            if (m.Msg == 515 && CheckBoxes) {
                var lPararm = m.LParam.ToInt32();
                // The low 16 bits of LParam hold x and the next 16 hold y: an LParam of 0x00140032
                // gives x 50 and y 20.
                var xPos = lPararm & 65535;
                var yPos = lPararm >> 16 & 65535;
                var tviHit = HitTest(xPos, yPos);

                if (tviHit.Node != null && tviHit.Location == TreeViewHitTestLocations.StateImage) //Checkbox.
                {
                    OnBeforeCheck(new TreeViewCancelEventArgs(tviHit.Node, false, TreeViewAction.ByMouse));
                    tviHit.Node.Checked = !tviHit.Node.Checked;
                    OnAfterCheck(new TreeViewEventArgs(tviHit.Node, TreeViewAction.ByMouse));

                    // return so we don't get select/deselect problems.
                    m.Result = System.IntPtr.Zero;
                    return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
