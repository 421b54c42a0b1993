using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data.Types;
using BraviDor.Data.WellKnown;

namespace BraviDor.Data
{
    /// <summary>
    /// One loaded environment (the folder <see cref="Path"/> = central folder + <see cref="Id"/>):
    /// its objects, its definitions (plugins, event maps, filters, action item templates) and every
    /// global variable of its packages and plugins. The lists are replaced, not changed, when the
    /// manager adds or removes objects, so they can be enumerated while that happens.
    /// </summary>
    public class Environment
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public string Path { get; set; }

        public AMVersion Version { get; set; } = new AMVersion(1, 0, 0, 0);

        public List<Collection> Collections { get; set; } = new List<Collection>();

        public List<Computer> Computers { get; set; } = new List<Computer>();

        public List<Package> Packages { get; set; } = new List<Package>();

        public List<PackageCategory> PackageCategories { get; set; } = new List<PackageCategory>();

        public List<Layer> Layers { get; set; } = new List<Layer>();

        public List<Plugin> Plugins { get; set; } = new List<Plugin>();

        /// <summary>
        /// The global variables of all packages and plugins (<see cref="Variable.ParentId"/> is the
        /// owner).
        /// </summary>
        public List<Variable> Variables { get; set; } = new List<Variable>();

        public List<UserTargetedLayer> UserTargetedLayers { get; set; } = new List<UserTargetedLayer>();

        public List<Filter> Filters { get; set; } = new List<Filter>();

        /// <summary>
        /// The collection types.
        /// </summary>
        public List<EventMap> EventMap { get; set; } = new List<EventMap>();

        public List<ActionItemTemplate> ActionItemTemplates { get; set; } = new List<ActionItemTemplate>();

        /// <summary>
        /// The package or plugin with this id, or null.
        /// </summary>
        public Component GetComponent(Guid id)
        {
            return (Component)Packages.FirstOrDefault(p => p.Id == id) ?? Plugins.FirstOrDefault(p => p.Id == id);
        }

        /// <summary>
        /// The computers of a collection; Guid.Empty gives the computers of no collection.
        /// </summary>
        public List<Computer> GetComputers(Guid collectionId)
        {
            return Computers.Where(c => c.CollectionId == collectionId).ToList();
        }

        /// <summary>
        /// The collection of the computer with this name (any case), or Guid.Empty.
        /// </summary>
        public Guid GetComputerCollectionId(string computerName)
        {
            var computer = Computers.FirstOrDefault(c => string.Equals(c.Name, computerName, StringComparison.OrdinalIgnoreCase));
            return computer?.CollectionId ?? Guid.Empty;
        }

        /// <summary>
        /// The service account (the Active Directory plugin's credentials) in force for a
        /// collection, or for the collection of a computer when a computer's id is given; null
        /// when none is set.
        /// </summary>
        public Credentials GetServiceAccount(Guid collectionId)
        {
            var computer = Computers.FirstOrDefault(c => c.Id == collectionId);
            var id = computer?.CollectionId ?? collectionId;
            var variable = GetVariable(
                AM.Data.WellKnown.WellKnown.Plugins.ActiveDirectory.ServiceAccountVariable.Id,
                AM.Data.WellKnown.WellKnown.Plugins.ActiveDirectory.Id,
                Scope.Collection,
                id);
            return variable?.Value as Credentials;
        }

        /// <summary>
        /// The definition of a variable: the global one, else a private one of the owner (private
        /// ones only once read); null when there is none.
        /// </summary>
        public Variable GetVariable(Guid id, Guid parentId)
        {
            return GetGlobalVariable(id, parentId)
                ?? GetComponent(parentId)?.PrivateVariables.FirstOrDefault(v => v.Id == id && v.ParentId == parentId);
        }

        /// <summary>
        /// The value of a global variable in force for one collection, package or computer: its
        /// override there, else the global variable; null when neither exists.
        /// </summary>
        public IVariable GetVariable(Guid id, Guid parentId, Scope scope, Guid scopeElementId)
        {
            var overrides = GetOverrides(scope, scopeElementId);
            var overridden = overrides?.FirstOrDefault(v => v.Id == id && v.ParentId == parentId);
            return (IVariable)overridden ?? GetGlobalVariable(id, parentId);
        }

        public Variable GetGlobalVariable(Guid id, Guid parentId)
        {
            return Variables.FirstOrDefault(v => v.Id == id && v.ParentId == parentId);
        }

