/*
 * Converts a blueprint to and from a single XML tree and builds copies of collections, layers and
 * categories by writing them out and reading them back. ToElement writes each section from the
 * blueprint's current state. Read rebuilds the sections in dependency order: categories, then
 * packages with their media storage, then layers resolved against those packages, then collections
 * resolved against layers and packages. After that it links collection parents and reads the
 * visible variables, value links and collection links. The links resolve their variables through
 * the blueprint, so they come last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BraviDor.Data;
using BraviDor.Data.Entities;
using BraviDor.Data.Utilities;
using BraviDor.Data.Variables;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// The blueprint.xml entry of a blueprint archive: the metadata, the package categories,
    /// the packages (with their settings, private settings, action sets and items, icon and
    /// media), layers and collections in the XML form of an environment's object files, and the
    /// blueprint's own choices (collection order, deployment order, visible settings, links).
    /// </summary>
    internal static class BlueprintXml
    {
        public const string EntryName = "blueprint.xml";

        /// <summary>
        /// Written as the root's FormatVersion attribute by ToElement.
        /// </summary>
        private const int FormatVersion = 1;

        /// <summary>
        /// Builds the whole tree in one expression. The Layers section gathers the layers of every
        /// collection and uses Distinct to drop repeated entries. Each collection is wrapped in a
        /// BlueprintCollection element that carries the blueprint's order and deployment order
        /// around the collection's own element.
        /// </summary>
        public static XElement ToElement(AMBlueprint blueprint)
        {
            // Null strings are written as empty attributes, because XAttribute refuses a null
            // value. In collection links, a missing collection or computer is written as
            // Guid.Empty, which Read later treats as absent.
            return new XElement("Blueprint",
                new XAttribute("FormatVersion", FormatVersion),
                new XAttribute("Name", blueprint.Name ?? string.Empty),
                new XAttribute("Version", blueprint.Version ?? string.Empty),
                new XAttribute("Author", blueprint.Author ?? string.Empty),
                new XAttribute("Company", blueprint.Company ?? string.Empty),
                new XAttribute("ExportMedia", XmlFiles.Format(blueprint.ExportMedia)),
                new XElement("Description", blueprint.Description ?? string.Empty),
                new XElement("PackageCategories", blueprint.PackageCategories.Select(ObjectXml.CategoryToElement)),
                new XElement("Packages", blueprint.Packages.Select(p => PackageToElement(p, blueprint.GetMediaStorage(p.Id)))),
                new XElement("Layers", blueprint.Collections.SelectMany(c => c.Layers).Select(l => l.Layer).Distinct().Select(ObjectXml.LayerToElement)),
                new XElement("Collections", blueprint.Collections.Select(c => new XElement("BlueprintCollection",
                    new XAttribute("OrderNumber", XmlFiles.Format(c.OrderNumber)),
                    new XAttribute("DeploymentOrder", c.DeploymentOrder),
                    ObjectXml.CollectionToElement(c.Collection)))),
                new XElement("VisibleVariables", blueprint.VisibleVariableIds.Select(v => VariableReference("Variable", v.Item1, v.Item2))),
                new XElement("VariableLinks", blueprint.VariableLinks.Select(link => new XElement("ValueLink",
                    new XAttribute("Name", link.Name ?? string.Empty),
                    new XAttribute("Group", link.Group ?? string.Empty),
                    new XAttribute("Description", link.Description ?? string.Empty),
                    link.LinkedVariables.Select(v => VariableReference("Variable", v.Variable.Id, v.Variable.ParentId))))),
                new XElement("CollectionLinks", blueprint.CollectionLinks.Select(link => new XElement("CollectionLink",
                    new XAttribute("VariableId", link.LinkedVariable.Variable.Id),
                    new XAttribute("ParentId", link.LinkedVariable.Variable.ParentId),
                    new XAttribute("CollectionId", link.Collection?.Id ?? Guid.Empty),
                    new XAttribute("ComputerId", link.Computer?.Computer?.Id ?? Guid.Empty),
                    new XAttribute("ComputerName", link.Computer?.Name ?? string.Empty),
                    new XAttribute("Property", link.Property),
                    new XAttribute("Separator", link.Separator ?? string.Empty),
                    new XAttribute("Name", link.Name ?? string.Empty),
                    new XAttribute("Group", link.Group ?? string.Empty),
                    new XAttribute("Description", link.Description ?? string.Empty)))));
        }

        /// <summary>
        /// Fills an empty blueprint from its XML. Action items take their templates from
        /// <paramref name="templates"/>; an item whose template is unknown there makes the read
        /// fail.
        /// </summary>
        public static void Read(XElement root, AMBlueprint blueprint, Func<Guid, ActionItemTemplate> templates)
        {
            // Casting a missing attribute to string gives null, so absent attributes read back as
            // empty strings, matching what ToElement writes for null.
            blueprint.Name = (string)root.Attribute("Name") ?? string.Empty;
            blueprint.Version = (string)root.Attribute("Version") ?? string.Empty;
            blueprint.Author = (string)root.Attribute("Author") ?? string.Empty;
            blueprint.Company = (string)root.Attribute("Company") ?? string.Empty;
            blueprint.Description = XmlFiles.GetText(root, "Description");
            // The flag is held here until the media storage is set after all packages are read.
            var exportedMedia = XmlFiles.GetBool(root, "ExportMedia");

            // Categories are read first because packages resolve their category by id against this
            // list.
            var categories = Children(root, "PackageCategories", "PackageCategory").Select(ObjectXml.CategoryFromElement).ToList();
            foreach (var category in categories)
            {
                // The parent is looked up by id within this list. The c != category test stops a
                // category whose ParentId equals its own Id from becoming its own parent. An id
                // with no match leaves Parent null.
                var parentId = category.ParentId;
                category.Parent = categories.FirstOrDefault(c => c.Id == parentId && c != category);
            }

            blueprint.PackageCategories = categories;

            var packages = new List<UiPackage>();
            // Each tuple pairs a package id with its media. The media starts as NotStored, since
            // only its description is read here.
            var storage = new List<Tuple<Guid, MediaImportState, PackageMediaStorage>>();
            foreach (var element in Children(root, "Packages", "BlueprintPackage"))
            {
                // Category ids that match no category in the list resolve to null through this
                // lookup.
                var package = PackageFromElement(element, id => categories.FirstOrDefault(c => c.Id == id), templates);
                packages.Add(package);
                var media = MediaFromElement(element.Element("Media"));
                // MediaFromElement gives null when a package has no Media element, so such a
                // package gets no storage entry.
                if (media != null)
                {
                    storage.Add(Tuple.Create(package.Id, MediaImportState.NotStored, media));
                }
            }

            blueprint.Packages = packages;
            blueprint.SetMediaStorage(storage, exportedMedia);

            // Gives the Package inside the matching UiPackage, or null for an unknown id. Layers
            // and collections therefore point at the same Package objects the blueprint's packages
            // hold.
            Func<Guid, Package> findPackage = id => packages.FirstOrDefault(p => p.Id == id)?.Package;
            // Layers are read after packages so that their package entries resolve through
            // findPackage.
            var layers = Children(root, "Layers", "Layer").Select(e => ObjectXml.LayerFromElement(e, findPackage)).ToList();
            Func<Guid, Layer> findLayer = id => layers.FirstOrDefault(l => l.Id == id);

            blueprint.Collections = Children(root, "Collections", "BlueprintCollection").Select(element =>
            {
                // A missing DeploymentOrder attribute falls back to AllSequental.
                var collection = ObjectXml.CollectionFromElement(element.Element("Collection"), findLayer, findPackage);
                var uiCollection = new UiCollection(blueprint, collection)
                {
                    OrderNumber = XmlFiles.GetInt(element, "OrderNumber"),
                    DeploymentOrder = XmlFiles.GetEnum(element, "DeploymentOrder", ComputerDeploymentOrder.AllSequental)
                };
                // Built from the UiPackage list, so each layer shows the same UiPackage objects as
                // the blueprint.
                uiCollection.Layers = BuildLayers(collection, packages);
                return uiCollection;
            }).ToList();
            // Parents are linked only after every collection exists, because a child may come
            // before its parent in the XML. When no other collection matches, the parent left by
            // CollectionFromElement stays.
            foreach (var collection in blueprint.Collections)
            {
                var parentId = collection.Collection.ParentId;
                var parent = blueprint.Collections.FirstOrDefault(c => c.Id == parentId && c != collection);
                if (parent != null)
                {
                    collection.Collection.Parent = parent.Collection;
                }
            }

            // Kept as raw id pairs; they are not resolved against packages here.
            blueprint.VisibleVariableIds = Children(root, "VisibleVariables", "Variable")
                .Select(e => Tuple.Create(XmlFiles.GetGuid(e, "Id"), XmlFiles.GetGuid(e, "ParentId")))
                .ToList();

            // Variables are resolved through the blueprint, which needs the packages set above,
            // and unknown ones are dropped. A link is kept only when more than one variable
            // survives. For example, a link written with three variables of which two are found
            // stays; if only one is found, the link is discarded.
            blueprint.VariableLinks = Children(root, "VariableLinks", "ValueLink").Select(e =>
            {
                var link = new VariableLinkToValue
                {
                    Name = (string)e.Attribute("Name") ?? string.Empty,
                    Group = (string)e.Attribute("Group") ?? string.Empty,
                    Description = (string)e.Attribute("Description") ?? string.Empty
                };
                link.LinkedVariables.AddRange(e.Elements("Variable")
                    .Select(v => blueprint.FindVariable(XmlFiles.GetGuid(v, "Id"), XmlFiles.GetGuid(v, "ParentId")))
                    .Where(v => v != null));
                return (VariableLink)link;
            }).Where(l => l.LinkedVariables.Count > 1).ToList();

            // A link whose variable or collection cannot be found is skipped entirely.
            var collectionLinks = new VariableLinkToCollectionList();
            foreach (var e in Children(root, "CollectionLinks", "CollectionLink"))
            {
                var variable = blueprint.FindVariable(XmlFiles.GetGuid(e, "VariableId"), XmlFiles.GetGuid(e, "ParentId"));
                var collectionId = XmlFiles.GetGuid(e, "CollectionId");
                var collection = blueprint.Collections.FirstOrDefault(c => c.Id == collectionId);
                if (variable == null || collection == null)
                {
                    continue;
                }

                // Guid.Empty is what ToElement writes when a link has no computer, so it reads
                // back as a null Computer.
                var computerId = XmlFiles.GetGuid(e, "ComputerId");
                collectionLinks.Add(new VariableLinkToCollection
                {
                    LinkedVariable = variable,
                    Collection = collection,
                    // The computer is remembered by id and name; on import it is matched against
                    // the computers then assigned to the collection.
                    Computer = computerId == Guid.Empty
                        ? null
                        : new UiComputer(new Computer { Id = computerId, Name = (string)e.Attribute("ComputerName") ?? string.Empty, CollectionId = collectionId }),
                    Property = XmlFiles.GetEnum(e, "Property", CollectionLinkProperty.None),
                    Separator = (string)e.Attribute("Separator") ?? string.Empty,
                    Name = (string)e.Attribute("Name") ?? string.Empty,
                    Group = (string)e.Attribute("Group") ?? string.Empty,
                    Description = (string)e.Attribute("Description") ?? string.Empty
                });
            }

            blueprint.CollectionLinks = collectionLinks;
        }

        /// <summary>
        /// A package with everything a blueprint carries of it.
        /// </summary>
        public static XElement PackageToElement(UiPackage package, PackageMediaStorage media)
        {
            // Global variables are written from their UiVariable wrappers, while private variables
            // come from the package itself. Each ActionSet element also carries its ActionItem
            // elements as children.
            var element = new XElement("BlueprintPackage",
                ObjectXml.PackageToElement(package.Package),
                VariableXml.VariablesToElement("GlobalVariables", package.GlobalVariables.Select(v => v.Variable)),
                VariableXml.VariablesToElement("PrivateVariables", package.Package.PrivateVariables),
                new XElement("ActionSets", package.Package.ActionSets.Select(set =>
                {
                    var setElement = ObjectXml.ActionSetToElement(set);
                    // Items are nested inside their set element; PackageFromElement reads them
                    // back from the ActionItem children of each ActionSet.
                    setElement.Add(set.ActionItems.Select(ObjectXml.ActionItemToElement));
                    return setElement;
                })));

            // The Media element is written only when there is both storage and media info. Without
            // it, Read creates no storage entry for the package.
            if (media?.MediaInfo != null)
            {
                element.Add(new XElement("Media",
                    new XAttribute("MediaId", media.MediaInfo.Id),
                    new XAttribute("Revision", XmlFiles.Format(media.RevisionNo)),
                    new XAttribute("Vendor", media.MediaInfo.Vendor ?? string.Empty),
                    new XAttribute("SoftwareName", media.MediaInfo.SoftwareName ?? string.Empty),
                    new XAttribute("Version", media.MediaInfo.Version ?? string.Empty),
                    new XAttribute("Language", media.MediaInfo.Language ?? string.Empty)));
            }

            if (package.IconData != null)
            {
                // Stored as Base64 text and decoded back to bytes in PackageFromElement.
                element.Add(new XElement("Icon", Convert.ToBase64String(package.IconData)));
            }

            return element;
        }

        public static UiPackage PackageFromElement(XElement element, Func<Guid, PackageCategory> categories, Func<Guid, ActionItemTemplate> templates)
        {
            // Action items take their templates from the given lookup, and categories come from
            // the categories lookup.
            var package = ObjectXml.PackageFromElement(element.Element("Package"), categories);
            package.PrivateVariables = VariableXml.VariablesFromElement<Variable>(element.Element("PrivateVariables"));
            package.ActionSets = Children(element, "ActionSets", "ActionSet").Select(setElement =>
            {
                var set = ObjectXml.ActionSetFromElement(setElement);
                set.ActionItems = setElement.Elements("ActionItem").Select(e => ObjectXml.ActionItemFromElement(e, templates)).ToList();
                return set;
            }).ToList();
            // Private variables and every action-item variable get the package's id as ParentId,
            // whatever the XML held. Global variables are not touched.
            foreach (var variable in package.PrivateVariables.Concat(package.ActionSets.SelectMany(s => s.ActionItems).SelectMany(i => i.Variables)))
            {
                variable.ParentId = package.Id;
            }

            var globals = VariableXml.VariablesFromElement<Variable>(element.Element("GlobalVariables"));
            // A missing or empty Icon element leaves IconData null rather than an empty array.
            var icon = (string)element.Element("Icon");
            return new UiPackage(package, globals.Select(v => new UiVariable(v)).ToList())
            {
                IconData = string.IsNullOrEmpty(icon) ? null : Convert.FromBase64String(icon)
            };
        }

        /// <summary>
        /// A copy of the collection that refers to the given layers and packages.
        /// </summary>
        public static Collection CopyCollection(Collection collection, Func<Guid, Layer> layers, Func<Guid, Package> packages)
        {
            // Builds a new Collection by writing the collection to XML and reading it back. Its
            // layer and package references therefore resolve through the given lookups instead of
            // through the source collection.
            return ObjectXml.CollectionFromElement(ObjectXml.CollectionToElement(collection), layers, packages);
        }

        public static Layer CopyLayer(Layer layer, Func<Guid, Package> packages)
        {
            // Same round trip for a layer; its package references resolve through the given
            // lookup.
            return ObjectXml.LayerFromElement(ObjectXml.LayerToElement(layer), packages);
        }

        public static PackageCategory CopyCategory(PackageCategory category)
        {
            return ObjectXml.CategoryFromElement(ObjectXml.CategoryToElement(category));
        }

        /// <summary>
        /// The layers of a collection in processing order, each with its packages in order.
        /// </summary>
        public static List<UiLayer> BuildLayers(Collection collection, List<UiPackage> packages)
        {
            // Layers without a Layer object are skipped, and the rest are sorted by
            // ProcessOrderNumber, then OrderNumber. For example, entries with (1, 2) and (1, 1)
            // come out as (1, 1) first. Within each layer, packages are matched by id to the given
            // UiPackage list in OrderNumber order, and packages with no match are left out.
            return collection.Layers.Where(l => l.Layer != null)
                .OrderBy(l => l.ProcessOrderNumber).ThenBy(l => l.OrderNumber)
                .Select(l => new UiLayer
                {
                    Layer = l.Layer,
                    Packages = l.Layer.Packages.Where(p => p.Package != null).OrderBy(p => p.OrderNumber)
                        .Select(p => packages.FirstOrDefault(u => u.Id == p.Package.Id))
                        .Where(u => u != null)
                        .ToList()
                })
                .ToList();
        }

        private static PackageMediaStorage MediaFromElement(XElement element)
        {
            // A package without a Media element has no media storage.
            if (element == null)
            {
                return null;
            }

            return new PackageMediaStorage
            {
                RevisionNo = XmlFiles.GetInt(element, "Revision"),
                MediaInfo = new MediaInfo
                {
                    Id = XmlFiles.GetGuid(element, "MediaId"),
                    Vendor = (string)element.Attribute("Vendor") ?? string.Empty,
                    SoftwareName = (string)element.Attribute("SoftwareName") ?? string.Empty,
                    Version = (string)element.Attribute("Version") ?? string.Empty,
                    Language = (string)element.Attribute("Language") ?? string.Empty
                }
            };
        }

        /// <summary>
        /// Writes the id pair that Read later passes to FindVariable or stores as a visible
        /// variable.
        /// </summary>
        private static XElement VariableReference(string name, Guid id, Guid parentId)
        {
            return new XElement(name, new XAttribute("Id", id), new XAttribute("ParentId", parentId));
        }

        private static IEnumerable<XElement> Children(XElement element, string container, string child)
        {
            // A missing container element yields an empty sequence, so Read turns an absent
            // section into an empty list instead of failing.
            return element.Element(container)?.Elements(child) ?? Enumerable.Empty<XElement>();
        }
    }
}
