/*
 * Keeps the loaded environment and its files in step for collections, layers, packages, package
 * categories, computers and user-targeted layers. The methods that change objects take _sync and
 * read the environment through RequireEnvironment. Where they apply, they first check ids, names
 * and edit locks, point references at this environment's own objects (Relink) and stamp metadata.
 * They then write the object's file, and only after that set the environment's list from With,
 * Without or Replacing, so a check or write that throws leaves the list as it was. Deletes strip
 * the object from everything that refers to it and write those objects again before removing its
 * files. Copies build a new object with a new id and go through the same add path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AM.Data.Utilities.Text;
using BraviDor.Data.Exceptions;
using BraviDor.Data.Factories;
using BraviDor.Data.Threading;
using BraviDor.Data.Types;
using BraviDor.Data.WellKnown;

namespace BraviDor.Data
{
    /// <summary>
    /// Adding, storing, copying and removing the objects of the environment.
    /// </summary>
    public partial class DataManager
    {
        #region Collections

        /// <summary>
        /// Adds a new collection (a new id is given when it has none) under its parent.
        /// </summary>
        public void AddCollection(Collection collection)
        {
            // Everything from the id check to the list update runs under _sync, so no other holder
            // of _sync can add the same id between the check and the update.
            lock (_sync)
            {
                var environment = RequireEnvironment();
                // An empty id is replaced before the duplicate check, so only a caller-supplied id
                // can clash. A clash throws ObjectAlreadyExistsException before anything is
                // written.
                if (collection.Id == Guid.Empty)
                {
                    collection.Id = Guid.NewGuid();
                }

                if (environment.Collections.Any(c => c.Id == collection.Id))
                {
                    throw new ObjectAlreadyExistsException($"A collection with id {collection.Id} already exists.");
                }

                // Relink runs before the write so the stored file and the in-memory links refer to
                // this environment's objects. The list is set last, so if WriteCollection throws,
                // the environment does not list a collection that was not stored.
                Relink(collection);
                StampCreated(collection.Metadata);
                WriteCollection(collection);
                environment.Collections = With(environment.Collections, collection);
            }
        }

        /// <summary>
        /// True when another collection than <paramref name="collection"/> has this name (any
        /// case).
        /// </summary>
        public bool CheckForExistingCollectionName(string name, Collection collection)
        {
            // With collection null every collection counts. Otherwise the one with its id is
            // skipped, so a collection keeping its own name is not reported as a clash.
            return RequireEnvironment().Collections.Any(c => (collection == null || c.Id != collection.Id) && NameRules.SameName(c.Name, name));
        }

        /// <summary>
        /// Stores the collection as it is in memory (its layers, packages and overrides included)
        /// and raises its version. Throws <see cref="FileLocking.FileLockedException"/> when
        /// another user holds its lock. A collection of another environment replaces the one with
        /// the same id here, or is added.
        /// </summary>
        public bool EditCollection(Collection collection)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                // The lock check comes before Relink, the version raise and the write, so a
                // refused edit leaves the collection's version and metadata as they were.
                TryLockConditions(collection);
                Relink(collection);
                collection.Version = NextVersion(collection.Version);
                StampModified(collection.Metadata);
                WriteCollection(collection);
                // List.Contains goes by the collection's Equals. When the list does not hold this
                // object, the list is set from Replacing with it for its id, and child collections
                // get their Parent pointed at it so none keeps the replaced object.
                if (!environment.Collections.Contains(collection))
                {
                    environment.Collections = Replacing(environment.Collections, c => c.Id == collection.Id, collection);
                    foreach (var child in environment.Collections.Where(c => c.ParentId == collection.Id))
                    {
                        child.Parent = collection;
                    }
                }

                // Failures come as exceptions, so every path that returns gives true.
                return true;
            }
        }

        /// <summary>
        /// Removes the collection and the collections under it; their computers are left without
        /// a collection. Returns false when there is no such collection; throws
        /// <see cref="FileLocking.FileLockedException"/> when another user holds a lock on one of
        /// them.
        /// </summary>
        public bool DeleteCollection(Guid id)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                var collection = environment.Collections.FirstOrDefault(c => c.Id == id);
                if (collection == null)
                {
                    return false;
                }

                // CollectSubtree gathers the collection and, depth first, every collection under
                // it by ParentId. For example, deleting A with child B and grandchild C gives [A,
                // B, C].
                var removed = new List<Collection>();
                CollectSubtree(environment, collection, removed);
                // All locks are checked before any change, so a lock held elsewhere on C throws
                // FileLockedException and leaves A, B, C and their computers untouched.
                foreach (var item in removed)
                {
                    TryLockConditions(item);
                }

                var removedIds = new HashSet<Guid>(removed.Select(c => c.Id));
                // Computers of any removed collection are set to Guid.Empty and written before the
                // collection files go, so no stored computer names a deleted collection.
                foreach (var computer in environment.Computers.Where(c => removedIds.Contains(c.CollectionId)))
                {
                    computer.CollectionId = Guid.Empty;
                    WriteComputer(computer);
                }

                // Each removed collection loses both its object file and its lock file.
                foreach (var item in removed)
                {
                    DeleteFile(EnvironmentFolders.ObjectFile(environment.Path, EnvironmentFolders.Collections, item.Id));
                    DeleteFile(EnvironmentFolders.LockFile(environment.Path, item.Id));
                }

                environment.Collections = Without(environment.Collections, c => removedIds.Contains(c.Id));
                return true;
            }
        }

        /// <summary>
        /// Copies a collection (its layers, packages and overrides, not its computers or child
        /// collections) under a new name and id, placed under <paramref name="parentId"/> with the
        /// given type.
        /// </summary>
        public Task CopyAmObjectTask(Collection source, string newName, Guid newId, IProgress<ProgressInfo> progress, CancellationToken token, Guid parentId, Guid eventMapId)
        {
            // token is also given to Task.Run, so a token cancelled before the work starts cancels
            // the task without running it.
            return Task.Run(() =>
            {
                token.ThrowIfCancellationRequested();
                progress?.Report(new ProgressInfo { Progress = 0, Text = $"Copying {source.Name}" });
                // The new links keep the source's Layer and Package objects and their order
                // numbers; computers and child collections are not copied. The copy's Id is set in
                // the initializer because CopyOverrides below needs it.
                var copy = new Collection
                {
                    Id = newId == Guid.Empty ? Guid.NewGuid() : newId,
                    Name = newName,
                    ParentId = parentId,
                    EventMapId = eventMapId,
                    AutoAddRule = source.AutoAddRule,
                    OrderNumber = source.OrderNumber,
                    Layers = source.Layers.Select(l => new CollectionLayer(l.Layer, l.OrderNumber) { ProcessOrderNumber = l.ProcessOrderNumber }).ToList(),
                    Packages = source.Packages.Select(p => new CollectionPackage(p.Package, p.OrderNumber)).ToList()
                };
                copy.OverriddenVariables = Copies.CopyOverrides(source.OverriddenVariables, Scope.Collection, copy.Id);
                // Last point where cancellation is honoured; once AddCollection runs the copy is
                // stored. A newId that is already used makes AddCollection throw
                // ObjectAlreadyExistsException, which faults the task.
                token.ThrowIfCancellationRequested();
                AddCollection(copy);
                progress?.Report(new ProgressInfo { Progress = 100, Text = $"{newName} copied", Completed = true });
            }, token);
        }

        /// <summary>
        /// The Contains check stops a collection from being visited twice, so a ParentId cycle ends
        /// instead of recursing without end.
        /// </summary>
        private static void CollectSubtree(Environment environment, Collection collection, List<Collection> result)
        {
            if (result.Contains(collection))
            {
                return;
            }

            result.Add(collection);
            foreach (var child in environment.Collections.Where(c => c.ParentId == collection.Id))
            {
                CollectSubtree(environment, child, result);
            }
        }

        #endregion

        #region Layers

        /// <summary>
        /// Adds a new layer the way AddCollection adds a collection. An empty id is replaced, a
        /// used id throws ObjectAlreadyExistsException, package links are pointed at this
        /// environment's packages, and the list is set only after the file is written.
        /// </summary>
        public void AddLayer(Layer layer)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                if (layer.Id == Guid.Empty)
                {
                    layer.Id = Guid.NewGuid();
                }

                if (environment.Layers.Any(l => l.Id == layer.Id))
                {
                    throw new ObjectAlreadyExistsException($"A layer with id {layer.Id} already exists.");
                }

                Relink(layer);
                StampCreated(layer.Metadata);
                WriteLayer(layer);
                environment.Layers = With(environment.Layers, layer);
            }
        }

        /// <summary>
        /// True when a layer with this name (any case) exists already.
        /// </summary>
        public bool ValidateLayerName(string name, bool checkExisting)
        {
            // With checkExisting false the result is false for any name, and RequireEnvironment is
            // never called because && stops early. A true result means the name is already used.
            return checkExisting && RequireEnvironment().Layers.Any(l => NameRules.SameName(l.Name, name));
        }

        /// <summary>
        /// Stores the layer as it is in memory and raises its version; see
        /// <see cref="EditCollection"/>.
        /// </summary>
        public bool EditLayer(Layer layer)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                // As in EditCollection, the lock check precedes every change.
                TryLockConditions(layer);
                Relink(layer);
                layer.Version = NextVersion(layer.Version);
                StampModified(layer.Metadata);
                WriteLayer(layer);
                // When the list does not hold this object, the entry with its id gives way to it.
                // Every collection link to a layer with that id is also pointed at it, so
                // collections do not keep using the replaced layer object.
                if (!environment.Layers.Contains(layer))
                {
                    environment.Layers = Replacing(environment.Layers, l => l.Id == layer.Id, layer);
                    foreach (var link in environment.Collections.SelectMany(c => c.Layers).Where(l => l.Layer != null && l.Layer.Id == layer.Id))
                    {
                        link.Layer = layer;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Removes the layer and takes it out of every collection. Returns false when there is no
        /// such layer.
        /// </summary>
        public bool DeleteLayer(Guid id)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                var layer = environment.Layers.FirstOrDefault(l => l.Id == id);
                if (layer == null)
                {
                    return false;
                }

                // Locks are checked before any collection is changed, so a layer held elsewhere
                // throws FileLockedException with nothing touched.
                TryLockConditions(layer);
                // Each collection linking the layer is written again without that link before the
                // layer file goes; links whose Layer is null are kept.
                foreach (var collection in environment.Collections.Where(c => c.Layers.Any(l => l.Layer != null && l.Layer.Id == id)))
                {
                    collection.Layers = collection.Layers.Where(l => l.Layer == null || l.Layer.Id != id).ToList();
                    WriteCollection(collection);
                }

                // Both the layer's object file and its lock file are deleted.
                DeleteFile(EnvironmentFolders.ObjectFile(environment.Path, EnvironmentFolders.Layers, id));
                DeleteFile(EnvironmentFolders.LockFile(environment.Path, id));
                environment.Layers = Without(environment.Layers, l => l.Id == id);
                return true;
            }
        }

        #endregion

        #region Packages

        /// <summary>
        /// Adds a new package with its own folder. Throws <see cref="ObjectAlreadyExistsException"/>
        /// when a package with this id, or one of the same category with this name (any case),
        /// exists.
        /// </summary>
        public void AddPackage(Package package)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                if (package.Id == Guid.Empty)
                {
                    package.Id = Guid.NewGuid();
                }

                // CheckPackageIsNew throws ObjectAlreadyExistsException for a used id or for a
                // name taken in the same category. It runs before the package gets a path or
                // anything is written.
                CheckPackageIsNew(environment, package);
                package.Path = EnvironmentFolders.PackageFolder(environment.Path, package.Id);
                package.PrivateVariablesLoaded = true;
                package.ActionSetsLoaded = true;
                // ActionSetsLoaded being set matters to EditPackage, which writes action sets only
                // when it is true, so later edits of this new package write them.
                Relink(package);
                StampCreated(package.Metadata);
                // The package folder, derived from the environment path and the id, exists before
                // WritePackage runs.
                System.IO.Directory.CreateDirectory(package.Path);
                WritePackage(package);
                environment.Packages = With(environment.Packages, package);
            }
        }

        /// <summary>
        /// True when the name has none of the characters / \ [ ] : ; | = + * ? &lt; &gt; @ " (an empty name is the dialogs' own concern).
        /// </summary>
        public bool ValidatePackageName(string name)
        {
            return NameRules.IsValidPackageName(name);
        }

        /// <summary>
        /// Stores the package as it is in memory (with its action sets, once read) and raises its
        /// version. Throws <see cref="ObjectAlreadyExistsException"/> when another package of its
        /// category has its name, and <see cref="FileLocking.FileLockedException"/> when another
        /// user holds its lock.
        /// </summary>
        public bool EditPackage(Package package)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                // The lock check precedes the name check and every change. CheckPackageNameIsFree
                // skips the package's own id, so keeping its name is allowed.
                TryLockConditions(package);
                CheckPackageNameIsFree(environment, package);

                // A package of another environment is taken over: its folder becomes the one of
                // this environment.
                var existing = environment.Packages.FirstOrDefault(p => p.Id == package.Id);
                package.Path = existing?.Path ?? EnvironmentFolders.PackageFolder(environment.Path, package.Id);

                Relink(package);
                package.Version = NextVersion(package.Version);
                StampModified(package.Metadata);
                System.IO.Directory.CreateDirectory(package.Path);
                WritePackage(package);
                // Action sets are written only once ActionSetsLoaded is set, so a package whose
                // action sets were never read here does not have them written.
                if (package.ActionSetsLoaded)
                {
                    WriteActionSets(package);
                }

                // When the stored object is a different one, or there is none, the list is set
                // from Replacing with this package for its id. ReplacePackageReferences then
                // repoints every layer, collection and user-targeted layer that held the old
                // object.
                if (existing != package)
                {
                    environment.Packages = Replacing(environment.Packages, p => p.Id == package.Id, package);
                    ReplacePackageReferences(environment, package);
                }

                return true;
            }
        }

        /// <summary>
        /// Removes the package with its folder, its global variables, the overrides of its
        /// variables and its places in layers, collections and user-targeted layers. Returns false
        /// when there is no such package.
        /// </summary>
        public bool DeletePackage(Guid id)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                var package = environment.Packages.FirstOrDefault(p => p.Id == id);
                if (package == null)
                {
                    return false;
                }

                // Locks come first: a package held elsewhere throws FileLockedException before any
                // reference is removed.
                TryLockConditions(package);
                foreach (var layer in environment.Layers.Where(l => l.Packages.Any(p => p.Package != null && p.Package.Id == id)))
                {
                    layer.Packages = layer.Packages.Where(p => p.Package == null || p.Package.Id != id).ToList();
                    WriteLayer(layer);
                }

                // A collection is written again only when it linked the package or overrode one of
                // its variables (an override's ParentId is the package id); both are stripped in
                // one write.
                foreach (var collection in environment.Collections)
                {
                    var hadPackage = collection.Packages.Any(p => p.Package != null && p.Package.Id == id);
                    var hadOverrides = collection.OverriddenVariables.Any(v => v.ParentId == id);
                    if (hadPackage || hadOverrides)
                    {
                        collection.Packages = collection.Packages.Where(p => p.Package == null || p.Package.Id != id).ToList();
                        collection.OverriddenVariables = collection.OverriddenVariables.Where(v => v.ParentId != id).ToList();
                        WriteCollection(collection);
                    }
                }

                // Computer overrides of the package's variables are removed the same way.
                foreach (var computer in environment.Computers.Where(c => c.OverriddenVariables.Any(v => v.ParentId == id)))
                {
                    computer.OverriddenVariables = computer.OverriddenVariables.Where(v => v.ParentId != id).ToList();
                    WriteComputer(computer);
                }

                // User-targeted layers hold packages directly, so their entries are matched on the
                // package's own Id.
                foreach (var layer in environment.UserTargetedLayers.Where(l => l.Packages.Any(p => p.Id == id)))
                {
                    layer.Packages = layer.Packages.Where(p => p.Id != id).ToList();
                    WriteUserTargetedLayer(layer);
                }

                // The whole package folder is deleted recursively. A package without a path, or
                // whose folder is already gone, skips this step.
                if (!string.IsNullOrEmpty(package.Path) && System.IO.Directory.Exists(package.Path))
                {
                    System.IO.Directory.Delete(package.Path, true);
                }

                DeleteFile(EnvironmentFolders.LockFile(environment.Path, id));
                // Global variables whose ParentId is the package are dropped from the
                // environment's list before the package itself.
                environment.Variables = Without(environment.Variables, v => v.ParentId == id);
                environment.Packages = Without(environment.Packages, p => p.Id == id);
                return true;
            }
        }

        /// <summary>
        /// Copies a layer (3 arguments) or a package (4 arguments: the copy's category) under a new
        /// name and id. A package copy brings its settings, private settings, action sets, imported
        /// files and icon along; owned action sets and items get new ids.
        /// </summary>
        public void CopyAmObject(IAMObject source, string newName, Guid newId, PackageCategory category = null)
        {
            // One id is chosen for every type: an empty newId gets a new one.
            var id = newId == Guid.Empty ? Guid.NewGuid() : newId;
            switch (source)
            {
                // A layer copy links the same packages with the same order numbers. The category
                // argument is ignored for layers and collections.
                case Layer layer:
                    AddLayer(new Layer
                    {
                        Id = id,
                        Name = newName,
                        Packages = layer.Packages.Select(p => new LayerPackage(p.Package, p.OrderNumber)).ToList()
                    });
                    break;
                case Package package:
                    CopyPackage(package, newName, id, category);
                    break;
                case Collection collection:
                    // A collection copy keeps the source's parent and event map and runs the copy
                    // task to the end on this thread, without progress or cancellation. GetResult
                    // rethrows any exception from it here.
                    CopyAmObjectTask(collection, newName, id, null, CancellationToken.None, collection.ParentId, collection.EventMapId).GetAwaiter().GetResult();
                    break;
                // A null source also lands here, as type patterns never match null, and the
                // message then has an empty type name.
                default:
                    throw new NotSupportedException($"Objects of type {source?.GetType().Name} cannot be copied.");
            }
        }

        private void CopyPackage(Package source, string newName, Guid newId, PackageCategory category)
        {
            // These run before _sync is taken; the copy below reads source.PrivateVariables and
            // source.ActionSets.
            ReadPrivateVariables(source.Id);
            ReadActionItems(source.Id);
            lock (_sync)
            {
                var environment = RequireEnvironment();
                // PackageCategory is the given category, not the source's, so a copy made with
                // three arguments has none. The media revision is a new MediaRevision with the
                // same media id and revision.
                var copy = new Package
                {
                    Id = newId,
                    Name = newName,
                    Description = source.Description,
                    Comments = source.Comments,
                    PackageCategory = category,
                    MediaRevision = source.MediaRevision == null ? null : new MediaRevision(source.MediaRevision.MediaId, source.MediaRevision.Revision)
                };
                // The id and name checks run before any folder or file is made, so a clash throws
                // ObjectAlreadyExistsException with nothing on disk.
                CheckPackageIsNew(environment, copy);
                copy.Path = EnvironmentFolders.PackageFolder(environment.Path, newId);
                copy.OverriddenVariables = Copies.CopyOverrides(source.OverriddenVariables, Scope.Package, newId);
                copy.PrivateVariables = source.PrivateVariables.Select(v => Copies.CopyVariableTo(v, newId)).ToList();
                copy.PrivateVariablesLoaded = true;

                // Every action set of the source gets a new id. A set whose parent is another set
                // of the source is re-parented to that set's copy; other parents are kept. For
                // example, sets S1 (parent Guid.Empty) and S2 (parent S1) become N1 and N2, with
                // N2's ParentId N1. Duplicate set ids make ToDictionary throw.
                var setIds = source.ActionSets.ToDictionary(s => s.Id, s => Guid.NewGuid());
                copy.ActionSets = source.ActionSets.Select(set =>
                {
                    var setCopy = set.Clone(true);
                    setCopy.Id = setIds[set.Id];
                    setCopy.ParentId = setIds.TryGetValue(set.ParentId, out var parentId) ? parentId : set.ParentId;
                    // Each item is moved to its set's new id, and its variables are copied onto
                    // the new package id.
                    foreach (var item in setCopy.ActionItems)
                    {
                        item.ActionSetId = setCopy.Id;
                        item.Variables = item.Variables.Select(v => Copies.CopyVariableTo(v, newId)).ToList();
                    }

                    return setCopy;
                }).ToList();
                copy.ActionSetsLoaded = true;

                // The source's global variables, taken from the environment, are copied onto the
                // new package id. They are written to the copy's folder and added to the
                // environment's list further down.
                var globals = environment.GetGlobalVariables(source.Id).Select(v => Copies.CopyVariableTo(v, newId)).ToList();

                Relink(copy);
                StampCreated(copy.Metadata);
                System.IO.Directory.CreateDirectory(copy.Path);
                // The Files folder and, when present, the icon are copied into the new folder; the
                // icon copy overwrites an existing file.
                Copies.CopyFolder(System.IO.Path.Combine(source.Path, EnvironmentFolders.Files), System.IO.Path.Combine(copy.Path, EnvironmentFolders.Files));
                var icon = System.IO.Path.Combine(source.Path, Component.IconFileName);
                if (System.IO.File.Exists(icon))
                {
                    System.IO.File.Copy(icon, System.IO.Path.Combine(copy.Path, Component.IconFileName), true);
                }

                // Writes go in this order: package, global variables, private variables, action
                // sets, then each action item. The environment's lists change only after all
                // writes succeed.
                WritePackage(copy);
                WriteVariables(copy.Path, globals);
                WritePrivateVariables(copy);
                WriteActionSets(copy);
                foreach (var set in copy.ActionSets)
                {
                    foreach (var item in set.ActionItems)
                    {
                        WriteActionItem(copy, item);
                    }
                }

                environment.Variables = environment.Variables.Concat(globals).ToList();
                environment.Packages = With(environment.Packages, copy);
            }
        }

        /// <summary>
        /// Throws ObjectAlreadyExistsException for a used id first, then, through
        /// CheckPackageNameIsFree, for a name taken in the package's category.
        /// </summary>
        private static void CheckPackageIsNew(Environment environment, Package package)
        {
            if (environment.Packages.Any(p => p.Id == package.Id))
            {
                throw new ObjectAlreadyExistsException($"A package with id {package.Id} already exists.");
            }

            CheckPackageNameIsFree(environment, package);
        }

        /// <summary>
        /// Throws (with <paramref name="message"/>, if given) when another package of the same
        /// category (both in none counts as the same) has the package's name, in any case.
        /// </summary>
        internal static void CheckPackageNameIsFree(Environment environment, Package package, string message = null)
        {
            // A missing category counts as Guid.Empty, so packages without a category share one
            // name space. For example, 'Tools' in category X and 'Tools' in category Y may
            // coexist, but two uncategorized 'Tools' may not. The package's own id is skipped.
            var category = package.PackageCategory?.Id ?? Guid.Empty;
            if (environment.Packages.Any(p => p.Id != package.Id && (p.PackageCategory?.Id ?? Guid.Empty) == category && NameRules.SameName(p.Name, package.Name)))
            {
                throw new ObjectAlreadyExistsException(message ?? $"A package named '{package.Name}' already exists in this category.");
            }
        }

        /// <summary>
        /// Points every layer link, collection link and user-targeted layer entry with the
        /// package's id at this package object, so none keeps the replaced one; null links and
        /// entries are skipped.
        /// </summary>
        private static void ReplacePackageReferences(Environment environment, Package package)
        {
            foreach (var link in environment.Layers.SelectMany(l => l.Packages).Where(p => p.Package != null && p.Package.Id == package.Id))
            {
                link.Package = package;
            }

            foreach (var link in environment.Collections.SelectMany(c => c.Packages).Where(p => p.Package != null && p.Package.Id == package.Id))
            {
                link.Package = package;
            }

            foreach (var layer in environment.UserTargetedLayers)
            {
                // User-targeted layers store packages themselves rather than links, so the entry
                // is swapped by index.
                for (var i = 0; i < layer.Packages.Count; i++)
                {
                    if (layer.Packages[i] != null && layer.Packages[i].Id == package.Id)
                    {
                        layer.Packages[i] = package;
                    }
                }
            }
        }

        #endregion

        #region Package categories

        /// <summary>
        /// Adds a category like the other Add methods: an empty id is replaced, a used id throws
        /// ObjectAlreadyExistsException, and the file is written before the list changes. No
        /// metadata is stamped here.
        /// </summary>
        public void AddPackageCategory(PackageCategory category)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                if (category.Id == Guid.Empty)
                {
                    category.Id = Guid.NewGuid();
                }

                if (environment.PackageCategories.Any(c => c.Id == category.Id))
                {
                    throw new ObjectAlreadyExistsException($"A package category with id {category.Id} already exists.");
                }

                Relink(category);
                WriteCategory(category);
                environment.PackageCategories = With(environment.PackageCategories, category);
            }
        }

        /// <summary>
        /// Stores the category (renamed or moved in memory) with this id.
        /// </summary>
        public void SavePackageCategory(Guid id)
        {
            lock (_sync)
            {
                // A missing id throws ObjectNotFoundException. Relink then points Parent at the
                // category whose id is ParentId, before the write, so a moved category gets its
                // new parent.
                var category = RequireEnvironment().PackageCategories.FirstOrDefault(c => c.Id == id)
                    ?? throw new ObjectNotFoundException($"There is no package category with id {id}.");
                Relink(category);
                WriteCategory(category);
            }
        }

        /// <summary>
        /// Stores a category that may come from elsewhere (a blueprint): it replaces the one with
        /// the same id, or is added.
        /// </summary>
        internal void UpsertPackageCategory(PackageCategory category)
        {
            lock (_sync)
            {
                // There is no duplicate check: a used id is the case in which the stored category
                // is replaced.
                var environment = RequireEnvironment();
                if (category.Id == Guid.Empty)
                {
                    category.Id = Guid.NewGuid();
                }

                Relink(category);
                WriteCategory(category);
                // When the list does not hold this object, the entry with its id gives way to it.
                // Child categories and packages of that category are pointed at it, so none keeps
                // the old object.
                if (!environment.PackageCategories.Contains(category))
                {
                    environment.PackageCategories = Replacing(environment.PackageCategories, c => c.Id == category.Id, category);
                    foreach (var child in environment.PackageCategories.Where(c => c.ParentId == category.Id))
                    {
                        child.Parent = category;
                    }

                    foreach (var package in environment.Packages.Where(p => p.PackageCategory != null && p.PackageCategory.Id == category.Id))
                    {
                        package.PackageCategory = category;
                    }
                }
            }
        }

        /// <summary>
        /// Removes a category: its packages are left without a category and its child categories
        /// move to its parent.
        /// </summary>
        public void DeletePackageCategory(Guid id)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                var category = environment.PackageCategories.FirstOrDefault(c => c.Id == id);
                // An unknown id returns without any change, whereas SavePackageCategory throws.
                if (category == null)
                {
                    return;
                }

                // Child categories move up one level: deleting B in A → B → C gives C the Parent
                // A. ParentId is copied only when the deleted category has no Parent object, so a
                // child of a top-level category takes its ParentId, such as Guid.Empty.
                foreach (var child in environment.PackageCategories.Where(c => c.ParentId == id))
                {
                    child.Parent = category.Parent;
                    if (category.Parent == null)
                    {
                        child.ParentId = category.ParentId;
                    }

                    WriteCategory(child);
                }

                // Packages of the deleted category are written again without a category before the
                // category file is removed.
                foreach (var package in environment.Packages.Where(p => p.PackageCategory != null && p.PackageCategory.Id == id))
                {
                    package.PackageCategory = null;
                    WritePackage(package);
                }

                DeleteFile(EnvironmentFolders.ObjectFile(environment.Path, EnvironmentFolders.Categories, id));
                environment.PackageCategories = Without(environment.PackageCategories, c => c.Id == id);
            }
        }

        #endregion

        #region Computers

        /// <summary>
        /// Adds a computer (a new id is given when it has none).
        /// </summary>
        public void AddComputer(Computer computer)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                if (computer.Id == Guid.Empty)
                {
                    computer.Id = Guid.NewGuid();
                }

                if (environment.Computers.Any(c => c.Id == computer.Id))
                {
                    throw new ObjectAlreadyExistsException($"A computer with id {computer.Id} already exists.");
                }

                // Unlike collections and layers, a computer is written without Relink or a
                // metadata stamp.
                WriteComputer(computer);
                environment.Computers = With(environment.Computers, computer);
            }
        }

        /// <summary>
        /// Stores the computer with this id as it is in memory.
        /// </summary>
        public void SaveComputer(Guid id)
        {
            lock (_sync)
            {
                // A missing id throws ObjectNotFoundException instead of writing nothing.
                var computer = RequireEnvironment().Computers.FirstOrDefault(c => c.Id == id)
                    ?? throw new ObjectNotFoundException($"There is no computer with id {id}.");
                WriteComputer(computer);
            }
        }

        /// <summary>
        /// Removes the computer's file and list entry without checking that it exists; no lock file
        /// is deleted for computers.
        /// </summary>
        public void DeleteComputer(Guid id)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                DeleteFile(EnvironmentFolders.ObjectFile(environment.Path, EnvironmentFolders.Computers, id));
                environment.Computers = Without(environment.Computers, c => c.Id == id);
            }
        }

        #endregion

        #region User-targeted layers

        /// <summary>
        /// Adds a user-targeted layer (a new id is given when it has none).
        /// </summary>
        public void AddUserTargetedLayer(UserTargetedLayer layer)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                if (layer.Id == Guid.Empty)
                {
                    layer.Id = Guid.NewGuid();
                }

                if (environment.UserTargetedLayers.Any(l => l.Id == layer.Id))
                {
                    throw new ObjectAlreadyExistsException($"A user-targeted layer with id {layer.Id} already exists.");
                }

                // Added without Relink, so its package entries are kept exactly as given until
                // EditUserTargetedLayer realigns them.
                StampCreated(layer.Metadata);
                WriteUserTargetedLayer(layer);
                environment.UserTargetedLayers = With(environment.UserTargetedLayers, layer);
            }
        }

        /// <summary>
        /// Stores the user-targeted layer with this id as it is in memory.
        /// </summary>
        public void EditUserTargetedLayer(Guid id)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                var layer = environment.UserTargetedLayers.FirstOrDefault(l => l.Id == id)
                    ?? throw new ObjectNotFoundException($"There is no user-targeted layer with id {id}.");
                // Null entries are dropped, and each package is swapped for this environment's
                // package with the same id, or kept as is when none matches, before the layer is
                // stamped and written.
                layer.Packages = layer.Packages.Where(p => p != null).Select(p => environment.Packages.FirstOrDefault(e => e.Id == p.Id) ?? p).ToList();
                StampModified(layer.Metadata);
                WriteUserTargetedLayer(layer);
            }
        }

        /// <summary>
        /// As with computers, the file and list entry go without an existence check.
        /// </summary>
        public void DeleteUserTargetedLayer(Guid id)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                DeleteFile(EnvironmentFolders.ObjectFile(environment.Path, EnvironmentFolders.UserTargetedLayers, id));
                environment.UserTargetedLayers = Without(environment.UserTargetedLayers, l => l.Id == id);
            }
        }

        #endregion

        #region References

        /// <summary>
        /// Points the collection's parent, layers and packages at the objects of this environment
        /// with the same ids (they differ when the collection comes from another environment).
        /// </summary>
        private void Relink(Collection collection)
        {
            // Reads Environment directly instead of through RequireEnvironment; every caller has
            // already called RequireEnvironment under _sync.
            var environment = Environment;
            var parentId = collection.ParentId;
            if (parentId != Guid.Empty)
            {
                // The c != collection test stops a collection from becoming its own parent. An
                // unknown parent id leaves Parent as it was.
                var parent = environment.Collections.FirstOrDefault(c => c.Id == parentId && c != collection);
                if (parent != null)
                {
                    collection.Parent = parent;
                }
            }

            foreach (var link in collection.Layers.Where(l => l.Layer != null))
            {
                // Each link gets the layer with the same id from this environment, or keeps its
                // own when none matches.
                link.Layer = environment.Layers.FirstOrDefault(l => l.Id == link.Layer.Id) ?? link.Layer;
            }

            foreach (var link in collection.Packages.Where(p => p.Package != null))
            {
                link.Package = environment.Packages.FirstOrDefault(p => p.Id == link.Package.Id) ?? link.Package;
            }
        }

        private void Relink(Layer layer)
        {
            foreach (var link in layer.Packages.Where(p => p.Package != null))
            {
                // Each link gets the package with the same id from this environment, or keeps its
                // own when none matches.
                link.Package = Environment.Packages.FirstOrDefault(p => p.Id == link.Package.Id) ?? link.Package;
            }
        }

        private void Relink(Package package)
        {
            // The category is swapped for this environment's one with the same id, or kept when
            // none matches.
            if (package.PackageCategory != null)
            {
                package.PackageCategory = Environment.PackageCategories.FirstOrDefault(c => c.Id == package.PackageCategory.Id) ?? package.PackageCategory;
            }
        }

        private void Relink(PackageCategory category)
        {
            var parentId = category.ParentId;
            if (parentId != Guid.Empty)
            {
                // Same rule as for collections: no category becomes its own parent, and an unknown
                // ParentId leaves Parent unchanged.
                var parent = Environment.PackageCategories.FirstOrDefault(c => c.Id == parentId && c != category);
                if (parent != null)
                {
                    category.Parent = parent;
                }
            }
        }

        #endregion
    }
}
