/*
 * Limits drag and drop in the main menu tree to packages and package categories, with each tree
 * node carrying an AMMenuItem in its Tag. OnPreviewDragStart lets only Package and PackageCategory
 * items be picked up, and OnPreviewDragOver sets CanDrop for each target. OnPreviewDragDrop
 * repeats those checks, sets the new parent on the data object and saves it, and moves the node
 * only after the save succeeds. A failed save restores the previous parent, and any exception
 * during the drop is shown in an error message box instead of propagating. The item keyed
 * PackagesNoCategory can neither be dragged nor receive a drop.
 */
using System;
using AM.Data;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using PackageCategory = BraviDor.Data.PackageCategory;

namespace BraviDor.UI.Controls.DragDropUtility.MainMenuTreeControl
{
    internal class CustomDragDropServiceForTreeMenu : TreeViewDragDropService
    {
        private RadTreeViewElement owner;
        private RadTreeNode draggedNode;

        public CustomDragDropServiceForTreeMenu(RadTreeViewElement owner) : base(owner)
        {
            this.owner = owner;
        }

        protected override void PerformStart()
        {
            base.PerformStart();
            TreeNodeElement treeNodeElement = this.Context as TreeNodeElement;
            // Records the node the drag started from; PerformStop clears it.
            draggedNode = (RadTreeNode) treeNodeElement.Data;
        }

        protected override void PerformStop()
        {
            base.PerformStop();
            draggedNode = null;
        }

        protected override void OnPreviewDragStart(PreviewDragStartEventArgs e)
        {
            base.OnPreviewDragStart(e);
            var draggedNodeElement = e.DragInstance as TreeNodeElement;
            if (draggedNodeElement == null)
            {
                return;
            }

            var draggedItemData = (AMMenuItem) draggedNodeElement.Data.Tag;
            if (draggedItemData.IdentificationKey == "PackagesNoCategory")
            {
                e.CanStart = false;
                return;
            }

            // Any other content type, such as the PackageCategories item, cannot be dragged.
            e.CanStart = draggedItemData.ContentType == "Package" ||
                         draggedItemData.ContentType == "PackageCategory";

        }

        protected override void OnPreviewDragOver(RadDragOverEventArgs e)
        {
            base.OnPreviewDragOver(e);
            var draggedNodeElement = e.DragInstance as TreeNodeElement;
            var targetNodeElement = e.HitTarget as TreeNodeElement;
            if (draggedNodeElement == null || targetNodeElement == null)
            {
                return;
            }

            var draggedItemData = (AMMenuItem)draggedNodeElement.Data.Tag;
            var targetItemData = (AMMenuItem)targetNodeElement.Data.Tag;

            if (targetItemData.IdentificationKey == "PackagesNoCategory"
                || draggedItemData.IdentificationKey == "PackagesNoCategory")
            {
                e.CanDrop = false;
                return;
            }

            // A package goes only into a category. A category goes into another category or onto
            // the PackageCategories item, but never onto itself or a node below it.
            switch (draggedItemData.ContentType)
            {
                case "Package":
                    e.CanDrop = targetItemData.ContentType == "PackageCategory";
                    break;
                case "PackageCategory":

                    e.CanDrop = (targetItemData.ContentType == "PackageCategory"
                                || targetItemData.ContentType == "PackageCategories")
                                && !IsSameOrDescendant(targetNodeElement.Data, draggedNodeElement.Data);
                    break;
                default:
                    e.CanDrop = false;
                    break;
            }
        }

        /// <summary>
        /// Walks up the Parent chain from node and returns true once it meets ancestor. With A &gt;
        /// B &gt; C, IsSameOrDescendant(C, A) and (A, A) are true and (A, C) is false. This keeps a
        /// category from being placed under its own subtree.
        /// </summary>
        private static bool IsSameOrDescendant(RadTreeNode node, RadTreeNode ancestor)
        {
            for (RadTreeNode current = node; current != null; current = current.Parent)
            {
                if (current == ancestor)
                {
                    return true;
                }
            }

            return false;
        }

