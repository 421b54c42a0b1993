using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AM.Data.Entities.Types;
using BraviDor.Data;
using BraviDor.Data.Types.Import;
using Ionic.Zip;

namespace AM.Data.Types
{
    /// <summary>
    /// The table of contents of an export archive (its manifest.xml entry) and the names of the
    /// archive's entries. An archive holds the object files of the exported collections, layers
    /// and packages in the layout of an environment's config folder (collections/&lt;id&gt;.xml,
    /// layers/&lt;id&gt;.xml, packages/&lt;id&gt;/...), and the exported media under
    /// media/&lt;mediaId&gt;/.
    /// </summary>
    internal class ArchiveManifest
    {
        public const string EntryName = "manifest.xml";
        public const string CollectionsFolder = "collections/";
        public const string LayersFolder = "layers/";
        public const string PackagesFolder = "packages/";
        public const string MediaFolder = "media/";
        public const string FilesFolder = "Files/";

        /// <summary>
        /// "Collection", "Layer" or "Package": what was exported.
        /// </summary>
        public string Kind { get; set; }

        public Guid RootId { get; set; }

        /// <summary>
        /// The exported collections; the root has an empty parent.
        /// </summary>
        public List<IdNamePair> Collections { get; } = new List<IdNamePair>();

        /// <summary>
        /// The exported layers; the parent is the collection they are assigned to (empty when the
        /// layer itself was exported). A layer of several exported collections is listed once
        /// per collection.
        /// </summary>
        public List<IdNamePair> Layers { get; } = new List<IdNamePair>();

        /// <summary>
        /// The exported packages, once per layer or collection they are placed in (the package's
        /// ParentId), with the names of their imported files and folders.
        /// </summary>
        public List<PackageInfo> Packages { get; } = new List<PackageInfo>();

        public List<CollectionPackageInfo> CollectionPackages { get; } = new List<CollectionPackageInfo>();

        /// <summary>
        /// The media revisions in the archive.
        /// </summary>
        public List<MediaRevision> Media { get; } = new List<MediaRevision>();

        public static string CollectionEntry(Guid id)
        {
            return CollectionsFolder + id + ".xml";
        }

        public static string LayerEntry(Guid id)
        {
            return LayersFolder + id + ".xml";
        }

        public static string PackageFolder(Guid id)
        {
            return PackagesFolder + id + "/";
        }

        public static string MediaEntryFolder(Guid mediaId)
        {
            return MediaFolder + mediaId + "/";
        }

        /// <summary>
        /// The manifest of an archive, or null when it has none.
        /// </summary>
        public static ArchiveManifest Read(ZipFile zip)
        {
            var entry = zip[EntryName];
            if (entry == null)
            {
                return null;
            }

            XElement root;
            using (var stream = entry.OpenReader())
            {
                root = XDocument.Load(stream).Root;
            }

            var manifest = new ArchiveManifest
            {
                Kind = (string)root.Attribute("Kind"),
                RootId = ReadGuid(root, "RootId")
            };
            manifest.Collections.AddRange(Items(root, "Collections", "Collection").Select(ReadPair));
            manifest.Layers.AddRange(Items(root, "Layers", "Layer").Select(ReadPair));
            manifest.Packages.AddRange(Items(root, "Packages", "Package").Select(p => new PackageInfo
            {
                Package = new Package
                {
                    Id = ReadGuid(p, "Id"),
                    Name = (string)p.Attribute("Name") ?? string.Empty,
                    ParentId = ReadGuid(p, "ParentId")
                },
                HasGlobalVariables = string.Equals((string)p.Attribute("HasGlobalVariables"), "true", StringComparison.OrdinalIgnoreCase),
                FileList = p.Elements("File").Select(f => f.Value).ToList()
            }));
            manifest.CollectionPackages.AddRange(Items(root, "CollectionPackages", "CollectionPackage").Select(c => new CollectionPackageInfo
            {
                CollectionId = ReadGuid(c, "CollectionId"),
                Id = ReadGuid(c, "Id"),
                Name = (string)c.Attribute("Name") ?? string.Empty
            }));
            manifest.Media.AddRange(Items(root, "Media", "Revision").Select(m => new MediaRevision(ReadGuid(m, "MediaId"), (int)m.Attribute("Revision"))));
            return manifest;
        }

        public XElement ToElement()
        {
            return new XElement("Manifest",
                new XAttribute("Kind", Kind ?? string.Empty),
                new XAttribute("RootId", RootId),
                new XElement("Collections", Collections.Select(c => PairToElement("Collection", c))),
                new XElement("Layers", Layers.Select(l => PairToElement("Layer", l))),
                new XElement("Packages", Packages.Select(p => new XElement("Package",
                    new XAttribute("Id", p.Package.Id),
                    new XAttribute("Name", p.Package.Name ?? string.Empty),
                    new XAttribute("ParentId", p.Package.ParentId),
                    new XAttribute("HasGlobalVariables", p.HasGlobalVariables ? "true" : "false"),
                    p.FileList.Select(f => new XElement("File", f))))),
                new XElement("CollectionPackages", CollectionPackages.Select(c => new XElement("CollectionPackage",
                    new XAttribute("CollectionId", c.CollectionId),
                    new XAttribute("Id", c.Id),
                    new XAttribute("Name", c.Name ?? string.Empty)))),
                new XElement("Media", Media.Select(m => new XElement("Revision",
                    new XAttribute("MediaId", m.MediaId),
                    new XAttribute("Revision", m.Revision)))));
        }

        private static XElement PairToElement(string name, IdNamePair pair)
        {
            return new XElement(name,
                new XAttribute("Id", pair.Id),
                new XAttribute("Name", pair.Name ?? string.Empty),
                new XAttribute("ParentId", pair.ParentId));
        }

        private static IdNamePair ReadPair(XElement element)
        {
            return new IdNamePair
            {
                Id = ReadGuid(element, "Id"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                ParentId = ReadGuid(element, "ParentId")
            };
        }

        private static IEnumerable<XElement> Items(XElement root, string listName, string itemName)
        {
            return root.Element(listName)?.Elements(itemName) ?? Enumerable.Empty<XElement>();
        }

        private static Guid ReadGuid(XElement element, string attribute)
        {
            var text = (string)element.Attribute(attribute);
            return string.IsNullOrEmpty(text) ? Guid.Empty : Guid.Parse(text);
        }
    }
}
