using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BraviDor.Data;
using BraviDor.Data.Validation;
using BraviDor.Data.Variables;
using BraviDor.Data.WellKnown;
using Ionic.Zip;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// A blueprint: collections of an environment with their layers, packages, package
    /// categories and media, written to an archive (.amblp) that another environment imports and
    /// deploys. The exporter picks the collections, the package settings the importer is asked
    /// for (visible settings) and links between settings; the importer assigns media and
    /// computers and gives the visible settings their values, which become overrides of the
    /// collections that install the packages.
    /// </summary>
    public class AMBlueprint
    {
        private const string FilesEntryFolder = "Files/";
        private const string MediaEntryFolder = "Media/";

        private readonly HashSet<Guid> _savedPackages = new HashSet<Guid>();
        private readonly HashSet<Guid> _savedLayers = new HashSet<Guid>();
        private List<Tuple<Guid, MediaImportState, PackageMediaStorage>> _packageMediaStorage;
        private bool _exportMedia;
        private bool _readFromArchive;

        public AMBlueprint()
        {
            Collections = new List<UiCollection>();
            PackageCategories = new List<PackageCategory>();
            Packages = new List<UiPackage>();
            _packageMediaStorage = new List<Tuple<Guid, MediaImportState, PackageMediaStorage>>();
            CollectionLinks = new VariableLinkToCollectionList();
            VariableLinks = new List<VariableLink>();
            VisibleVariableIds = new List<Tuple<Guid, Guid>>();
        }

        #region Metadata

        public string Name { get; set; } = string.Empty;

        public string Version { get; set; } = string.Empty;

        public string Author { get; set; } = string.Empty;

        public string Company { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// The archive file: where the blueprint is written, or where it was read from.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// On export: whether the media of the packages go into the archive. On import: whether
        /// the media in the archive are imported.
        /// </summary>
        public bool ExportMedia
        {
            get { return _exportMedia; }
            set
            {
                _exportMedia = value;
                if (_readFromArchive)
                {
                    UpdateMediaImportStates();
                }
            }
        }

        /// <summary>
        /// The archive read holds media.
        /// </summary>
        public bool MediaIncluded { get; set; }

        /// <summary>
        /// The size of the archive read, in bytes.
        /// </summary>
        public long FullSize { get; set; }

        /// <summary>
        /// The archive the blueprint was read from; files and media the blueprint does not take
        /// from the environment are copied from there when it is written again.
        /// </summary>
        internal string SourcePath { get; private set; }

        #endregion

        #region Content

        public List<UiCollection> Collections { get; set; }

        /// <summary>
        /// The categories of the packages, parents included.
        /// </summary>
        public List<PackageCategory> PackageCategories { get; set; }

        /// <summary>
        /// Every package of the blueprint once; the layers of the collections refer to these.
        /// </summary>
        public List<UiPackage> Packages { get; set; }

        /// <summary>
        /// Per package with media: the package id, where its media comes from on import, and the
        /// media revision.
        /// </summary>
        public List<Tuple<Guid, MediaImportState, PackageMediaStorage>> PackageMediaStorage
        {
            get { return _packageMediaStorage; }
            set { _packageMediaStorage = value ?? new List<Tuple<Guid, MediaImportState, PackageMediaStorage>>(); }
        }

        public VariableLinkToCollectionList CollectionLinks { get; set; }

        public List<VariableLink> VariableLinks { get; set; }

        /// <summary>
        /// The package settings the importer is asked for, as (variable id, package id).
        /// </summary>
        public List<Tuple<Guid, Guid>> VisibleVariableIds { get; set; }

        #endregion

        private static DataManager Manager => UIDataController.Controller.Manager;

        private static BraviDor.Data.Environment CurrentEnvironment =>
            UIDataController.Controller.Environment ?? throw new InvalidOperationException("No environment is loaded.");

        #region Reading and writing

        /// <summary>
        /// Reads a blueprint archive. Its action items must use templates of the current
        /// environment.
        /// </summary>
        public static AMBlueprint Load(string path)
        {
            var blueprint = new AMBlueprint();
            var templates = CurrentEnvironment.ActionItemTemplates;
            using (var zip = ZipFile.Read(path))
            {
                var entry = zip[BlueprintXml.EntryName] ?? throw new InvalidDataException($"'{path}' is not a blueprint: it has no {BlueprintXml.EntryName}.");
                XElement root;
                using (var stream = entry.OpenReader())
                {
                    root = XDocument.Load(stream).Root;
                }

                blueprint.SourcePath = path;
                blueprint.MediaIncluded = zip.Entries.Any(e => !e.IsDirectory && e.FileName.StartsWith(MediaEntryFolder, StringComparison.OrdinalIgnoreCase));
                BlueprintXml.Read(root, blueprint, id => templates.FirstOrDefault(t => t.Id == id));
            }

            blueprint.Location = path;
            blueprint.FullSize = new FileInfo(path).Length;
            blueprint._readFromArchive = true;
            blueprint.UpdateMediaImportStates();
            return blueprint;
        }

        public BlueprintZipper GetBluePrintZipper()
        {
            return new BlueprintZipper(this);
        }

        /// <summary>
        /// The size of the archive read once unpacked, in bytes; 0 for a blueprint not read from an
        /// archive.
        /// </summary>
        public long GetSize()
        {
            if (string.IsNullOrEmpty(SourcePath) || !System.IO.File.Exists(SourcePath))
            {
                return 0;
            }

            using (var zip = ZipFile.Read(SourcePath))
            {
                return zip.Entries.Where(e => !e.IsDirectory).Sum(e => e.UncompressedSize);
            }
        }

        /// <summary>
        /// The metadata is complete: a name, and an archive file in an existing folder.
        /// </summary>
        public ValidationResult ValidateMetadata()
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                return new ValidationResult("Please enter a name for the blueprint.") { PropertyName = nameof(Name) };
            }

            if (string.IsNullOrWhiteSpace(Location))
            {
                return new ValidationResult("Please choose where to save the blueprint.") { PropertyName = nameof(Location) };
            }

            string folder;
            try
            {
                folder = Path.GetDirectoryName(Path.GetFullPath(Location));
            }
            catch (Exception exception) when (exception is ArgumentException || exception is NotSupportedException || exception is PathTooLongException)
            {
                return new ValidationResult($"The location \"{Location}\" is not valid: {exception.Message}") { PropertyName = nameof(Location) };
            }

            if (string.IsNullOrEmpty(Path.GetFileName(Location)) || string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return new ValidationResult($"The folder of \"{Location}\" does not exist.") { PropertyName = nameof(Location) };
            }

            return new ValidationResult(true);
        }

        #endregion

        #region Collections

        /// <summary>
        /// The collections in deployment order.
        /// </summary>
        public List<UiCollection> GetCollections()
        {
            return Collections.OrderBy(c => c.OrderNumber).ToList();
        }

        /// <summary>
        /// Makes the blueprint hold the given collections of the current environment, with their
        /// layers, packages and categories as they are there now. Collections, packages and
        /// settings the blueprint has already keep their order, deployment mode, media and links;
        /// collections not given are removed with what only they used.
        /// </summary>
        public void UpdateCollections(List<Collection> collections)
        {
            TakeFromEnvironment(collections);
            var ids = new HashSet<Guid>(collections.Select(c => c.Id));
            Collections.RemoveAll(c => !ids.Contains(c.Id));
            RemoveUnused();
        }

        /// <summary>
        /// After reading a blueprint to edit it: the collections the current environment has are
        /// taken again from it, with their layers, packages and categories as they are there now.
        /// </summary>
        public void UpdateBlueprint()
        {
            var ids = new HashSet<Guid>(Collections.Select(c => c.Id));
            TakeFromEnvironment(CurrentEnvironment.Collections.Where(c => ids.Contains(c.Id)).ToList());
            RemoveUnused();
        }

        /// <summary>
        /// Removes the collections that the current environment no longer has.
        /// </summary>
        public void PruneCollections()
        {
            var environment = CurrentEnvironment;
            Collections.RemoveAll(c => environment.Collections.All(e => e.Id != c.Id));
            RemoveUnused();
        }

        #endregion

        #region Settings

        public void AddVisibleVariable(Guid id, Guid parentId)
        {
            if (!VisibleVariableIds.Any(v => v.Item1 == id && v.Item2 == parentId))
            {
                VisibleVariableIds.Add(Tuple.Create(id, parentId));
            }
        }

        /// <summary>
        /// The setting is no longer asked for, so it leaves its links too.
        /// </summary>
        public void RemoveVisibleVariable(Guid id, Guid parentId)
        {
            VisibleVariableIds.RemoveAll(v => v.Item1 == id && v.Item2 == parentId);
            var variable = FindVariable(id, parentId);
            if (variable != null)
            {
                UnlinkVariables(new List<UiVariable> { variable });
                CollectionLinks.UnlinkVariableFromCollection(variable);
            }
        }

        /// <summary>
        /// The settings whose values become overrides of the collections on import: one per
        /// visible package setting (its value goes to every collection installing the package),
        /// followed by the overrides the collections carry (their plugin settings).
        /// </summary>
        public List<UiVariable> GetAllCollectionOverrides()
        {
            var result = VisibleVariables().ToList();
            var environment = UIDataController.Controller.Environment;
            foreach (var collection in Collections)
            {
                foreach (var overridden in collection.Collection.OverriddenVariables)
                {
                    var definition = environment?.GetVariable(overridden.Id, overridden.ParentId);
                    var variable = new Variable(overridden.ParentId)
                    {
                        Id = overridden.Id,
                        Name = overridden.Name,
                        FriendlyName = string.IsNullOrEmpty(definition?.FriendlyName) ? overridden.FriendlyName : definition.FriendlyName,
                        Description = definition?.Description ?? overridden.Description,
                        VariableDisplayGroup = collection.Name,
                        Type = overridden.Type,
                        Value = overridden.Value,
                        VariableFilters = overridden.VariableFilters,
                        VariableScope = overridden.VariableScope
                    };
                    result.Add(new UiVariable(variable));
                }
            }

            return result;
        }

        /// <summary>
        /// Gives every collection an override (scope Collection) for each visible setting of the
        /// packages it installs whose blueprint value differs from the package's, replacing an
        /// override of the same setting.
        /// </summary>
        public void SetCollectionPackageOverrides()
        {
            foreach (var collection in Collections)
            {
                SetCollectionPackageOverrides(collection);
            }
        }

        /// <summary>
        /// Removes from the collections the overrides of the blueprint's package settings: the
        /// values set in the exporting environment are not carried; the importer gives the visible
        /// ones.
        /// </summary>
        public void ClearCollectionPackageOverrides()
        {
            var packageIds = new HashSet<Guid>(Packages.Select(p => p.Id));
            foreach (var collection in Collections)
            {
                collection.Collection.OverriddenVariables = collection.Collection.OverriddenVariables.Where(v => !packageIds.Contains(v.ParentId)).ToList();
                collection.Collection.ObsoleteOverriddenVariables = new List<OverriddenVariable>();
            }
        }

        /// <summary>
        /// Points the links at the settings the blueprint holds now (found by id and package), after
        /// collections and packages were taken again from the environment; members that are gone
        /// leave, and links left without enough members are removed.
        /// </summary>
        public void SwapCollectionOverridesForVariableLinks()
        {
            foreach (var link in VariableLinks)
            {
                link.LinkedVariables = link.LinkedVariables
                    .Select(v => FindVariable(v.Variable.Id, v.Variable.ParentId))
                    .Where(v => v != null)
                    .Distinct()
                    .ToList();
            }

            VariableLinks.RemoveAll(l => l.LinkedVariables.Count < 2);

            foreach (var link in CollectionLinks)
            {
                link.LinkedVariable = link.LinkedVariable == null ? null : FindVariable(link.LinkedVariable.Variable.Id, link.LinkedVariable.Variable.ParentId);
                link.Collection = Collections.FirstOrDefault(c => c.Id == link.Collection?.Id);
            }

            CollectionLinks.RemoveAll(l => l.LinkedVariable == null || l.Collection == null);
        }

        public VariableLink GetVariableLink(UiVariable variable)
        {
            return variable == null ? null : VariableLinks.FirstOrDefault(l => l.LinkedVariables.Contains(variable));
        }

        public bool IsVariableLinked(UiVariable variable)
        {
            return GetVariableLink(variable) != null;
        }

        /// <summary>
        /// Adds the settings to the link the target or one of them is in already, with that
        /// link's kind and properties; all members then share the link's value.
        /// </summary>
        public void LinkVariables(List<UiVariable> variablesToLink, UiVariable target)
        {
            var members = new[] { target }.Concat(variablesToLink).Where(v => v != null).Distinct().ToList();
            var valueLink = GetVariableLink(target) as VariableLinkToValue;
            var collectionLink = CollectionLinks.GetVariableToCollectionLink(target);
            if (valueLink == null && collectionLink == null)
            {
                valueLink = variablesToLink.Select(GetVariableLink).FirstOrDefault(l => l != null) as VariableLinkToValue;
                if (valueLink == null)
                {
                    collectionLink = variablesToLink.Select(CollectionLinks.GetVariableToCollectionLink).FirstOrDefault(l => l != null);
                }
            }

            if (valueLink != null)
            {
                var source = valueLink.LinkedVariables.First();
                foreach (var variable in members.Where(v => !valueLink.LinkedVariables.Contains(v)))
                {
                    UnlinkVariables(new List<UiVariable> { variable });
                    CollectionLinks.UnlinkVariableFromCollection(variable);
                    valueLink.LinkedVariables.Add(variable);
                    variable.Value = VariableValues.Clone(source.Value);
                }
            }
            else if (collectionLink != null)
            {
                foreach (var variable in members.Where(v => !ReferenceEquals(v, collectionLink.LinkedVariable)))
                {
                    UnlinkVariables(new List<UiVariable> { variable });
                    CollectionLinks.LinkVariableToCollection(variable, collectionLink.Collection, collectionLink.Computer, collectionLink.Property, collectionLink.Separator);
                }
            }
        }

        /// <summary>
        /// Makes the settings share one value (the target's) under a new link.
        /// </summary>
        public void LinkVariables(List<UiVariable> variablesToLink, UiVariable target, VariableLinkToValue link)
        {
            var members = new[] { target }.Concat(variablesToLink).Where(v => v != null).Distinct().ToList();
            foreach (var variable in members)
            {
                UnlinkVariables(new List<UiVariable> { variable });
                CollectionLinks.UnlinkVariableFromCollection(variable);
            }

            link.LinkedVariables = members;
            foreach (var variable in members.Where(v => !ReferenceEquals(v, target)))
            {
                variable.Value = VariableValues.Clone(target.Value);
            }

            VariableLinks.Add(link);
        }

        /// <summary>
        /// Takes the settings out of their value links; a link left with one member is removed.
        /// </summary>
        public void UnlinkVariables(List<UiVariable> variables)
        {
            foreach (var variable in variables)
            {
                foreach (var link in VariableLinks.Where(l => l.LinkedVariables.Contains(variable)))
                {
                    link.LinkedVariables.Remove(variable);
                }
            }

            VariableLinks.RemoveAll(l => l.LinkedVariables.Count < 2);
        }

        /// <summary>
        /// Gives the linked setting the value of its collection property. Without
        /// <paramref name="overwrite"/> a property that gives no value yet (no computer assigned)
        /// leaves the setting as it is; with it the setting is emptied then.
        /// </summary>
        public void SetValueForCollectionLink(VariableLinkToCollection collectionLink, bool overwrite)
        {
            if (collectionLink?.LinkedVariable == null || collectionLink.LinkedVariable.Variable.Type != typeof(string))
            {
                return;
            }

            var value = collectionLink.ResolveValue();
            if (value == null && !overwrite)
            {
                return;
            }

            collectionLink.LinkedVariable.Value = value ?? string.Empty;
        }

        #endregion

        #region Media

        /// <summary>
        /// Records the media revision of every package that has one, with the media's
        /// description from the media store.
        /// </summary>
        public void MemorizePackageMedias()
        {
            var media = Manager.ReadMedia();
            PackageMediaStorage = Packages
                .Where(p => !MediaRevision.IsNullOrNotSet(p.Package.MediaRevision))
                .Select(p => Tuple.Create(p.Id, MediaImportState.NotStored, new PackageMediaStorage
                {
                    RevisionNo = p.Package.MediaRevision.Revision,
                    MediaInfo = media.FirstOrDefault(m => m.Id == p.Package.MediaRevision.MediaId)
                                ?? GetMediaStorage(p.Id)?.MediaInfo
                                ?? new MediaInfo { Id = p.Package.MediaRevision.MediaId }
                }))
                .ToList();
        }

        /// <summary>
        /// Makes the media records match the packages the blueprint holds now: records of packages
        /// that left are dropped, packages whose revision changed get it, and packages with media
        /// but no record get one.
        /// </summary>
        public void RemapPackageMediasStorage()
        {
            var media = Manager.ReadMedia();
            var remapped = new List<Tuple<Guid, MediaImportState, PackageMediaStorage>>();
            foreach (var package in Packages.Where(p => !MediaRevision.IsNullOrNotSet(p.Package.MediaRevision)))
            {
                var revision = package.Package.MediaRevision;
                var existing = PackageMediaStorage.FirstOrDefault(t => t.Item1 == package.Id);
                var storage = existing != null && existing.Item3.MediaInfo?.Id == revision.MediaId
                    ? existing.Item3
                    : new PackageMediaStorage { MediaInfo = media.FirstOrDefault(m => m.Id == revision.MediaId) ?? new MediaInfo { Id = revision.MediaId } };
                storage.RevisionNo = revision.Revision;
                remapped.Add(Tuple.Create(package.Id, existing?.Item2 ?? MediaImportState.NotStored, storage));
            }

            PackageMediaStorage = remapped;
        }

        internal PackageMediaStorage GetMediaStorage(Guid packageId)
        {
            return PackageMediaStorage.FirstOrDefault(t => t.Item1 == packageId)?.Item3;
        }

        internal void SetMediaStorage(List<Tuple<Guid, MediaImportState, PackageMediaStorage>> storage, bool exportedMedia)
        {
            PackageMediaStorage = storage;
            _exportMedia = exportedMedia;
        }

        /// <summary>
        /// Where each package's media comes from on import: the media store when it has the
        /// revision, else the archive when it holds the revision and media are imported, else
        /// nowhere yet. A choice the importer made (assigned or new media) stays.
        /// </summary>
        private void UpdateMediaImportStates()
        {
            var resolver = Manager.MediaPathResolver;
            var archived = ArchivedMediaRevisions();
            for (var i = 0; i < PackageMediaStorage.Count; i++)
            {
                var entry = PackageMediaStorage[i];
                if (entry.Item2 == MediaImportState.MediaAssigned || entry.Item2 == MediaImportState.MediaIsNew)
                {
                    continue;
                }

                var mediaId = entry.Item3.MediaInfo?.Id ?? Guid.Empty;
                var revision = entry.Item3.RevisionNo;
                MediaImportState state;
                if (Directory.Exists(resolver.GetImportedMediaRevisionDirectoryPath(mediaId, revision)))
                {
                    state = MediaImportState.ExistsInEnvironment;
                }
                else if (ExportMedia && archived.Contains(MediaRevisionFolder(mediaId, revision)))
                {
                    state = MediaImportState.ExistsInBlueprint;
                }
                else
                {
                    state = MediaImportState.NotStored;
                }

                if (state != entry.Item2)
                {
                    PackageMediaStorage[i] = Tuple.Create(entry.Item1, state, entry.Item3);
                }
            }
        }

        private HashSet<string> ArchivedMediaRevisions()
        {
            var folders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(SourcePath) || !System.IO.File.Exists(SourcePath))
            {
                return folders;
            }

            using (var zip = ZipFile.Read(SourcePath))
            {
                foreach (var entry in zip.Entries.Where(e => !e.IsDirectory && e.FileName.StartsWith(MediaEntryFolder, StringComparison.OrdinalIgnoreCase)))
                {
                    var parts = entry.FileName.Split('/');
                    if (parts.Length > 3)
                    {
                        folders.Add(parts[0] + "/" + parts[1] + "/" + parts[2] + "/");
                    }
                }
            }

            return folders;
        }

        internal static string MediaRevisionFolder(Guid mediaId, int revision)
        {
            return $"{MediaEntryFolder}{mediaId}/{revision}/";
        }

        internal static string MediaFolder(Guid mediaId)
        {
            return $"{MediaEntryFolder}{mediaId}/";
        }

        internal static string FilesFolder(Guid packageId)
        {
            return $"{FilesEntryFolder}{packageId}/";
        }

        #endregion

        #region Import

        /// <summary>
        /// Stores a package of the blueprint in the environment of <paramref name="manager"/>
        /// (once per blueprint), replacing the package with the same id: its settings with the
        /// values the blueprint was written with, its private settings, action sets and items,
        /// icon, and the media revision assigned on import. Its imported files are unpacked from
        /// the archive separately.
        /// </summary>
        internal void SavePackage(UiPackage uiPackage, DataManager manager)
        {
            if (_savedPackages.Contains(uiPackage.Id))
            {
                return;
            }

            var environment = manager.Environment;
            var package = uiPackage.Package;
            if (uiPackage.MediaStorage?.MediaInfo != null)
            {
                package.MediaRevision = new MediaRevision(uiPackage.MediaStorage.MediaInfo.Id, uiPackage.MediaStorage.RevisionNo);
            }

            // The checks of EditPackage are made first, so nothing of the package here is removed
            // when it cannot be written.
            DataManager.CheckPackageNameIsFree(environment, package, $"Another package named '{package.Name}' exists already.");

            var existing = environment.Packages.FirstOrDefault(p => p.Id == package.Id);
            if (existing != null)
            {
                manager.TryLockConditions(existing);
            }

            package.PrivateVariablesLoaded = true;
            package.ActionSetsLoaded = true;
            var globals = uiPackage.GlobalVariables.Select(v => v.VariableWithDefaultValue()).ToList();
            PackageTransfer.Write(manager, package, globals, existing != null);

            var icon = Path.Combine(package.Path, Component.IconFileName);
            if (uiPackage.IconData != null)
            {
                System.IO.File.WriteAllBytes(icon, uiPackage.IconData);
            }

            _savedPackages.Add(uiPackage.Id);
        }

        /// <summary>
        /// Stores a layer of the blueprint (once per blueprint), after its packages.
        /// </summary>
        internal void SaveLayer(Layer layer, DataManager manager)
        {
            if (!_savedLayers.Contains(layer.Id))
            {
                manager.EditLayer(layer);
                _savedLayers.Add(layer.Id);
            }
        }

        /// <summary>
        /// <see cref="SetCollectionPackageOverrides()"/> for one collection; a setting whose value
        /// and filtered values are still the blueprint's gets no override.
        /// </summary>
        internal void SetCollectionPackageOverrides(UiCollection collection)
        {
            var overrides = collection.Collection.OverriddenVariables;
            foreach (var package in collection.Packages)
            {
                foreach (var variable in package.GlobalVariables.Where(v => IsVisible(v)))
                {
                    overrides.RemoveAll(o => o.Id == variable.Variable.Id && o.ParentId == variable.Variable.ParentId);
                    if (variable.DiffersFromDefault())
                    {
                        overrides.Add(new OverriddenVariable(variable.Variable)
                        {
                            Scope = Scope.Collection,
                            ScopeElementId = collection.Id
                        });
                    }
                }
            }
        }

        #endregion

        #region Helpers

        internal UiVariable FindVariable(Guid id, Guid parentId)
        {
            return Packages.Where(p => p.Id == parentId).SelectMany(p => p.GlobalVariables).FirstOrDefault(v => v.Is(id, parentId));
        }

        private bool IsVisible(UiVariable variable)
        {
            return VisibleVariableIds.Any(v => v.Item1 == variable.Variable.Id && v.Item2 == variable.Variable.ParentId);
        }

        private IEnumerable<UiVariable> VisibleVariables()
        {
            return Packages.SelectMany(p => p.GlobalVariables).Where(IsVisible);
        }

        /// <summary>
        /// Takes the collections from the current environment into the blueprint (added, or
        /// replacing the copies it has), with copies of their layers and packages.
        /// </summary>
        private void TakeFromEnvironment(List<Collection> collections)
        {
            var environment = CurrentEnvironment;
            var layers = new Dictionary<Guid, Layer>();
            var taken = new HashSet<Guid>();
            Func<Guid, Package> findPackage = id => Packages.FirstOrDefault(p => p.Id == id)?.Package;

            foreach (var collection in collections)
            {
                foreach (var package in collection.Layers.Where(l => l.Layer != null).SelectMany(l => l.Layer.Packages).Select(p => p.Package)
                             .Concat(collection.Packages.Select(p => p.Package))
                             .Where(p => p != null))
                {
                    TakePackage(environment, package, taken);
                }
            }

            foreach (var layer in collections.SelectMany(c => c.Layers).Select(l => l.Layer).Where(l => l != null))
            {
                if (!layers.ContainsKey(layer.Id))
                {
                    layers[layer.Id] = BlueprintXml.CopyLayer(layer, findPackage);
                }
            }

            foreach (var collection in collections)
            {
                var copy = BlueprintXml.CopyCollection(collection, id => layers.TryGetValue(id, out var l) ? l : null, findPackage);
                var uiCollection = Collections.FirstOrDefault(c => c.Id == collection.Id);
                if (uiCollection == null)
                {
                    uiCollection = new UiCollection(this, copy);
                    Collections.Add(uiCollection);
                }
                else
                {
                    uiCollection.Collection = copy;
                }

                uiCollection.Layers = BlueprintXml.BuildLayers(copy, Packages);
            }

            foreach (var collection in Collections)
            {
                var parentId = collection.Collection.ParentId;
                var parent = Collections.FirstOrDefault(c => c.Id == parentId && c != collection);
                if (parent != null)
                {
                    collection.Collection.Parent = parent.Collection;
                }
            }

            TakeCategories(environment);
        }

        /// <summary>
        /// Copies a package of the environment into the blueprint, or refreshes the copy it has:
        /// settings the blueprint has already keep their instances (and so their links).
        /// </summary>
        private void TakePackage(BraviDor.Data.Environment environment, Package package, HashSet<Guid> taken)
        {
            if (!taken.Add(package.Id))
            {
                return;
            }

            var existing = Packages.FirstOrDefault(p => p.Id == package.Id);
            Manager.ReadPrivateVariables(package.Id);
            Manager.ReadActionItems(package.Id);
            var icon = string.IsNullOrEmpty(package.Path) ? null : Path.Combine(package.Path, Component.IconFileName);
            var source = new UiPackage(package, environment.GetGlobalVariables(package.Id).Select(v => new UiVariable(v)).ToList())
            {
                IconData = icon != null && System.IO.File.Exists(icon) ? System.IO.File.ReadAllBytes(icon) : null
            };
            var copy = BlueprintXml.PackageFromElement(BlueprintXml.PackageToElement(source, null),
                id => environment.PackageCategories.FirstOrDefault(c => c.Id == id),
                id => environment.ActionItemTemplates.FirstOrDefault(t => t.Id == id));
            if (existing == null)
            {
                copy.FilesFolder = string.IsNullOrEmpty(package.Path) ? null : Path.Combine(package.Path, EnvironmentFolders.Files);
                Packages.Add(copy);
                return;
            }

            existing.Package = copy.Package;
            existing.IconData = copy.IconData;
            existing.GlobalVariables = copy.GlobalVariables.Select(v =>
            {
                var kept = existing.GlobalVariables.FirstOrDefault(k => k.Is(v.Variable.Id, v.Variable.ParentId));
                if (kept == null)
                {
                    return v;
                }

                kept.Variable = v.Variable;
                kept.Filters = v.Variable.VariableFilters;
                kept.RememberValueAsDefault();
                return kept;
            }).ToList();
            if (existing.FilesFolder != null)
            {
                existing.FilesFolder = string.IsNullOrEmpty(package.Path) ? null : Path.Combine(package.Path, EnvironmentFolders.Files);
            }
        }

        /// <summary>
        /// The categories of the packages and the categories above them, as copies linked to each
        /// other.
        /// </summary>
        private void TakeCategories(BraviDor.Data.Environment environment)
        {
            var categories = new List<PackageCategory>();
            foreach (var package in Packages.Where(p => p.Package.PackageCategory != null))
            {
                foreach (var category in environment.GetPackageCategoryWithParents(package.Package.PackageCategory.Id))
                {
                    if (categories.All(c => c.Id != category.Id))
                    {
                        categories.Add(BlueprintXml.CopyCategory(category));
                    }
                }
            }

            foreach (var category in categories)
            {
                var parentId = category.ParentId;
                category.Parent = categories.FirstOrDefault(c => c.Id == parentId && c != category);
            }

            foreach (var package in Packages.Where(p => p.Package.PackageCategory != null))
            {
                package.Package.PackageCategory = categories.FirstOrDefault(c => c.Id == package.Package.PackageCategory.Id) ?? package.Package.PackageCategory;
            }

            PackageCategories = categories;
        }

        /// <summary>
        /// Drops the packages no collection installs any more, with their visible settings, links
        /// and media records, and the categories no package uses.
        /// </summary>
        private void RemoveUnused()
        {
            var used = new HashSet<Guid>(Collections.SelectMany(c => c.Packages).Select(p => p.Id));
            Packages.RemoveAll(p => !used.Contains(p.Id));
            VisibleVariableIds.RemoveAll(v => !used.Contains(v.Item2));
            SwapCollectionOverridesForVariableLinks();
            PackageMediaStorage.RemoveAll(t => !used.Contains(t.Item1));

            var categoryIds = new HashSet<Guid>();
            foreach (var package in Packages.Where(p => p.Package.PackageCategory != null))
            {
                for (var category = package.Package.PackageCategory; category != null && categoryIds.Add(category.Id); category = category.Parent ?? PackageCategories.FirstOrDefault(c => c.Id == category.ParentId && category.ParentId != Guid.Empty))
                {
                }
            }

            PackageCategories = PackageCategories.Where(c => categoryIds.Contains(c.Id)).ToList();
        }

        #endregion
    }
}
