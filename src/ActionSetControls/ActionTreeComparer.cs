using System;
using BraviDor.Data;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.ActionSetControls
{
    /// <summary>
    /// Sorts the tree of actions primarily by OrderNumber and secondarily by Name.
    /// </summary>
    public class ActionTreeComparer : TreeNodeComparer
    {
        public ActionTreeComparer(RadTreeViewElement treeViewElement) : base(treeViewElement)
        {
        }

        /// <summary>
        /// Compare the Tags of two node objects. If the Tags are both IAction objects then they are
        /// sorted by the OrderNumber and then by Name.
        /// </summary>
        /// <param name="x">
        /// The first object to evaluate.
        /// </param>
        /// <param name="y">
        /// The second object to evaluate.
        /// </param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relationship between the two comparands:
        /// 
        ///     -   less than zero	    The Tag property of node x is an action and is earlier in the sort order than the node y
        ///                             action tag.
        ///     -   zero	            Both actions have the same order number and name, or a Tag is not an action.
        ///     -   greater than zero	The Tag property of node x is an action and is later in the sort order than the node y
        ///                             action tag.
        /// </returns>
        public override int Compare(RadTreeNode x, RadTreeNode y)
        {
            int result = 0;
            var xAction = x.Tag as IAction;
            var yAction = y.Tag as IAction;
            if (xAction != null && yAction != null)
            {
                // A difference in OrderNumber gives the sign. For example, 3 - 7 = -4, so order 3
                // sorts first. Values whose difference overflows Int32 would wrap and give the
                // wrong sign.
                result = (xAction.OrderNumber - yAction.OrderNumber);

                if (result == 0)
                {
                    // Ordinal comparison is case-sensitive. For example, "Zeta" sorts before
                    // "alpha" because uppercase letters have lower code points.
                    result = String.Compare(xAction.Name, yAction.Name, StringComparison.Ordinal);
                }
            }

            // Stays 0 when either Tag is not an IAction, so such nodes count as equal to every
            // node.
            return result;
        }
    }
}
