/*
 * Builds a RadTreeView's node hierarchy from a list of AMMenuItem objects. The public AddNodes
 * adds one root node per top-level item, picks the root's icon from its IdentificationKey and
 * stores the item in the node's Tag. It then passes the root to the private recursive AddNodes,
 * which adds every descendant and picks each icon from the item's ContentType through
 * AddImageToItem. For collections, the icon comes from the environment's event map.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Telerik.WinControls.UI;
using BraviDor.Data;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.NavigationMenu
{
    public class EnvironmentTreeDrafter
    {
        public static void AddNodes(List<AMMenuItem> amMenuItems, RadTreeView treeViewControl)
        {
            foreach (var amMenuItem in amMenuItems)
            {
                // Root nodes get the IdentificationKey as their node key, while child nodes are
                // added with their title only.
                var rootNode = treeViewControl.Nodes.Add(amMenuItem.Title, amMenuItem.IdentificationKey);
                Image rootImage;
                switch (amMenuItem.IdentificationKey)
                {
                    case "DashboardRootMenu":
                        rootImage = Resources.root_dashboard;
                        // Only the dashboard and media roots refuse drops. The other roots keep
                        // the control's default.
                        rootNode.AllowDrop = false;
                        break;
                    case "CollectionsRootMenu":
                        rootImage = Resources.root_collections;
                        break;
                    case "LayersRootMenu":
                        rootImage = Resources.root_layers;
                        break;
                    case "PackagesRootMenu":
                        rootImage = Resources.root_packages;
                        break;
                    case "MediaRootMenu":
                        rootImage = Resources.media;
                        rootNode.AllowDrop = false;
                        break;
                    case "UTLRootMenu":
                        rootImage = Resources.user_targeted;
                        break;
                    default:
                        // An unknown key leaves the root without a custom image.
                        rootImage = null;
                        break;
                }

                if (rootImage != null)
                {
                    rootNode.Image = rootImage;
                }
                // NavigationMenu casts every node's Tag back to AMMenuItem to match nodes, so each
                // node must carry its item here.
                rootNode.Tag = amMenuItem;
                if (amMenuItem.SubItems.Count > 0)
                {
                    // Passing true tells the recursive overload that rootNode already exists, so
                    // it only walks the sub-items.
                    AddNodes(rootNode, amMenuItem, true);
                }
            }
        }

        /// <summary>
        /// When nodeIsAdded is false, this creates a child node for item under rootNode and
        /// recurses into each sub-item with that child as parent. For example, with root R, item A
        /// and sub-item B, the call (R, A, false) adds A under R, then (A, B, false) adds B under
        /// A.
        /// </summary>
        private static void AddNodes(RadTreeNode rootNode, AMMenuItem item, bool nodeIsAdded)
        {
            RadTreeNode node = null;
            if (!nodeIsAdded)
            {
                node = rootNode.Nodes.Add(item.Title);
                node.Tag = item;

                AddImageToItem(item, node);
            }

            if (item.SubItems.Count <= 0)
            {
                return;
            }

            foreach (var subItem in item.SubItems)
            {
                // node is null only on the first call, where sub-items attach straight to the
                // existing root.
                AddNodes(node ?? rootNode, subItem, false);
            }
        }

        private static void AddImageToItem(AMMenuItem item, RadTreeNode node)
        {
            // A ContentType not listed here leaves the node without an image.
            switch (item.ContentType)
            {
                case "Collection":
                    // For collections, item.Tag must be a Collection, otherwise the cast throws.
                    // The event map is matched by the collection's EventMapId.
                    var eventMap =
                        UIDataController.Controller.Environment.EventMap.FirstOrDefault(e =>
                            e.Id == ((Collection)item.Tag).EventMapId);
                    if (eventMap != null && eventMap.GetIcon() != null)
                    {
                        node.Image = eventMap.GetIcon();
                    }
                    else
                    {
                        // This is the fallback when no event map matches or the map has no icon.
                        node.Image = Resources.default_collection_type;
                    }

                    break;
                case "Layer":
                    node.Image = Resources.layer_type;
                    break;
                case "PackageCategory":
                    node.Image = Resources.package_category_small;
                    break;
                case "UTL":
                    node.Image = Resources.ut_layer;
                    break;
                case "Package":
                    var package = (Package)item.Tag;
                    // A package without its own icon gets the generic 16x16 package image.
                    node.Image = package.GetIcon() ?? Resources.package_16x16;
                    break;
            }
        }
    }
}
