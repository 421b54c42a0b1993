using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data.Entities;
using BraviDor.Data.Exceptions;
using BraviDor.Data.Types;
using BraviDor.Data.Utilities;
using BraviDor.Data.WellKnown;

namespace BraviDor.Data
{
    /// <summary>
    /// Action sets and action items of packages: a folder per set under the package's actions
    /// folder, with set.xml and one file per item.
    /// </summary>
    public partial class DataManager
    {
        /// <summary>
        /// Reads the action sets and items of a package (or plugin) into
        /// <see cref="Component.ActionSets"/>, once per loaded environment. Unreadable files are
        /// listed as corrupted and left out.
        /// </summary>
        public void ReadActionItems(Guid packageId)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                var component = environment.GetComponent(packageId);
                if (component == null || component.ActionSetsLoaded)
                {
                    return;
                }

                var sets = new List<ActionSet>();
                var actionsFolder = System.IO.Path.Combine(component.Path, EnvironmentFolders.Actions);
                if (System.IO.Directory.Exists(actionsFolder))
                {
                    var templates = environment.ActionItemTemplates.GroupBy(t => t.Id).ToDictionary(g => g.Key, g => g.First());
                    foreach (var setFolder in System.IO.Directory.GetDirectories(actionsFolder).OrderBy(d => d, StringComparer.Ordinal))
                    {
                        var set = TryRead(System.IO.Path.Combine(setFolder, EnvironmentFolders.ActionSetFile), ObjectXml.ActionSetFromElement);
                        if (set == null)
                        {
                            continue;
                        }

                        foreach (var itemFile in System.IO.Directory.GetFiles(setFolder, "*" + EnvironmentFolders.XmlExtension)
                                     .Where(f => !string.Equals(System.IO.Path.GetFileName(f), EnvironmentFolders.ActionSetFile, StringComparison.OrdinalIgnoreCase))
                                     .OrderBy(f => f, StringComparer.Ordinal))
                        {
                            var item = TryRead(itemFile, e => ObjectXml.ActionItemFromElement(e, id => templates.TryGetValue(id, out var t) ? t : null));
                            if (item != null)
                            {
                                item.ActionSetId = set.Id;
                                foreach (var variable in item.Variables)
                                {
                                    variable.ParentId = component.Id;
                                }

                                set.ActionItems.Add(item);
                            }
                        }

                        set.ActionItems = set.ActionItems.OrderBy(i => i.OrderNumber).ToList();
                        sets.Add(set);
                    }
                }

