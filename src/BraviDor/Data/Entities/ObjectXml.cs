using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BraviDor.Data.Types;
using BraviDor.Data.Utilities;
using BraviDor.Data.Variables;

namespace BraviDor.Data.Entities
{
    /// <summary>
    /// The XML form of the objects of an environment, one element per object file. References
    /// to other objects are written as ids and resolved on reading through the given look-ups;
    /// a reference to an object that does not exist is dropped.
    /// </summary>
    internal static class ObjectXml
    {
        public static void ReadEnvironment(XElement element, Environment environment)
        {
            // Casting a missing attribute to string yields null, so an environment without a Name
            // attribute gets an empty name rather than null.
            environment.Name = (string)element.Attribute("Name") ?? string.Empty;
            var version = (string)element.Attribute("Version");
            environment.Version = string.IsNullOrEmpty(version) ? new AMVersion(1, 0, 0, 0) : AMVersion.Parse(version);
        }

        public static XElement CollectionToElement(Collection collection)
        {
            // Obsolete overrides are written together with the current ones, so they stay in the
            // file until DeleteObsoleteOverrides empties that list and writes the collection
            // again. Links whose Layer or Package is null are skipped, so the file never holds a
            // link without an id.
            return new XElement("Collection",
                new XAttribute("Id", collection.Id),
                new XAttribute("Name", collection.Name ?? string.Empty),
                new XAttribute("ParentId", collection.ParentId),
                new XAttribute("EventMapId", collection.EventMapId),
                new XAttribute("OrderNumber", XmlFiles.Format(collection.OrderNumber)),
                new XAttribute("Version", VersionText(collection.Version)),
                new XElement("AutoAddRule", collection.AutoAddRule ?? string.Empty),
                MetadataToElement(collection.Metadata),
                new XElement("Layers", collection.Layers.Where(l => l.Layer != null).Select(l => new XElement("Layer",
                    new XAttribute("Id", l.Layer.Id),
                    new XAttribute("Order", XmlFiles.Format(l.OrderNumber)),
                    new XAttribute("ProcessOrder", XmlFiles.Format(l.ProcessOrderNumber))))),
                new XElement("Packages", collection.Packages.Where(p => p.Package != null).Select(p => new XElement("Package",
                    new XAttribute("Id", p.Package.Id),
                    new XAttribute("Order", XmlFiles.Format(p.OrderNumber))))),
                VariableXml.OverridesToElement(collection.OverriddenVariables.Concat(collection.ObsoleteOverriddenVariables)));
        }

        /// <summary>
        /// A link whose id the look-up does not find is left out. Such a collection therefore has
        /// fewer links in memory than in its file, and its next write removes them from the file
        /// for good.
        /// </summary>
        public static Collection CollectionFromElement(XElement element, Func<Guid, Layer> layers, Func<Guid, Package> packages)
        {
            var collection = new Collection
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                ParentId = XmlFiles.GetGuid(element, "ParentId"),
                EventMapId = XmlFiles.GetGuid(element, "EventMapId"),
                OrderNumber = XmlFiles.GetInt(element, "OrderNumber"),
                Version = ReadVersion(element),
                AutoAddRule = XmlFiles.GetText(element, "AutoAddRule"),
                Metadata = MetadataFromElement(element.Element("Metadata"))
            };

            // Children yields nothing when the Layers list element is absent, so a file without it
            // reads as a collection with no layers instead of failing.
            foreach (var link in Children(element, "Layers", "Layer"))
            {
                var layer = layers(XmlFiles.GetGuid(link, "Id"));
                if (layer != null)
                {
                    // Each link keeps two separate numbers. Order is passed to the constructor,
                    // and ProcessOrder is set afterwards through the initializer.
                    collection.Layers.Add(new CollectionLayer(layer, XmlFiles.GetInt(link, "Order"))
                    {
                        ProcessOrderNumber = XmlFiles.GetInt(link, "ProcessOrder")
                    });
                }
            }

            foreach (var link in Children(element, "Packages", "Package"))
            {
                var package = packages(XmlFiles.GetGuid(link, "Id"));
                if (package != null)
                {
                    collection.Packages.Add(new CollectionPackage(package, XmlFiles.GetInt(link, "Order")));
                }
            }

            // Overrides written from both lists are all read back into OverriddenVariables. This
            // method does not split out the obsolete ones.
            collection.OverriddenVariables = VariableXml.OverridesFromElement(element.Element("Overrides"));
            return collection;
        }