        public List<Variable> GetGlobalVariables(Guid parentId)
        {
            return Variables.Where(v => v.ParentId == parentId).ToList();
        }

        /// <summary>
        /// Every global variable, each replaced by its override where one applies: a computer's
        /// override first, then a collection's, then a package's (the package argument may also be
        /// a plugin, which has no overrides). The layer and user-targeted layer have none either.
        /// </summary>
        public List<IVariable> GetVariables(Guid collectionId = default, Guid layerId = default, Guid packageId = default, Guid computerId = default, Guid userTargetedLayerId = default)
        {
            var computerOverrides = GetOverrides(Scope.Computer, computerId);
            var collectionOverrides = GetOverrides(Scope.Collection, collectionId);
            var packageOverrides = GetOverrides(Scope.Package, packageId);

            var result = new List<IVariable>();
            foreach (var variable in Variables)
            {
                IVariable effective = Find(computerOverrides, variable) ?? Find(collectionOverrides, variable) ?? Find(packageOverrides, variable);
                result.Add(effective ?? variable);
            }

            return result;
        }

        /// <summary>
        /// With an action item: the item's parameters; otherwise as the other overload.
        /// </summary>
        public List<IVariable> GetVariables(Guid? collectionId, Guid? layerId, Guid? packageId, ActionItem actionItem)
        {
            if (actionItem != null)
            {
                return actionItem.Variables.Cast<IVariable>().ToList();
            }

            return GetVariables(collectionId ?? Guid.Empty, layerId ?? Guid.Empty, packageId ?? Guid.Empty);
        }

        /// <summary>
        /// Where an imported file is stored, or null when nothing is imported.
        /// </summary>
        public string GetImportedFilePath(ImportedFile file)
        {
            return GetImportedPath(file);
        }

        /// <summary>
        /// Where an imported folder is stored, or null when nothing is imported.
        /// </summary>
        public string GetImportedFolderPath(ImportedFolder folder)
        {
            return GetImportedPath(folder);
        }

        /// <summary>
        /// The category and its parents, the top-level one first.
        /// </summary>
        public List<PackageCategory> GetPackageCategoryWithParents(Guid id)
        {
            var chain = new List<PackageCategory>();
            var category = PackageCategories.FirstOrDefault(c => c.Id == id);
            while (category != null && !chain.Contains(category))
            {
                chain.Insert(0, category);
                var parentId = category.ParentId;
                category = category.Parent ?? PackageCategories.FirstOrDefault(c => c.Id == parentId && parentId != Guid.Empty);
            }

            return chain;
        }

        /// <summary>
        /// The folder holding the imported files of a package or plugin; for Guid.Empty the
        /// environment's configuration folder.
        /// </summary>
        internal string GetFilesFolder(Guid componentId)
        {
            if (componentId == Guid.Empty)
            {
                return EnvironmentFolders.ConfigFolder(Path);
            }

            var plugin = Plugins.FirstOrDefault(p => p.Id == componentId);
            return System.IO.Path.Combine(plugin?.Path ?? EnvironmentFolders.PackageFolder(Path, componentId), EnvironmentFolders.Files);
        }

        internal List<OverriddenVariable> GetOverrides(Scope scope, Guid scopeElementId)
        {
            if (scopeElementId == Guid.Empty)
            {
                return null;
            }

            switch (scope)
            {
                case Scope.Collection:
                case Scope.Collections:
                    return Collections.FirstOrDefault(c => c.Id == scopeElementId)?.OverriddenVariables;
                case Scope.Package:
                case Scope.PackageComponentValue:
                    return Packages.FirstOrDefault(p => p.Id == scopeElementId)?.OverriddenVariables;
                case Scope.Computer:
                    return Computers.FirstOrDefault(c => c.Id == scopeElementId)?.OverriddenVariables;
                default:
                    return null;
            }
        }

        private static OverriddenVariable Find(List<OverriddenVariable> overrides, Variable variable)
        {
            return overrides?.FirstOrDefault(v => v.Id == variable.Id && v.ParentId == variable.ParentId);
        }

        private string GetImportedPath(ImportedFileSystemObject imported)
        {
            if (imported == null || string.IsNullOrEmpty(imported.Name))
            {
                return null;
            }

            return System.IO.Path.Combine(GetFilesFolder(imported.PackageGuid), imported.Name);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
