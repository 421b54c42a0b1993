/*
 * Contract for a navigation menu that is filled from a list of AMMenuItem objects, narrowed by a
 * filter string, and lets items be selected, renamed, removed, refreshed and resolved to a full
 * path. The UntaggedItems enum names Plugins and Auditing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMControllers.AMControllerInterfaces
{
    public interface INavigationMenu
    {
        void SetFilter(string filter);
        void Populate(List<AMMenuItem> amMenuItems);
        /// <summary>
        /// Selection returns a Task, so callers await it before relying on SelectedItem.
        /// </summary>
        Task SelectItem(AMMenuItem item);
        void RemoveItemFromMenu(AMMenuItem item);
        void RenameItem(AMMenuItem item, string newName);
        void Refresh(List<AMMenuItem> newItems);
        string ItemFullPath(AMMenuItem item);
        AMMenuItem SelectedItem { get; }

        void BringToFront();
        void ShowInvisiblePanel(bool isVisible);
    }

    public enum UntaggedItems
    {
        Plugins,
        Auditing,
    }
}