        /// <summary>
        /// Same link format as a collection's package list, with each id paired with its Order. A
        /// layer has no overrides of its own to write.
        /// </summary>
        public static XElement LayerToElement(Layer layer)
        {
            return new XElement("Layer",
                new XAttribute("Id", layer.Id),
                new XAttribute("Name", layer.Name ?? string.Empty),
                new XAttribute("Version", VersionText(layer.Version)),
                MetadataToElement(layer.Metadata),
                new XElement("Packages", layer.Packages.Where(p => p.Package != null).Select(p => new XElement("Package",
                    new XAttribute("Id", p.Package.Id),
                    new XAttribute("Order", XmlFiles.Format(p.OrderNumber))))));
        }

        public static Layer LayerFromElement(XElement element, Func<Guid, Package> packages)
        {
            var layer = new Layer
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                Version = ReadVersion(element),
                Metadata = MetadataFromElement(element.Element("Metadata"))
            };

            foreach (var link in Children(element, "Packages", "Package"))
            {
                var package = packages(XmlFiles.GetGuid(link, "Id"));
                if (package != null)
                {
                    layer.Packages.Add(new LayerPackage(package, XmlFiles.GetInt(link, "Order")));
                }
            }

            return layer;
        }

        /// <summary>
        /// Unlike a layer, a user-targeted layer holds packages directly, so only their ids are
        /// written and no order number. Null entries in the list are skipped.
        /// </summary>
        public static XElement UserTargetedLayerToElement(UserTargetedLayer layer)
        {
            return new XElement("UserTargetedLayer",
                new XAttribute("Id", layer.Id),
                new XAttribute("Name", layer.Name ?? string.Empty),
                new XAttribute("AutoAddPrefix", XmlFiles.Format(layer.AutoAddPrefix)),
                new XElement("SecurityGroup", layer.SecurityGroup ?? string.Empty),
                MetadataToElement(layer.Metadata),
                new XElement("Packages", layer.Packages.Where(p => p != null).Select(p => new XElement("Package", new XAttribute("Id", p.Id)))));
        }

        public static UserTargetedLayer UserTargetedLayerFromElement(XElement element, Func<Guid, Package> packages)
        {
            var layer = new UserTargetedLayer
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                AutoAddPrefix = XmlFiles.GetBool(element, "AutoAddPrefix"),
                SecurityGroup = XmlFiles.GetText(element, "SecurityGroup"),
                Metadata = MetadataFromElement(element.Element("Metadata"))
            };

            // Ids that the look-up cannot resolve are filtered out. The packages that remain keep
            // the order in which they appear in the file.
            layer.Packages.AddRange(Children(element, "Packages", "Package")
                .Select(link => packages(XmlFiles.GetGuid(link, "Id")))
                .Where(package => package != null));
            return layer;
        }

        public static XElement ComputerToElement(Computer computer)
        {
            // A computer refers to its collection only by CollectionId, which is written as a
            // plain Guid and not checked against any look-up.
            return new XElement("Computer",
                new XAttribute("Id", computer.Id),
                new XAttribute("Name", computer.Name ?? string.Empty),
                new XAttribute("CollectionId", computer.CollectionId),
                VariableXml.OverridesToElement(computer.OverriddenVariables.Concat(computer.ObsoleteOverriddenVariables)));
        }

        public static Computer ComputerFromElement(XElement element)
        {
            return new Computer
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                CollectionId = XmlFiles.GetGuid(element, "CollectionId"),
                OverriddenVariables = VariableXml.OverridesFromElement(element.Element("Overrides"))
            };
        }

        /// <summary>
        /// A category stores only its id, name and parent. Packages refer to it through their own
        /// CategoryId attribute.
        /// </summary>
        public static XElement CategoryToElement(PackageCategory category)
        {
            return new XElement("PackageCategory",
                new XAttribute("Id", category.Id),
                new XAttribute("Name", category.Name ?? string.Empty),
                new XAttribute("ParentId", category.ParentId));
        }

        public static PackageCategory CategoryFromElement(XElement element)
        {
            return new PackageCategory
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                ParentId = XmlFiles.GetGuid(element, "ParentId")
            };
        }

        public static XElement PackageToElement(Package package)
        {
            // When the package has no category, Guid.Empty is written as its CategoryId.
            // PackageFromElement reads Guid.Empty back as no category.
            var element = new XElement("Package",
                new XAttribute("Id", package.Id),
                new XAttribute("Name", package.Name ?? string.Empty),
                new XAttribute("CategoryId", package.PackageCategory?.Id ?? Guid.Empty),
                new XAttribute("Version", VersionText(package.Version)),
                new XElement("Description", package.Description ?? string.Empty),
                new XElement("Comments", package.Comments ?? string.Empty),
                MetadataToElement(package.Metadata));

            // The MediaRevision element is written only when the package has one. When the element
            // is absent, the reader leaves MediaRevision unset.
            if (package.MediaRevision != null)
            {
                element.Add(new XElement("MediaRevision",
                    new XAttribute("MediaId", package.MediaRevision.MediaId),
                    new XAttribute("Revision", XmlFiles.Format(package.MediaRevision.Revision))));
            }

            // Current and obsolete overrides are written together, as for collections and
            // computers.
            element.Add(VariableXml.OverridesToElement(package.OverriddenVariables.Concat(package.ObsoleteOverriddenVariables)));
            return element;
        }

        public static Package PackageFromElement(XElement element, Func<Guid, PackageCategory> categories)
        {
            var package = new Package
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                Version = ReadVersion(element),
                Description = XmlFiles.GetText(element, "Description"),
                Comments = XmlFiles.GetText(element, "Comments"),
                Metadata = MetadataFromElement(element.Element("Metadata")),
                OverriddenVariables = VariableXml.OverridesFromElement(element.Element("Overrides"))
            };

            // Guid.Empty means no category, and the look-up is not called for it. For example, a
            // package whose category file failed to load gets what the look-up returns for that
            // id; if that is null, its next write stores Guid.Empty and the link is lost.
            var categoryId = XmlFiles.GetGuid(element, "CategoryId");
            package.PackageCategory = categoryId == Guid.Empty ? null : categories(categoryId);

            var media = element.Element("MediaRevision");
            if (media != null)
            {
                package.MediaRevision = new MediaRevision(XmlFiles.GetGuid(media, "MediaId"), XmlFiles.GetInt(media, "Revision"));
            }

            return package;
        }

        public static Plugin PluginFromElement(XElement element)
        {
            return new Plugin
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty
            };
        }

        /// <summary>
        /// Each Event element becomes one entry whose Key is the event's Name. Its plugin ids are
        /// kept as GUIDs and not resolved against any look-up, so an unknown plugin id survives
        /// reading.
        /// </summary>
        public static EventMap EventMapFromElement(XElement element)
        {
            return new EventMap
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                Events = element.Elements("Event").Select(e => new EventMapEvent
                {
                    Key = (string)e.Attribute("Name") ?? string.Empty,
                    Value = new EventDefinition
                    {
                        Plugins = e.Elements("Plugin").Select(p => XmlFiles.GetGuid(p, "Id")).ToList()
                    }
                }).ToList()
            };
        }

        /// <summary>
        /// Reads every Filter child in document order. A filter without a Name attribute gets an
        /// empty name.
        /// </summary>
        public static List<Filter> FiltersFromElement(XElement element)
        {
            return element.Elements("Filter").Select(f => new Filter
            {
                Name = (string)f.Attribute("Name") ?? string.Empty,
                FilterExpression = XmlFiles.GetText(f, "Expression")
            }).ToList();
        }

        /// <summary>
        /// The template's path comes from the caller, not from the element.
        /// </summary>
        public static ActionItemTemplate TemplateFromElement(XElement element, string templatePath)
        {
            return new ActionItemTemplate
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                TemplatePath = templatePath,
                UsablePlugins = Children(element, "UsablePlugins", "Plugin").Select(p => XmlFiles.GetGuid(p, "Id")).ToList(),
                Variables = VariableXml.VariablesFromElement<Variable>(element.Element("Variables"))
            };
        }

        public static XElement ActionSetToElement(ActionSet set)
        {
            // ParentId and PluginId are written as plain ids and read back unchanged, without any
            // look-up.
            return new XElement("ActionSet",
                new XAttribute("Id", set.Id),
                new XAttribute("Name", set.Name ?? string.Empty),
                new XAttribute("ParentId", set.ParentId),
                new XAttribute("PluginId", set.PluginId),
                new XAttribute("Enabled", XmlFiles.Format(set.Enabled)),
                new XAttribute("OrderNumber", XmlFiles.Format(set.OrderNumber)),
                new XElement("FilterExpression", set.FilterExpression ?? string.Empty));
        }

        public static ActionSet ActionSetFromElement(XElement element)
        {
            return new ActionSet
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                ParentId = XmlFiles.GetGuid(element, "ParentId"),
                PluginId = XmlFiles.GetGuid(element, "PluginId"),
                Enabled = XmlFiles.GetBool(element, "Enabled"),
                OrderNumber = XmlFiles.GetInt(element, "OrderNumber"),
                FilterExpression = XmlFiles.GetText(element, "FilterExpression")
            };
        }

        /// <summary>
        /// An item without a template is written with TemplateId Guid.Empty. ActionItemFromElement
        /// then throws on that file unless the look-up returns a template for Guid.Empty.
        /// </summary>
        public static XElement ActionItemToElement(ActionItem item)
        {
            return new XElement("ActionItem",
                new XAttribute("Id", item.Id),
                new XAttribute("Name", item.Name ?? string.Empty),
                new XAttribute("ActionSetId", item.ActionSetId),
                new XAttribute("TemplateId", item.ActionItemTemplate?.Id ?? Guid.Empty),
                new XAttribute("Enabled", XmlFiles.Format(item.Enabled)),
                new XAttribute("OrderNumber", XmlFiles.Format(item.OrderNumber)),
                new XElement("Description", item.Description ?? string.Empty),
                VariableXml.VariablesToElement("Variables", item.Variables));
        }

        /// <summary>
        /// An action item; throws when its template is not in the environment.
        /// </summary>
        public static ActionItem ActionItemFromElement(XElement element, Func<Guid, ActionItemTemplate> templates)
        {
            var templateId = XmlFiles.GetGuid(element, "TemplateId");
            // Unlike the other references, a missing template is an error rather than a dropped
            // link. When reading goes through DataManager.TryRead, the exception is caught, the
            // file is listed as corrupted and the item is left out.
            var template = templates(templateId) ?? throw new InvalidOperationException($"The action item template {templateId} does not exist in this environment.");
            return new ActionItem
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                ActionSetId = XmlFiles.GetGuid(element, "ActionSetId"),
                Enabled = XmlFiles.GetBool(element, "Enabled"),
                OrderNumber = XmlFiles.GetInt(element, "OrderNumber"),
                Description = XmlFiles.GetText(element, "Description"),
                ActionItemTemplate = template,
                Variables = VariableXml.VariablesFromElement<ActionItemVariable>(element.Element("Variables")).Cast<Variable>().ToList()
            };
        }

        private static XElement MetadataToElement(Metadata metadata)
        {
            // Null metadata is written as an empty Metadata element. A null value is written as an
            // empty string, so it reads back as "" rather than null.
            return new XElement("Metadata", (metadata?.Properties ?? new Dictionary<string, string>()).Select(p =>
                new XElement("Property", new XAttribute("Key", p.Key), new XAttribute("Value", p.Value ?? string.Empty))));
        }

        private static Metadata MetadataFromElement(XElement element)
        {
            var metadata = new Metadata();
            if (element != null)
            {
                foreach (var property in element.Elements("Property"))
                {
                    // Property elements are applied in document order. If a key repeats, the last
                    // value wins, and a Property without a Key attribute is stored under the empty
                    // key.
                    metadata.Properties[(string)property.Attribute("Key") ?? string.Empty] = (string)property.Attribute("Value") ?? string.Empty;
                }
            }

            return metadata;
        }

        private static IEnumerable<XElement> Children(XElement element, string listName, string itemName)
        {
            // Gives an empty sequence when the list element is missing, which lets every reader
            // loop over links without checking for null.
            return element.Element(listName)?.Elements(itemName) ?? Enumerable.Empty<XElement>();
        }

        private static string VersionText(AMVersion version)
        {
            return (version ?? new AMVersion(1, 0, 0, 0)).ToString();
        }

        private static AMVersion ReadVersion(XElement element)
        {
            var text = (string)element.Attribute("Version");
            // Both a missing and an empty Version attribute give 1.0.0.0. Any other text is passed
            // to AMVersion.Parse as it is.
            return string.IsNullOrEmpty(text) ? new AMVersion(1, 0, 0, 0) : AMVersion.Parse(text);
        }
    }
}