                component.ActionSets = sets.OrderBy(s => s.OrderNumber).ToList();
                component.ActionSetsLoaded = true;
            }
        }

        /// <summary>
        /// Writes all action sets and items of a package again in the current format.
        /// </summary>
        public void SaveActionItems(Guid packageId)
        {
            lock (_sync)
            {
                var package = GetPackage(packageId);
                ReadActionItems(packageId);
                WriteActionSets(package);
                foreach (var item in package.ActionSets.SelectMany(s => s.ActionItems))
                {
                    WriteActionItem(package, item);
                }

                package.ContainsOldFormatActionItems = false;
            }
        }

        /// <summary>
        /// Stores a new action item in its set (<see cref="ActionItem.ActionSetId"/>), which must
        /// be one of the package's sets.
        /// </summary>
        public void AddActionItem(Guid packageId, ActionItem item)
        {
            lock (_sync)
            {
                var package = GetPackage(packageId);
                var set = package.GetActionSet(item.ActionSetId)
                    ?? throw new ObjectNotFoundException($"The action set {item.ActionSetId} is not part of {package.Name}.");
                if (!set.ActionItems.Contains(item))
                {
                    set.ActionItems = Replacing(set.ActionItems, i => i.Id == item.Id, item);
                }

                WriteActionSet(package, set);
                WriteActionItem(package, item);
            }
        }

        /// <summary>
        /// Stores one action item as it is in memory.
        /// </summary>
        public void SaveActionItem(Guid packageId, Guid actionSetId, Guid actionItemId)
        {
            lock (_sync)
            {
                var package = GetPackage(packageId);
                var item = package.GetActionItem(actionSetId, actionItemId)
                    ?? throw new ObjectNotFoundException($"The action item {actionItemId} is not part of {package.Name}.");
                WriteActionItem(package, item);
            }
        }

        /// <summary>
        /// Removes the file of an action item (the caller has taken it out of its set already).
        /// </summary>
        public void DeleteActionItem(Guid packageId, Guid actionSetId, Guid actionItemId)
        {
            lock (_sync)
            {
                var package = GetPackage(packageId);
                var set = package.GetActionSet(actionSetId);
                if (set != null)
                {
                    set.ActionItems = Without(set.ActionItems, i => i.Id == actionItemId);
                }

                DeleteFile(EnvironmentFolders.ActionItemFile(package.Path, actionSetId, actionItemId));
            }
        }

        /// <summary>
        /// Removes the files and folders that the item's parameters imported.
        /// </summary>
        public void DeleteActionItemFiles(ActionItem item)
        {
            foreach (var variable in item.Variables)
            {
                switch (variable.Value)
                {
                    case ImportedFile file:
                        DeleteImportedFile(file);
                        break;
                    case ImportedFolder folder:
                        DeleteImportedFolder(folder);
                        break;
                }
            }
        }

        /// <summary>
        /// After an item was copied into another package: copies every file or folder its
        /// parameters imported into that package and points the parameters at the copies.
        /// </summary>
        public void ReplaceImportedVariables(ActionItem item, Guid packageId)
        {
            var environment = RequireEnvironment();
            foreach (var variable in item.Variables)
            {
                switch (variable.Value)
                {
                    case ImportedFile file when file.Id != Guid.Empty:
                        var filePath = environment.GetImportedFilePath(file);
                        if (filePath != null && System.IO.File.Exists(filePath))
                        {
                            variable.Value = ImportFile(filePath, file.ExtensionFilter, packageId, OriginalName(file.Name, file.Id));
                        }

                        break;
                    case ImportedFolder folder when folder.Id != Guid.Empty:
                        var folderPath = environment.GetImportedFolderPath(folder);
                        if (folderPath != null && System.IO.Directory.Exists(folderPath))
                        {
                            variable.Value = ImportFolder(folderPath, packageId, OriginalName(folder.Name, folder.Id));
                        }

                        break;
                }
            }
        }

        private Package GetPackage(Guid packageId)
        {
            return RequireEnvironment().Packages.FirstOrDefault(p => p.Id == packageId)
                ?? throw new ObjectNotFoundException($"There is no package with id {packageId}.");
        }

        /// <summary>
        /// Writes set.xml of every action set and removes the folders of sets that are gone.
        /// </summary>
        private static void WriteActionSets(Component component)
        {
            var actionsFolder = System.IO.Path.Combine(component.Path, EnvironmentFolders.Actions);
            var setIds = new HashSet<string>(component.ActionSets.Select(s => s.Id.ToString()), StringComparer.OrdinalIgnoreCase);
            if (System.IO.Directory.Exists(actionsFolder))
            {
                foreach (var folder in System.IO.Directory.GetDirectories(actionsFolder).Where(f => !setIds.Contains(System.IO.Path.GetFileName(f))))
                {
                    System.IO.Directory.Delete(folder, true);
                }
            }

            foreach (var set in component.ActionSets)
            {
                WriteActionSet(component, set);
            }
        }

        private static void WriteActionSet(Component component, ActionSet set)
        {
            XmlFiles.Save(System.IO.Path.Combine(EnvironmentFolders.ActionSetFolder(component.Path, set.Id), EnvironmentFolders.ActionSetFile), ObjectXml.ActionSetToElement(set));
        }

        /// <summary>
        /// Writes an item into the folder of its set; the same item left in another set (the item
        /// was moved) is removed, from that set and its folder.
        /// </summary>
        private static void WriteActionItem(Component component, ActionItem item)
        {
            foreach (var set in component.ActionSets.Where(s => s.Id != item.ActionSetId && s.ActionItems.Any(i => i.Id == item.Id)))
            {
                set.ActionItems = Without(set.ActionItems, i => i.Id == item.Id);
            }

            var file = EnvironmentFolders.ActionItemFile(component.Path, item.ActionSetId, item.Id);
            XmlFiles.Save(file, ObjectXml.ActionItemToElement(item));
            var actionsFolder = System.IO.Path.Combine(component.Path, EnvironmentFolders.Actions);
            foreach (var setFolder in System.IO.Directory.GetDirectories(actionsFolder))
            {
                var other = System.IO.Path.Combine(setFolder, item.Id + EnvironmentFolders.XmlExtension);
                if (!string.Equals(other, file, StringComparison.Ordinal))
                {
                    DeleteFile(other);
                }
            }
        }
    }
}
