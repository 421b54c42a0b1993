/*
 * Builds a fresh navigation tree from the environment held by the shared UI data controller. The
 * environment is read once, when the reader is constructed. `CreateRootMenu` adds the roots in a
 * fixed order. Collections and package categories are walked recursively by parent id from
 * `Guid.Empty`, and an id set of the current ancestors stops parent cycles. Items whose parent is
 * missing are shown at the top, and packages whose category is unknown go under a made-up "Lost
 * and found" category. After `Dispose`, the reader only yields empty menus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data;
using BraviDor.Data.Reportables;

namespace BraviDor.UI.Data
{
    /// <summary>
    /// Builds the navigation tree of the current environment: dashboard, collections (nested
    /// under their parents), layers, packages (in their nested categories, the ones without a
    /// category under "Lost and found"), media, user-targeted layers and filters.
    /// </summary>
    public class AMMenuReader : IDisposable
    {
        /// <summary>
        /// These keys identify the root nodes. Object nodes use `Guid.ToString()` instead, and that
        /// hyphenated hex form never equals any of these strings, so a root key cannot clash with
        /// an object node.
        /// </summary>
        public const string DashboardRootKey = "DashboardRootMenu";
        public const string CollectionsRootKey = "CollectionsRootMenu";
        public const string LayersRootKey = "LayersRootMenu";
        public const string PackagesRootKey = "PackagesRootMenu";
        public const string MediaRootKey = "MediaRootMenu";
        public const string UserTargetedLayersRootKey = "UTLRootMenu";
        public const string FiltersRootKey = "FiltersRootMenu";
        public const string PackagesWithoutCategoryKey = "PackagesNoCategory";

        private const string LostAndFoundTitle = "Lost and found";

        private BraviDor.Data.Environment _environment;

        /// <summary>
        /// The environment is captured here and nowhere else, so a reader created before an
        /// environment is loaded returns empty menus until a new reader is made.
        /// </summary>
        public AMMenuReader()
        {
            _environment = UIDataController.Controller.Environment;
        }

        /// <summary>
        /// The tree of the environment as it is now; an empty menu when no environment is loaded.
        /// </summary>
        public AMMenu CreateRootMenu()
        {
            var menu = new AMMenu();
            var environment = _environment;
            if (environment == null)
            {
                return menu;
            }

            menu.Items.Add(Root("Dashboard", DashboardRootKey, "Dashboard"));

            var collectionsRoot = Root("Collections", CollectionsRootKey, ReportableTypes.Collections);
            // `Guid.Empty` as the parent id selects the top-level collections. Each top-level walk
            // starts with its own empty ancestor set.
            collectionsRoot.SubItems.AddRange(CollectionItems(environment, Guid.Empty, new HashSet<Guid>()));
            // A collection whose parent is missing would never be reached from the top, so it is
            // shown at the top.
            var collectionIds = new HashSet<Guid>(environment.Collections.Select(c => c.Id));
            // For example, collection A with `ParentId` X, where no collection has Id X, is never
            // reached from `Guid.Empty`. Here it is added at the top, together with its own
            // subtree.
            foreach (var orphan in environment.Collections.Where(c => c.ParentId != Guid.Empty && !collectionIds.Contains(c.ParentId)))
            {
                collectionsRoot.SubItems.Add(CollectionItem(environment, orphan, new HashSet<Guid>()));
            }

            menu.Items.Add(collectionsRoot);

            var layersRoot = Root("Layers", LayersRootKey, ReportableTypes.Layers);
            // Layers form a flat list sorted by name, case-insensitively, in the current culture.
            layersRoot.SubItems.AddRange(environment.Layers.OrderBy(l => l.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(l => ObjectItem(l.Name, l.Id, ReportableTypes.Layer, l)));
            menu.Items.Add(layersRoot);

            var packagesRoot = Root("Packages", PackagesRootKey, "PackageCategories");
            packagesRoot.SubItems.AddRange(CategoryItems(environment, Guid.Empty, new HashSet<Guid>()));
            var categoryIds = new HashSet<Guid>(environment.PackageCategories.Select(c => c.Id));
            foreach (var orphan in environment.PackageCategories.Where(c => c.ParentId != Guid.Empty && !categoryIds.Contains(c.ParentId)))
            {
                packagesRoot.SubItems.Add(CategoryItem(environment, orphan, new HashSet<Guid>()));
            }

            // A package counts as uncategorized when it has no category, or when its category id
            // is not among the environment's categories. Such a package would otherwise appear
            // nowhere, because `CategoryItem` only lists packages by known category ids.
            var uncategorized = environment.Packages.Where(p => p.PackageCategory == null || !categoryIds.Contains(p.PackageCategory.Id)).ToList();
            // The "Lost and found" node is added only when at least one package needs it.
            if (uncategorized.Any())
            {
                var lostAndFound = new AMMenuItem
                {
                    Title = LostAndFoundTitle,
                    IdentificationKey = PackagesWithoutCategoryKey,
                    ContentType = ReportableTypes.PackageCategory,
                    // The views and menus of a category take the one with an empty id for the
                    // packages without a category.
                    Tag = new PackageCategory { Id = Guid.Empty, Name = LostAndFoundTitle }
                };
                lostAndFound.SubItems.AddRange(PackageItems(uncategorized));
                packagesRoot.SubItems.Add(lostAndFound);
            }

            menu.Items.Add(packagesRoot);

            menu.Items.Add(Root("Media", MediaRootKey, ReportableTypes.Media));

            var utlRoot = Root("User Targeted Layers", UserTargetedLayersRootKey, "UTLs");
            utlRoot.SubItems.AddRange(environment.UserTargetedLayers.OrderBy(l => l.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(l => ObjectItem(l.Name, l.Id, "UTL", l)));
            menu.Items.Add(utlRoot);

            menu.Items.Add(Root("Filters", FiltersRootKey, "Filters"));

            return menu;
        }

        public void Dispose()
        {
            // This only drops the reference. Any later `CreateRootMenu` call takes the null branch
            // and returns a menu with no items.
            _environment = null;
        }

        private static AMMenuItem Root(string title, string key, string contentType)
        {
            return new AMMenuItem { Title = title, IdentificationKey = key, ContentType = contentType };
        }

        private static AMMenuItem ObjectItem(string title, Guid id, string contentType, object tag)
        {
            return new AMMenuItem { Title = title, IdentificationKey = id.ToString(), ContentType = contentType, Tag = tag };
        }

        /// <summary>
        /// This returns the children of `parentId`, skipping a collection that names itself as its
        /// parent, sorted by `OrderNumber` and then by name. `ToList` forces the recursive
        /// `CollectionItem` calls to run now. That way they run while the caller still has the
        /// parent's id in `path`, not after the caller has removed it.
        /// </summary>
        private static IEnumerable<AMMenuItem> CollectionItems(BraviDor.Data.Environment environment, Guid parentId, HashSet<Guid> path)
        {
            return environment.Collections
                .Where(c => c.ParentId == parentId && c.Id != parentId)
                .OrderBy(c => c.OrderNumber).ThenBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(c => CollectionItem(environment, c, path))
                .ToList();
        }

        /// <summary>
        /// <paramref name="path"/> holds the collections above, so a parent cycle in the data
        /// cannot recurse forever.
        /// </summary>
        private static AMMenuItem CollectionItem(BraviDor.Data.Environment environment, Collection collection, HashSet<Guid> path)
        {
            var item = ObjectItem(collection.Name, collection.Id, ReportableTypes.Collection, collection);
            // `Add` returns false when this id is already an ancestor, and then the node is shown
            // with no children, which ends the recursion. Removing the id afterwards keeps `path`
            // limited to ancestors, so siblings are not affected.
            if (path.Add(collection.Id))
            {
                item.SubItems.AddRange(CollectionItems(environment, collection.Id, path));
                path.Remove(collection.Id);
            }

            return item;
        }

        private static IEnumerable<AMMenuItem> CategoryItems(BraviDor.Data.Environment environment, Guid parentId, HashSet<Guid> path)
        {
            return environment.PackageCategories
                .Where(c => c.ParentId == parentId && c.Id != parentId)
                .OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(c => CategoryItem(environment, c, path))
                .ToList();
        }

        private static AMMenuItem CategoryItem(BraviDor.Data.Environment environment, PackageCategory category, HashSet<Guid> path)
        {
            var item = ObjectItem(category.Name, category.Id, ReportableTypes.PackageCategory, category);
            // This uses the same ancestor guard as the collections. The category's own packages
            // are added after the subcategory nodes either way, so a category cut off by the guard
            // still lists its packages.
            if (path.Add(category.Id))
            {
                item.SubItems.AddRange(CategoryItems(environment, category.Id, path));
                path.Remove(category.Id);
            }

            item.SubItems.AddRange(PackageItems(environment.Packages.Where(p => p.PackageCategory != null && p.PackageCategory.Id == category.Id)));
            return item;
        }

        private static IEnumerable<AMMenuItem> PackageItems(IEnumerable<Package> packages)
        {
            // The list is materialized here so the nodes are built once and not re-evaluated each
            // time the caller enumerates them.
            return packages.OrderBy(p => p.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(p => ObjectItem(p.Name, p.Id, ReportableTypes.Package, p))
                .ToList();
        }
    }
}
