/*
 * Writes and reads zip archives of a collection tree, a layer or a package. Export gathers the
 * objects to archive into lists, loads each package's private variables and action items, and
 * writes a manifest, one entry per collection and layer, each package's folder and, when asked,
 * media revisions. Import runs in two halves: ReadImportManifest reads only the manifest, reports
 * what exists already and keeps it in _lastManifest for the cycle check of
 * CheckIfParentCollectionWithIdExists; ImportArchive then replaces objects in the order packages,
 * layers, collections, media, so that each later kind finds the objects it links to already in the
 * environment. Changes to the environment happen under the shared _sync lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using AM.Data.Entities.Types;
using AM.Data.Types;
using BraviDor.Data.Entities;
using BraviDor.Data.Exceptions;
using BraviDor.Data.Threading;
using BraviDor.Data.Types;
using BraviDor.Data.Types.Import;
using BraviDor.Data.Utilities;
using BraviDor.Data.Variables;
using BraviDor.Data.WellKnown;
using Ionic.Zip;

namespace BraviDor.Data
{
    /// <summary>
    /// Export archives (zip files: .amcol for a collection tree, .amlay for a layer, .ampck for a
    /// package) and importing them. An archive holds a manifest, the object files, the packages'
    /// folders (settings, action items, imported files, icon) and, when asked for, the media
    /// revisions the packages use.
    /// </summary>
    public partial class DataManager
    {
        /// <summary>
        /// The manifest's Kind holds one of these texts; ImportArchive compares it with these to
        /// decide whether collections, layers or only one package are imported.
        /// </summary>
        private const string CollectionKind = "Collection";
        private const string LayerKind = "Layer";
        private const string PackageKind = "Package";

        /// <summary>
        /// The manifest of the archive ReadImportManifest read last; only the most recent one is
        /// kept, and it stays when a later file turns out to have no manifest.
        /// </summary>
        private ArchiveManifest _lastManifest;

        /// <summary>
        /// Reads what an archive holds, marking what the environment has already. Throws
        /// <see cref="ObjectNotFoundException"/> when the file is not an export archive.
        /// </summary>
        public ImportInfo ReadImportManifest(string path)
        {
            var environment = RequireEnvironment();
            ArchiveManifest manifest;
            using (var zip = ZipFile.Read(path))
            {
                // The zip is closed right after the manifest is read; a file without manifest
                // throws before _lastManifest changes.
                manifest = ArchiveManifest.Read(zip) ?? throw new ObjectNotFoundException($"'{path}' is not an export archive: it has no manifest.");
            }

            lock (_sync)
            {
                // Stored so that CheckIfParentCollectionWithIdExists, called later with a chosen
                // parent, tests against this archive.
                _lastManifest = manifest;
            }

            // AlreadyExists compares ids only: an object renamed here but with the archive's id
            // counts as existing, one with the same name and another id does not. ParentId is the
            // collection or layer the object was placed in when exported.
            var info = new ImportInfo
            {
                Collections = manifest.Collections.Select(c => new IdNamePair
                {
                    Id = c.Id,
                    Name = c.Name,
                    ParentId = c.ParentId,
                    AlreadyExists = environment.Collections.Any(e => e.Id == c.Id)
                }).ToList(),
                Layers = manifest.Layers.Select(l => new IdNamePair
                {
                    Id = l.Id,
                    Name = l.Name,
                    ParentId = l.ParentId,
                    AlreadyExists = environment.Layers.Any(e => e.Id == l.Id)
                }).ToList(),
                Packages = manifest.Packages.Select(p => new PackageInfo
                {
                    Package = new Package
                    {
                        Id = p.Package.Id,
                        Name = p.Package.Name,
                        ParentId = p.Package.ParentId,
                        AlreadyExists = environment.Packages.Any(e => e.Id == p.Package.Id)
                    },
                    FileList = new List<string>(p.FileList),
                    HasGlobalVariables = p.HasGlobalVariables
                }).ToList(),
                CollectionPackages = manifest.CollectionPackages.Cast<object>().ToList(),
                ContainsMedia = manifest.Media.Count > 0
            };

            // True when at least one revision of the archive already has its folder in the media
            // store, not all of them.
            var resolver = MediaPathResolver;
            info.MediaAndRevisionExists = manifest.Media.Any(m => System.IO.Directory.Exists(resolver.GetImportedMediaRevisionDirectoryPath(m.MediaId, m.Revision)));
            return info;
        }

        /// <summary>
        /// True when importing the collections of the archive read last under the collection
        /// <paramref name="parentId"/> would make a cycle: that collection is one of the archive's
        /// collections or lies below one of them here.
        /// </summary>
        public bool CheckIfParentCollectionWithIdExists(Guid parentId)
        {
            // Read once into a local so the whole walk uses one manifest even if another archive
            // is read meanwhile.
            var manifest = _lastManifest;
            // A parent of Guid.Empty means the top level, which cannot make a cycle; nothing is
            // reported when no archive was read.
            if (parentId == Guid.Empty || manifest == null)
            {
                return false;
            }

            // Walks from the chosen parent up its ParentId chain here. Example: the archive holds
            // A and its child B, the environment has C below A; picking C as parent visits C (not
            // archived), then A (archived), so true.
            var archived = new HashSet<Guid>(manifest.Collections.Select(c => c.Id));
            var visited = new HashSet<Guid>();
            var collections = RequireEnvironment().Collections;
            var current = parentId;
            // The visited set ends the walk when the environment's own parent links loop.
            while (current != Guid.Empty && visited.Add(current))
            {
                if (archived.Contains(current))
                {
                    return true;
                }

                // A parent id that no collection here has ends the walk as if it were the top.
                current = collections.FirstOrDefault(c => c.Id == current)?.ParentId ?? Guid.Empty;
            }

            return false;
        }

        /// <summary>
        /// Imports the collection <paramref name="rootElementId"/> of an archive with the
        /// collections below it, their layers and packages, under <paramref name="parentId"/>
        /// (Guid.Empty: at the top). <paramref name="newName"/> and <paramref name="newId"/>, when
        /// given, rename and re-identify the root collection. Objects that exist already are
        /// replaced. <paramref name="fileNames"/> limits the imported files (empty: all).
        /// </summary>
        public Task ImportCollection(string path, Guid rootElementId, Guid parentId, string newName, Guid? newId, List<string> fileNames, IProgress<ProgressInfo> progress, CancellationToken token, bool includeMedia)
        {
            // The token also reaches Task.Run, so a token cancelled before the task starts leaves
            // the import undone; a null category keeps each package's own category.
            return Task.Run(() => ImportArchive(path, CollectionKind, rootElementId, parentId, newName, newId, null, fileNames, progress, token, includeMedia), token);
        }

        /// <summary>
        /// Imports the layer of an archive with its packages; see <see cref="ImportCollection"/>.
        /// </summary>
        public Task ImportLayer(string path, string newName, Guid? newId, List<string> fileNames, IProgress<ProgressInfo> progress, CancellationToken token, bool includeMedia)
        {
            // Layer archives ignore the root id: every layer of the manifest is imported.
            return Task.Run(() => ImportArchive(path, LayerKind, Guid.Empty, Guid.Empty, newName, newId, null, fileNames, progress, token, includeMedia), token);
        }

        /// <summary>
        /// Imports the package <paramref name="rootElementId"/> of an archive into the category
        /// <paramref name="packageCategoryId"/> (empty: none); see <see cref="ImportCollection"/>.
        /// </summary>
        public Task ImportPackage(string path, List<string> fileNames, string rootElementId, string packageCategoryId, IProgress<ProgressInfo> progress, CancellationToken token, bool includeMedia)
        {
            // Guid.Parse throws on malformed text here, before any task starts. An empty root id
            // becomes Guid.Empty, for which ImportArchive takes the manifest's root package.
            var packageId = string.IsNullOrEmpty(rootElementId) ? Guid.Empty : Guid.Parse(rootElementId);
            // An empty category text becomes Guid.Empty, which is still a chosen category, so the
            // package does not keep the one stored in the archive.
            var categoryId = string.IsNullOrEmpty(packageCategoryId) ? Guid.Empty : Guid.Parse(packageCategoryId);
            return Task.Run(() => ImportArchive(path, PackageKind, packageId, Guid.Empty, null, null, categoryId, fileNames, progress, token, includeMedia), token);
        }

        /// <summary>
        /// Writes an archive of a collection (with the collections below it, their layers and
        /// packages), a layer (with its packages) or a package. Cancelling throws
        /// <see cref="OperationCanceledException"/>; any failure <see cref="FailedExportException"/>.
        /// </summary>
        public Task ExportAMData(object exportItem, string path, CancellationToken token, bool includeMedia, IProgress<ProgressInfo> progress)
        {
            // Cancellation and FailedExportException pass through unchanged; every other failure
            // is wrapped with its message so callers catch one exception type.
            return Task.Run(() =>
            {
                try
                {
                    Export(exportItem, path, token, includeMedia, progress);
                }
                catch (Exception exception) when (!(exception is OperationCanceledException) && !(exception is FailedExportException))
                {
                    throw new FailedExportException($"The export failed: {exception.Message}", exception);
                }
            }, token);
        }

        private void Export(object exportItem, string path, CancellationToken token, bool includeMedia, IProgress<ProgressInfo> progress)
        {
            var environment = RequireEnvironment();
            // The three lists hold each object once and decide what the zip contains; the manifest
            // lists placements and may name one object several times.
            var manifest = new ArchiveManifest();
            var collections = new List<Collection>();
            var layers = new List<Layer>();
            var packages = new List<Package>();

            // A package placed in several layers or collections gets one manifest entry per
            // placement but only one folder in the zip; null links add nothing.
            void AddPackage(Package package, Guid placedIn)
            {
                if (package == null)
                {
                    return;
                }

                if (!packages.Contains(package))
                {
                    packages.Add(package);
                }

                // FileList holds the top-level names of the package's Files folder, the names an
                // import may later choose from; HasGlobalVariables is true when any environment
                // variable has the package as parent.
                manifest.Packages.Add(new PackageInfo
                {
                    Package = new Package { Id = package.Id, Name = package.Name, ParentId = placedIn },
                    FileList = ListImportedFiles(package),
                    HasGlobalVariables = environment.Variables.Any(v => v.ParentId == package.Id)
                });
            }

            // A layer used by several collections gets one manifest entry per collection, but its
            // packages are added only the first time; their placement under layer.Id is the same
            // each time.
            void AddLayer(Layer layer, Guid placedIn)
            {
                manifest.Layers.Add(new IdNamePair { Id = layer.Id, Name = layer.Name, ParentId = placedIn });
                if (!layers.Contains(layer))
                {
                    layers.Add(layer);
                    foreach (var link in layer.Packages.OrderBy(p => p.OrderNumber))
                    {
                        AddPackage(link.Package, layer.Id);
                    }
                }
            }

            // The runtime type of the item picks the kind, the root and which objects follow it.
            switch (exportItem)
            {
                case Collection root:
                    manifest.Kind = CollectionKind;
                    manifest.RootId = root.Id;
                    CollectSubtree(environment, root, collections);
                    foreach (var collection in collections)
                    {
                        // The root is written without parent so an import does not point it at a
                        // collection the archive lacks; the others keep their parent inside the
                        // tree.
                        manifest.Collections.Add(new IdNamePair { Id = collection.Id, Name = collection.Name, ParentId = collection == root ? Guid.Empty : collection.ParentId });
                        // Links whose layer is null are skipped; layers go in their processing
                        // order.
                        foreach (var link in collection.Layers.Where(l => l.Layer != null).OrderBy(l => l.ProcessOrderNumber))
                        {
                            AddLayer(link.Layer, collection.Id);
                        }

                        foreach (var link in collection.Packages.Where(p => p.Package != null).OrderBy(p => p.OrderNumber))
                        {
                            AddPackage(link.Package, collection.Id);
                            // Direct package assignments are also listed apart from layer
                            // packages, so an import can tell the two apart.
                            manifest.CollectionPackages.Add(new CollectionPackageInfo { CollectionId = collection.Id, Id = link.Package.Id, Name = link.Package.Name });
                        }
                    }

                    break;
                case Layer layer:
                    manifest.Kind = LayerKind;
                    manifest.RootId = layer.Id;
                    AddLayer(layer, Guid.Empty);
                    break;
                case Package package:
                    manifest.Kind = PackageKind;
                    manifest.RootId = package.Id;
                    AddPackage(package, Guid.Empty);
                    break;
                default:
                    throw new FailedExportException($"Objects of type {exportItem?.GetType().Name ?? "null"} cannot be exported.");
            }

            // AddPackageFolder writes settings and action items from memory, so they are loaded
            // first; ReadActionItems does nothing for a package whose sets are loaded already.
            foreach (var package in packages)
            {
                ReadPrivateVariables(package.Id);
                ReadActionItems(package.Id);
            }

            var resolver = MediaPathResolver;
            // Only revisions that are set and whose folder exists in the media store are archived;
            // Distinct drops revisions shared by several packages. Without includeMedia the list
            // stays empty and no media entries are written.
            var media = includeMedia
                ? packages.Select(p => p.MediaRevision)
                    .Where(r => !MediaRevision.IsNullOrNotSet(r) && System.IO.Directory.Exists(resolver.GetImportedMediaRevisionDirectoryPath(r.MediaId, r.Revision)))
                    .Distinct()
                    .ToList()
                : new List<MediaRevision>();
            manifest.Media.AddRange(media);

            // Checked before building the zip, since object entries are added to it in memory.
            token.ThrowIfCancellationRequested();
            using (var zip = new ZipFile())
            {
                // Zip64 is used only when sizes or counts need it.
                zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                AddText(zip, ArchiveManifest.EntryName, manifest.ToElement());
                foreach (var collection in collections)
                {
                    AddText(zip, ArchiveManifest.CollectionEntry(collection.Id), ObjectXml.CollectionToElement(collection));
                }

                foreach (var layer in layers)
                {
                    AddText(zip, ArchiveManifest.LayerEntry(layer.Id), ObjectXml.LayerToElement(layer));
                }

                foreach (var package in packages)
                {
                    AddPackageFolder(zip, environment, package);
                }

                foreach (var revision in media)
                {
                    var mediaFolder = resolver.GetImportedMediaDirectoryPath(revision.MediaId);
                    var entryFolder = ArchiveManifest.MediaEntryFolder(revision.MediaId);
                    var mediaFile = System.IO.Path.Combine(mediaFolder, MediaFileName);
                    // Several revisions of one media share its media.xml, so it is added only when
                    // the zip has no such entry yet; AddFile takes the folder without its trailing
                    // slash.
                    if (System.IO.File.Exists(mediaFile) && zip[entryFolder + MediaFileName] == null)
                    {
                        zip.AddFile(mediaFile, entryFolder.TrimEnd('/'));
                    }

                    zip.AddDirectory(resolver.GetImportedMediaRevisionDirectoryPath(revision.MediaId, revision.Revision), entryFolder + revision.Revision);
                }

                // Setting e.Cancel stops Save; the check after it then throws. Progress is integer
                // percent of entries written, e.g. 7 of 40 gives 17.
                zip.SaveProgress += (sender, e) =>
                {
                    if (token.IsCancellationRequested)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (e.EventType == ZipProgressEventType.Saving_AfterWriteEntry && e.EntriesTotal > 0)
                    {
                        progress?.Report(new ProgressInfo { Progress = e.EntriesSaved * 100 / e.EntriesTotal, Text = "Exporting" });
                    }
                };
                zip.Save(path);
            }

            // After a cancelled save this throws, so the caller never sees a finished report for a
            // partial archive.
            token.ThrowIfCancellationRequested();
            progress?.Report(new ProgressInfo { Progress = 100, Text = "Export finished", Completed = true });
        }

        private void AddPackageFolder(ZipFile zip, Environment environment, Package package)
        {
            // The entries under this prefix mirror the package's folder layout, so
            // ImportPackageFolder can extract them by relative path.
            var folder = ArchiveManifest.PackageFolder(package.Id);
            AddText(zip, folder + EnvironmentFolders.PackageFile, ObjectXml.PackageToElement(package));
            // Global variables are always written, even as an empty list.
            AddText(zip, folder + EnvironmentFolders.VariablesFile, VariableXml.VariablesToElement("Variables", environment.GetGlobalVariables(package.Id)));
            // Private variables are written only when loaded, so an unread, empty list is not
            // archived as if the package had none.
            if (package.PrivateVariablesLoaded)
            {
                AddText(zip, folder + EnvironmentFolders.PrivateVariablesFile, VariableXml.VariablesToElement("Variables", package.PrivateVariables));
            }

            foreach (var set in package.ActionSets)
            {
                // Sets and items use the Actions/<set id>/ layout with one <item id>.xml per item,
                // the layout ReadActionItems reads back.
                var setFolder = folder + EnvironmentFolders.Actions + "/" + set.Id + "/";
                AddText(zip, setFolder + EnvironmentFolders.ActionSetFile, ObjectXml.ActionSetToElement(set));
                foreach (var item in set.ActionItems)
                {
                    AddText(zip, setFolder + item.Id + EnvironmentFolders.XmlExtension, ObjectXml.ActionItemToElement(item));
                }
            }

            var icon = System.IO.Path.Combine(package.Path, Component.IconFileName);
            if (System.IO.File.Exists(icon))
            {
                // The icon goes to the root of the package's folder in the archive.
                zip.AddFile(icon, folder.TrimEnd('/'));
            }

            var files = System.IO.Path.Combine(package.Path, EnvironmentFolders.Files);
            if (System.IO.Directory.Exists(files))
            {
                // The whole Files folder is added, subfolders included.
                zip.AddDirectory(files, folder + EnvironmentFolders.Files);
            }
        }

        private static List<string> ListImportedFiles(Package package)
        {
            // A package without path or Files folder gives an empty list.
            var files = string.IsNullOrEmpty(package.Path) ? null : System.IO.Path.Combine(package.Path, EnvironmentFolders.Files);
            if (files == null || !System.IO.Directory.Exists(files))
            {
                return new List<string>();
            }

            // Only top-level names are listed, sorted case-insensitively; a subfolder counts as
            // one name.
            return System.IO.Directory.GetFileSystemEntries(files).Select(System.IO.Path.GetFileName).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
        }

        private static void AddText(ZipFile zip, string entryName, XElement root)
        {
            // The document carries a utf-8 declaration, and the bytes are written without a byte
            // order mark.
            var text = new XDocument(new XDeclaration("1.0", "utf-8", null), root).ToString();
            zip.AddEntry(entryName, new UTF8Encoding(false).GetBytes(text));
        }

        private static XElement ReadEntry(ZipFile zip, string entryName)
        {
            // A missing entry throws ObjectNotFoundException naming the entry instead of returning
            // null.
            var entry = zip[entryName] ?? throw new ObjectNotFoundException($"The archive has no entry '{entryName}'.");
            using (var stream = entry.OpenReader())
            {
                return XDocument.Load(stream).Root;
            }
        }

        /// <summary>
        /// Imports (parts of) an archive: first the packages, then the layers, then the
        /// collections, then the media. Everything that would be replaced is checked for locks
        /// and every package name for clashes before anything is written.
        /// </summary>
        private void ImportArchive(string path, string kind, Guid rootId, Guid parentId, string newName, Guid? newId, Guid? packageCategoryId,
            List<string> fileNames, IProgress<ProgressInfo> progress, CancellationToken token, bool includeMedia)
        {
            using (var zip = ZipFile.Read(path))
            {
                // The manifest is read again from this file rather than taken from _lastManifest.
                var manifest = ArchiveManifest.Read(zip) ?? throw new ObjectNotFoundException($"'{path}' is not an export archive: it has no manifest.");
                var environment = RequireEnvironment();

                // Only collection archives select collections: the root and everything below it in
                // the manifest, parents before children.
                var collectionIds = new List<Guid>();
                if (kind == CollectionKind)
                {
                    CollectArchivedSubtree(manifest, rootId, collectionIds);
                }

                // Collection archives take the layers placed in a selected collection, layer
                // archives all layers; Distinct removes layers listed once per collection.
                var layerIds = kind == CollectionKind
                    ? manifest.Layers.Where(l => collectionIds.Contains(l.ParentId)).Select(l => l.Id).Distinct().ToList()
                    : kind == LayerKind ? manifest.Layers.Select(l => l.Id).Distinct().ToList() : new List<Guid>();
                // Package archives take one package, the given one or else the manifest's root;
                // otherwise the packages placed in a selected layer or collection.
                var packageIds = kind == PackageKind
                    ? new List<Guid> { rootId == Guid.Empty ? manifest.RootId : rootId }
                    : manifest.Packages.Where(p => layerIds.Contains(p.Package.ParentId) || collectionIds.Contains(p.Package.ParentId)).Select(p => p.Package.Id).Distinct().ToList();

                // All checks run before anything is written, so a name clash or a lock stops the
                // import with the environment unchanged.
                lock (_sync)
                {
                    foreach (var id in packageIds)
                    {
                        // The package gets the category picked for a package archive, its own otherwise.
                        var package = manifest.Packages.First(p => p.Package.Id == id).Package;
                        // Collection and layer imports pass no category, so the CategoryId of the
                        // archived package.xml is used; the category is set before the name check,
                        // which then sees it.
                        var categoryId = packageCategoryId ?? XmlFiles.GetGuid(ReadEntry(zip, ArchiveManifest.PackageFolder(id) + EnvironmentFolders.PackageFile), "CategoryId");
                        package.PackageCategory = environment.PackageCategories.FirstOrDefault(c => c.Id == categoryId);
                        CheckPackageNameIsFree(environment, package, $"A package named '{package.Name}' already exists.");
                    }

                    // Only objects that already exist here can be locked; new ones are not
                    // checked.
                    foreach (var lockable in environment.Packages.Where(p => packageIds.Contains(p.Id)).Cast<FileLocking.ILockable>()
                                 .Concat(environment.Layers.Where(l => layerIds.Contains(l.Id)))
                                 .Concat(environment.Collections.Where(c => collectionIds.Contains(c.Id))))
                    {
                        TryLockConditions(lockable);
                    }
                }

                var mediaToImport = includeMedia ? manifest.Media : new List<MediaRevision>();
                // At least 1 so the percentage never divides by zero. Example: 3 packages, 1
                // layer, no collections or media give 4 steps; after the second, 50.
                var total = Math.Max(1, packageIds.Count + layerIds.Count + collectionIds.Count + mediaToImport.Count);
                var done = 0;
                void Step(string text)
                {
                    done++;
                    progress?.Report(new ProgressInfo { Progress = done * 100 / total, Text = text });
                }

                foreach (var id in packageIds)
                {
                    token.ThrowIfCancellationRequested();
                    // The chosen category is forwarded only for package archives; null lets each
                    // package keep its category.
                    var package = ImportPackageFolder(zip, id, kind == PackageKind ? packageCategoryId : null, fileNames);
                    Step(package.Name);
                }

                foreach (var id in layerIds)
                {
                    token.ThrowIfCancellationRequested();
                    // Package links of the layer resolve through FindPackage, which now sees the
                    // packages just imported.
                    var layer = ObjectXml.LayerFromElement(ReadEntry(zip, ArchiveManifest.LayerEntry(id)), FindPackage);
                    // newName and newId apply to a layer only when exactly one layer is imported,
                    // as in a layer archive.
                    if (layerIds.Count == 1)
                    {
                        layer.Name = newName ?? layer.Name;
                        layer.Id = newId ?? layer.Id;
                    }

                    lock (_sync)
                    {
                        StampModified(layer.Metadata);
                        WriteLayer(layer);
                        // Collections here that link to this layer are pointed at the new object
                        // so none keeps the replaced one.
                        environment.Layers = Replacing(environment.Layers, l => l.Id == layer.Id, layer);
                        foreach (var link in environment.Collections.SelectMany(c => c.Layers).Where(l => l.Layer != null && l.Layer.Id == layer.Id))
                        {
                            link.Layer = layer;
                        }
                    }

                    Step(layer.Name);
                }

                if (collectionIds.Count > 0)
                {
                    // Collections come after layers because their layer links are looked up in
                    // environment.Layers.
                    ImportCollections(zip, collectionIds, rootId, parentId, newName, newId, Step, token);
                }

                foreach (var revision in mediaToImport)
                {
                    token.ThrowIfCancellationRequested();
                    // Media come last; a revision whose folder exists is extracted over it.
                    ImportMediaRevision(zip, revision);
                    Step("Media");
                }

                progress?.Report(new ProgressInfo { Progress = 100, Text = "Import finished", Completed = true });
            }
        }

        private void ImportCollections(ZipFile zip, List<Guid> collectionIds, Guid rootId, Guid parentId, string newName, Guid? newId, Action<string> step, CancellationToken token)
        {
            var environment = RequireEnvironment();
            var imported = new List<Collection>();
            // Without newId the root keeps its archived id.
            var rootNewId = newId ?? rootId;
            foreach (var id in collectionIds)
            {
                token.ThrowIfCancellationRequested();
                var collection = ObjectXml.CollectionFromElement(ReadEntry(zip, ArchiveManifest.CollectionEntry(id)),
                    layerId => environment.Layers.FirstOrDefault(l => l.Id == layerId), FindPackage);
                // Only the root is renamed and moved under parentId; its direct children follow
                // its new id. Example: root R becomes N, child C with parent R gets parent N,
                // grandchild G below C is unchanged.
                if (id == rootId)
                {
                    collection.Id = rootNewId;
                    collection.Name = newName ?? collection.Name;
                    collection.ParentId = parentId;
                }
                else if (collection.ParentId == rootId)
                {
                    collection.ParentId = rootNewId;
                }

                imported.Add(collection);
            }

            lock (_sync)
            {
                foreach (var collection in imported)
                {
                    // Overrides whose variable no longer exists are moved to the obsolete list
                    // before the collection joins the environment.
                    collection.ObsoleteOverriddenVariables = SeparateObsolete(environment, collection.OverriddenVariables, Scope.Collection, collection.Id, new HashSet<Guid>());
                    environment.Collections = Replacing(environment.Collections, c => c.Id == collection.Id, collection);
                }

                // Replacing objects leaves Parent references on the old ones; each collection
                // whose parent is missing or no longer in the list is linked to the collection
                // with its ParentId. The c != collection test keeps a collection from becoming its
                // own parent.
                foreach (var collection in environment.Collections)
                {
                    var collectionParentId = collection.ParentId;
                    if (collectionParentId != Guid.Empty && (collection.Parent == null || !environment.Collections.Contains(collection.Parent)))
                    {
                        var parent = environment.Collections.FirstOrDefault(c => c.Id == collectionParentId && c != collection);
                        if (parent != null)
                        {
                            collection.Parent = parent;
                        }
                    }
                }

                // Collections are stamped and written only after every parent link is fixed; each
                // one counts as a progress step.
                foreach (var collection in imported)
                {
                    StampModified(collection.Metadata);
                    WriteCollection(collection);
                    step(collection.Name);
                }
            }
        }

        /// <summary>
        /// Extracts a package's folder from the archive (its imported files limited to
        /// <paramref name="fileNames"/> unless empty) over the package's folder here and reads it
        /// into the environment, replacing the package with the same id. With
        /// <paramref name="categoryId"/> the package goes into that category (Guid.Empty: none);
        /// otherwise it keeps its category when the environment has it.
        /// </summary>
        private Package ImportPackageFolder(ZipFile zip, Guid packageId, Guid? categoryId, List<string> fileNames)
        {
            var environment = RequireEnvironment();
            var prefix = ArchiveManifest.PackageFolder(packageId);
            var folder = EnvironmentFolders.PackageFolder(environment.Path, packageId);
            // Null means no filter: every imported file is extracted.
            var selectedFiles = fileNames == null || fileNames.Count == 0 ? null : new HashSet<string>(fileNames, StringComparer.OrdinalIgnoreCase);

            lock (_sync)
            {
                // Checked before anything in the package's folder is deleted.
                if (zip[prefix + EnvironmentFolders.PackageFile] == null)
                {
                    throw new ObjectNotFoundException($"The archive does not hold the package {packageId}.");
                }

                // The settings, icon and action sets the archive replaces are removed first, so
                // ones missing from the archive do not survive; the Files folder is kept and
                // extracted files overwrite what is there.
                DeleteFile(System.IO.Path.Combine(folder, EnvironmentFolders.VariablesFile));
                DeleteFile(System.IO.Path.Combine(folder, EnvironmentFolders.PrivateVariablesFile));
                DeleteFile(System.IO.Path.Combine(folder, Component.IconFileName));
                var actions = System.IO.Path.Combine(folder, EnvironmentFolders.Actions);
                if (System.IO.Directory.Exists(actions))
                {
                    System.IO.Directory.Delete(actions, true);
                }

                foreach (var entry in zip.Entries.Where(e => !e.IsDirectory && e.FileName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
                {
                    var relative = entry.FileName.Substring(prefix.Length);
                    // The filter looks at the first path part below the Files folder. Example:
                    // Files/setup/a.msi is kept only when "setup" was chosen.
                    if (selectedFiles != null && relative.StartsWith(ArchiveManifest.FilesFolder, StringComparison.OrdinalIgnoreCase))
                    {
                        var importedName = relative.Substring(ArchiveManifest.FilesFolder.Length).Split('/')[0];
                        if (!selectedFiles.Contains(importedName))
                        {
                            continue;
                        }
                    }

                    ExtractEntry(entry, folder, relative);
                }

                var variables = new List<Variable>();
                // The package is read back from disk, as a loaded environment reads it; its global
                // variables land in the variables list.
                var package = ReadComponent(folder, EnvironmentFolders.PackageFile,
                    e => ObjectXml.PackageFromElement(e, id => environment.PackageCategories.FirstOrDefault(c => c.Id == id)),
                    variables, new HashSet<Guid>()) ?? throw new InvalidOperationException($"The package {packageId} in the archive could not be read.");
                if (categoryId.HasValue)
                {
                    package.PackageCategory = environment.PackageCategories.FirstOrDefault(c => c.Id == categoryId.Value);
                }

                // The package's previous global variables are replaced by those just read.
                environment.Variables = environment.Variables.Where(v => v.ParentId != packageId).Concat(variables).ToList();
                package.ObsoleteOverriddenVariables = SeparateObsolete(environment, package.OverriddenVariables, Scope.Package, package.Id, new HashSet<Guid>());
                StampModified(package.Metadata);
                WritePackage(package);
                environment.Packages = Replacing(environment.Packages, p => p.Id == packageId, package);
                ReplacePackageReferences(environment, package);
                return package;
            }
        }

        /// <summary>
        /// Extracts a media revision into the media store and records it in the media's
        /// media.xml (which is taken from the archive when the store does not have the media).
        /// </summary>
        private void ImportMediaRevision(ZipFile zip, MediaRevision revision)
        {
            var resolver = MediaPathResolver;
            var mediaFolder = resolver.GetImportedMediaDirectoryPath(revision.MediaId);
            var prefix = ArchiveManifest.MediaEntryFolder(revision.MediaId);
            var mediaFile = System.IO.Path.Combine(mediaFolder, MediaFileName);
            // The archive's media.xml is used only when the store does not have one; an existing
            // one is kept.
            if (!System.IO.File.Exists(mediaFile) && zip[prefix + MediaFileName] != null)
            {
                ExtractEntry(zip[prefix + MediaFileName], mediaFolder, MediaFileName);
            }

            var revisionPrefix = prefix + revision.Revision + "/";
            foreach (var entry in zip.Entries.Where(e => !e.IsDirectory && e.FileName.StartsWith(revisionPrefix, StringComparison.OrdinalIgnoreCase)))
            {
                // Cutting the media prefix keeps the revision part, so files land in
                // mediaFolder/<revision>/...
                ExtractEntry(entry, mediaFolder, entry.FileName.Substring(prefix.Length));
            }

            var revisionFolder = resolver.GetImportedMediaRevisionDirectoryPath(revision.MediaId, revision.Revision);
            // Created even when the archive held no files for the revision, so the folder exists.
            System.IO.Directory.CreateDirectory(revisionFolder);
            if (System.IO.File.Exists(mediaFile))
            {
                // The revision is recorded only when the media has a media.xml.
                AddRevision(revisionFolder);
            }
        }

        /// <summary>
        /// Writes an archive entry to <paramref name="folder"/>/<paramref name="relativePath"/>
        /// ("/"-separated); entries that would land outside the folder are skipped.
        /// </summary>
        private static void ExtractEntry(ZipEntry entry, string folder, string relativePath)
        {
            // The "/"-separated entry name is split and empty parts dropped, so a leading or
            // doubled slash does not make the path absolute.
            var target = System.IO.Path.Combine(new[] { folder }.Concat(relativePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
            // One trailing separator makes the prefix test exact: a folder C:\pkg does not accept
            // C:\pkg2\a.
            var fullFolder = System.IO.Path.GetFullPath(folder).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." parts, so an entry such as Files/../../x ends up outside
            // and is skipped.
            if (!System.IO.Path.GetFullPath(target).StartsWith(fullFolder, StringComparison.Ordinal))
            {
                return;
            }

            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
            // FileMode.Create overwrites an existing file.
            using (var stream = new System.IO.FileStream(target, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                entry.Extract(stream);
            }
        }

        /// <summary>
        /// Depth-first and root first, so every collection comes after its parent; repeated ids and
        /// ids the manifest lacks end the descent.
        /// </summary>
        private static void CollectArchivedSubtree(ArchiveManifest manifest, Guid id, List<Guid> result)
        {
            if (result.Contains(id) || manifest.Collections.All(c => c.Id != id))
            {
                return;
            }

            result.Add(id);
            foreach (var child in manifest.Collections.Where(c => c.ParentId == id))
            {
                CollectArchivedSubtree(manifest, child.Id, result);
            }
        }

        private Package FindPackage(Guid id)
        {
            // Reads the Environment property directly; the layer and collection readers call this
            // for each package link.
            return Environment.Packages.FirstOrDefault(p => p.Id == id);
        }
    }
}