        protected override void OnPreviewDragDrop(RadDropEventArgs e)
        {

            try
            {
                var draggedNodeElement = e.DragInstance as TreeNodeElement;
                var targetNodeElement = e.HitTarget as TreeNodeElement;
                if (draggedNodeElement == null || targetNodeElement == null)
                {
                    return;
                }

                var draggedItemData = (AMMenuItem)draggedNodeElement.Data.Tag;
                var targetItemData = (AMMenuItem)targetNodeElement.Data.Tag;

                // The drop re-checks the target and the content types instead of relying on the
                // CanDrop value from the drag-over step.
                if (targetItemData.IdentificationKey == "PackagesNoCategory")
                {
                    return;
                }
                
                switch (draggedItemData.ContentType)
	            {
                    case "Package":
                        if (targetItemData.ContentType == "PackageCategory")
                        {
                            PackageCategory targetPackageCategory = (PackageCategory)targetItemData.Tag;
                            Package draggedPackage = (Package)draggedItemData.Tag;

                            // Dropping a package on the category it already belongs to returns
                            // before any save or node move.
                            if (draggedPackage.PackageCategory != null && draggedPackage.PackageCategory.Id == targetPackageCategory.Id)
                                return;

                            var previousPackageCategory = draggedPackage.PackageCategory;
                            draggedPackage.PackageCategory = targetPackageCategory;
                            // BeginUpdate is paired with the EndUpdate in the finally block, so
                            // updates resume even when the save throws.
                            owner.BeginUpdate();
                            try
                            {
                                try
                                {
                                    AMMenuController.DataController.EditPackage(draggedPackage);
                                }
                                catch
                                {
                                    // Restores the package's old category so the object matches
                                    // the unchanged tree, then rethrows to the outer catch, which
                                    // shows the error; the node move below is skipped.
                                    draggedPackage.PackageCategory = previousPackageCategory;
                                    throw;
                                }
                                draggedNodeElement.Data.Parent.Nodes.Remove(draggedNodeElement.Data);
                                targetNodeElement.Data.Nodes.Add(draggedNodeElement.Data);
                            }
                            finally
                            {
                                owner.EndUpdate();
                            }
                        }
		                break;
                    case "PackageCategory":
                        if (targetItemData.ContentType == "PackageCategory" || targetItemData.ContentType == "PackageCategories")
                        {
                            PackageCategory targetPackageCategory = (PackageCategory)targetItemData.Tag;
                            PackageCategory draggedPackageCategory = (PackageCategory)draggedItemData.Tag;

                            // Skips a drop onto the current parent. If the target item's Tag is
                            // null, the cast above yields null; this check is then skipped and
                            // Parent is set to null.
                            if (draggedPackageCategory.Parent != null && targetPackageCategory != null && draggedPackageCategory.ParentId == targetPackageCategory.Id)
                                return;

                            var previousParent = draggedPackageCategory.Parent;
                            draggedPackageCategory.Parent = targetPackageCategory;
                            owner.BeginUpdate();
                            try
                            {
                                try
                                {
                                    // The manager is given only the category's Id, after Parent
                                    // has already been set on the object.
                                    UIDataController.Controller.Manager.SavePackageCategory(draggedPackageCategory.Id);
                                }
                                catch
                                {
                                    draggedPackageCategory.Parent = previousParent;
                                    throw;
                                }
                                draggedNodeElement.Data.Parent.Nodes.Remove(draggedNodeElement.Data);
                                targetNodeElement.Data.Nodes.Add(draggedNodeElement.Data);
                            }
                            finally
                            {
                                owner.EndUpdate();
                            }
                        }
		                break;
	            }
            }
            catch (Exception ex)
            {
                // Exceptions from any step above end here, so a failed drop shows a message box
                // instead of reaching the drag-drop service.
                AMMessageBox.ShowErrorMessage($"Error occured during drop with the following message:\n{ex.Message}");
            }
        }
    }
}
