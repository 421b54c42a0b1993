/*
 * Swaps in a tree view whose element creates CustomDragDropServiceForActionSetView, so drags in
 * this tree follow the action set rules. Both classes report the stock Telerik tree types for
 * theming, so the default RadTreeView styles still apply.
 */
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.DragDropUtility.ActionSetControlsDragDropUtilities
{
    internal class CustomTreeViewElementForActionSetView : RadTreeViewElement
    {
        protected override System.Type ThemeEffectiveType
        {
            get { return typeof(RadTreeViewElement); }
        }

        protected override TreeViewDragDropService CreateDragDropService()
        {
            return new CustomDragDropServiceForActionSetView(this);
        }
    }

    /// <summary>
    /// Tree view implementation which is substituting the default one with the custom logic.
    /// </summary>
    internal class CustomTreeViewForActionSetView : RadTreeView
    {
        protected override RadTreeViewElement CreateTreeViewElement()
        {
            return new CustomTreeViewElementForActionSetView();
        }

        public override string ThemeClassName
        {
            get { return typeof(RadTreeView).FullName; }
        }
    }
}
