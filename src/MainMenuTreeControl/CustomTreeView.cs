/*
 * Supplies a main menu tree view whose element creates CustomDragDropServiceForTreeMenu, so drags
 * follow the package and category rules. Both classes report the stock Telerik tree types for
 * theming, so the default RadTreeView styles still apply.
 */
using BraviDor.UI.Controls.DragDropUtility.MainMenuTreeControl;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.MainMenuTreeControl
{
    internal class CustomTreeViewElementTreeMenu : RadTreeViewElement
    {
        protected override System.Type ThemeEffectiveType
        {
            get { return typeof(RadTreeViewElement); }
        }

        protected override TreeViewDragDropService CreateDragDropService()
        {
            return new CustomDragDropServiceForTreeMenu(this);
        }
    }

    /// <summary>
    /// Tree view implementation which is substituting the default one with the custom logic.
    /// </summary>
    internal class CustomTreeViewForMainMenu : RadTreeView
    {
        protected override RadTreeViewElement CreateTreeViewElement()
        {
            return new CustomTreeViewElementTreeMenu();
        }

        public override string ThemeClassName
        {
            get { return typeof(RadTreeView).FullName; }
        }
    }
}
