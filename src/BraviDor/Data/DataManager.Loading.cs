/*
 * Reads an environment folder into an Environment object. The environment.xml header comes first
 * and stops the load with null if it fails. Then come categories, plugins and packages (their
 * global variables are gathered into one list), event maps, filters, templates, layers,
 * collections, computers and user-targeted layers. The order matters: packages look up categories,
 * and layers, collections and user-targeted layers look up packages. Overrides are sorted into
 * current and obsolete only at the end, once every variable and every unreadable component is
 * known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data.Entities;
using BraviDor.Data.Variables;
using BraviDor.Data.WellKnown;

namespace BraviDor.Data
{
    /// <summary>
    /// Reading an environment folder.
    /// </summary>
    public partial class DataManager
    {
        /// <summary>
        /// Reads a whole environment except private variables and action items (read on demand).
        /// Returns null when its environment.xml cannot be read.
        /// </summary>
        internal Environment LoadEnvironment(Guid environmentId, string path)
        {
            var environment = new Environment { Id = environmentId, Path = path };
            var header = TryLoadRoot(System.IO.Path.Combine(path, EnvironmentFolders.EnvironmentFile));
            // A header that cannot be loaded ends the load before any object folder is touched.
            if (header == null)
            {
                return null;
            }

            try
            {
                ObjectXml.ReadEnvironment(header, environment);
            }
            catch (Exception exception)
            {
                // A header that loads but fails to parse is recorded as corrupted, and the whole
                // environment is dropped.
                AddCorruptedFile(System.IO.Path.Combine(path, EnvironmentFolders.EnvironmentFile), exception);
                return null;
            }

            // Components whose files could not all be read: their overrides are not taken for
            // obsolete, so a damaged file never leads to overrides being deleted.
            var unreadComponents = new HashSet<Guid>();
            // Plugins and packages both add to this one list, which becomes environment.Variables.
            var variables = new List<Variable>();

            var categories = ReadObjects(path, EnvironmentFolders.Categories, ObjectXml.CategoryFromElement);
            foreach (var category in categories)
            {
                // Parents are linked only after every category is read, so file order does not
                // matter. The c != category test stops a category from being its own parent, and
                // an unknown parent id leaves Parent null.
                var parentId = category.ParentId;
                category.Parent = parentId == Guid.Empty ? null : categories.FirstOrDefault(c => c.Id == parentId && c != category);
            }

            environment.PackageCategories = SortByName(categories, c => c.Name);
            environment.Plugins = SortByName(ReadComponents(path, EnvironmentFolders.Plugins, EnvironmentFolders.PluginFile, ObjectXml.PluginFromElement, variables, unreadComponents), p => p.Name);
            // GroupBy with First keeps the first category per id in ordinal file order, so
            // duplicate ids do not make ToDictionary throw. The categories list itself stays in
            // file order, because SortByName returns a new list.
            var categoriesById = categories.GroupBy(c => c.Id).ToDictionary(g => g.Key, g => g.First());
            environment.Packages = SortByName(ReadComponents(path, EnvironmentFolders.Packages, EnvironmentFolders.PackageFile,
                e => ObjectXml.PackageFromElement(e, id => categoriesById.TryGetValue(id, out var c) ? c : null), variables, unreadComponents), p => p.Name);
            environment.Variables = variables;

            environment.EventMap = SortByName(ReadObjects(path, EnvironmentFolders.EventMaps, e =>
            {
                var eventMap = ObjectXml.EventMapFromElement(e);
                // The icon path is only built here from the id; the file is not checked for
                // existence.
                eventMap.IconPath = System.IO.Path.Combine(EnvironmentFolders.ObjectFolder(path, EnvironmentFolders.EventMaps), eventMap.Id + ".png");
                return eventMap;
            }), m => m.Name);

            var filtersFile = System.IO.Path.Combine(EnvironmentFolders.ConfigFolder(path), EnvironmentFolders.FiltersFile);
            // The filters file is optional; if it exists but cannot be read, Filters becomes an
            // empty list rather than null.
            if (System.IO.File.Exists(filtersFile))
            {
                environment.Filters = TryRead(filtersFile, ObjectXml.FiltersFromElement) ?? new List<Filter>();
            }

            environment.ActionItemTemplates = SortByName(ReadTemplates(path), t => t.Name);

            // Built from the name-sorted list, so among duplicate ids the package that sorts first
            // by name wins.
            var packagesById = environment.Packages.GroupBy(p => p.Id).ToDictionary(g => g.Key, g => g.First());
            Func<Guid, Package> findPackage = id => packagesById.TryGetValue(id, out var p) ? p : null;
            // Layers are read after packages so their package references can be resolved.
            var layers = ReadObjects(path, EnvironmentFolders.Layers, e => ObjectXml.LayerFromElement(e, findPackage));
            var layersById = layers.GroupBy(l => l.Id).ToDictionary(g => g.Key, g => g.First());
            environment.Layers = SortByName(layers, l => l.Name);

            // Collections need both lookups, so they come after layers and packages.
            var collections = ReadObjects(path, EnvironmentFolders.Collections,
                e => ObjectXml.CollectionFromElement(e, id => layersById.TryGetValue(id, out var l) ? l : null, findPackage));
            foreach (var collection in collections)
            {
                var parentId = collection.ParentId;
                collection.Parent = parentId == Guid.Empty ? null : collections.FirstOrDefault(c => c.Id == parentId && c != collection);
            }

            environment.Collections = SortByName(collections, c => c.Name);
            environment.Computers = SortByName(ReadObjects(path, EnvironmentFolders.Computers, ObjectXml.ComputerFromElement), c => c.Name);
            environment.UserTargetedLayers = SortByName(ReadObjects(path, EnvironmentFolders.UserTargetedLayers,
                e => ObjectXml.UserTargetedLayerFromElement(e, findPackage)), l => l.Name);

            // Runs last because SeparateObsolete needs the complete variable list and the full
            // unreadComponents set.
            foreach (var collection in environment.Collections)
            {
                collection.ObsoleteOverriddenVariables = SeparateObsolete(environment, collection.OverriddenVariables, Scope.Collection, collection.Id, unreadComponents);
            }

            foreach (var package in environment.Packages)
            {
                package.ObsoleteOverriddenVariables = SeparateObsolete(environment, package.OverriddenVariables, Scope.Package, package.Id, unreadComponents);
            }

            foreach (var computer in environment.Computers)
            {
                computer.ObsoleteOverriddenVariables = SeparateObsolete(environment, computer.OverriddenVariables, Scope.Computer, computer.Id, unreadComponents);
            }

            return environment;
        }

        /// <summary>
        /// Takes out of <paramref name="overrides"/> those whose variable no longer exists and
        /// gives the rest the description of their variable.
        /// </summary>
        private static List<OverriddenVariable> SeparateObsolete(Environment environment, List<OverriddenVariable> overrides, Scope scope, Guid ownerId, HashSet<Guid> unreadComponents)
        {
            var obsolete = new List<OverriddenVariable>();
            // Iterates over a copy because matching overrides are removed from the original list
            // inside the loop.
            foreach (var overridden in overrides.ToList())
            {
                overridden.Scope = scope;
                overridden.ScopeElementId = ownerId;
                // A variable is matched by both its own Id and the component that declares it.
                var variable = environment.GetGlobalVariable(overridden.Id, overridden.ParentId);
                if (variable != null)
                {
                    overridden.Describe(variable);
                }
                else if (!unreadComponents.Contains(overridden.ParentId))
                {
                    // Reached only when the variable is missing and its component was read in
                    // full. If the variable is missing but its component's files were unreadable,
                    // the override stays in place undescribed. For example, when package A's
                    // variables file fails, overrides with ParentId A are neither described nor
                    // moved.
                    overrides.Remove(overridden);
                    obsolete.Add(overridden);
                }
            }

            return obsolete;
        }

        private List<T> ReadObjects<T>(string environmentPath, string kind, Func<System.Xml.Linq.XElement, T> read) where T : class
        {
            var folder = EnvironmentFolders.ObjectFolder(environmentPath, kind);
            if (!System.IO.Directory.Exists(folder))
            {
                return new List<T>();
            }

            // Files are read in ordinal name order, so load results do not depend on the order the
            // file system lists them in.
            return System.IO.Directory.GetFiles(folder, "*" + EnvironmentFolders.XmlExtension)
                .OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => TryRead(file, read))
                .Where(item => item != null)
                .ToList();
        }

        /// <summary>
        /// Reads the packages or plugins (one folder each) and adds their global variables to
        /// <paramref name="variables"/>.
        /// </summary>
        private List<T> ReadComponents<T>(string environmentPath, string kind, string fileName, Func<System.Xml.Linq.XElement, T> read, List<Variable> variables, HashSet<Guid> unreadComponents)
            where T : Component
        {
            var components = new List<T>();
            var folder = EnvironmentFolders.ObjectFolder(environmentPath, kind);
            if (!System.IO.Directory.Exists(folder))
            {
                return components;
            }

            // Each component lives in its own subfolder, read in ordinal order for a stable
            // result.
            foreach (var componentFolder in System.IO.Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.Ordinal))
            {
                var component = ReadComponent(componentFolder, fileName, read, variables, unreadComponents);
                if (component != null)
                {
                    components.Add(component);
                }
            }

            return components;
        }

        /// <summary>
        /// Reads one package or plugin folder and adds its global variables to
        /// <paramref name="variables"/>; null when its main file cannot be read.
        /// </summary>
        private T ReadComponent<T>(string componentFolder, string fileName, Func<System.Xml.Linq.XElement, T> read, List<Variable> variables, HashSet<Guid> unreadComponents)
            where T : Component
        {
            // The component's id is unknown until its file is read, so the folder name stands in
            // for it. A folder name that is not a GUID yields Guid.Empty.
            Guid.TryParse(System.IO.Path.GetFileName(componentFolder), out var folderId);
            var component = TryRead(System.IO.Path.Combine(componentFolder, fileName), read);
            if (component == null)
            {
                // Marks the component so overrides pointing at it are not treated as obsolete.
                unreadComponents.Add(folderId);
                return null;
            }

            component.Path = componentFolder;
            var variablesFile = System.IO.Path.Combine(componentFolder, EnvironmentFolders.VariablesFile);
            // A missing variables file just means no variables; only a file that exists but cannot
            // be read marks the component as unread.
            if (System.IO.File.Exists(variablesFile))
            {
                var componentVariables = TryRead(variablesFile, VariableXml.VariablesFromElement<Variable>);
                if (componentVariables == null)
                {
                    unreadComponents.Add(component.Id);
                }
                else
                {
                    foreach (var variable in componentVariables)
                    {
                        // Setting ParentId is what lets GetGlobalVariable match an override by
                        // variable Id and component.
                        variable.ParentId = component.Id;
                        variables.Add(variable);
                    }
                }
            }

            return component;
        }

        private List<ActionItemTemplate> ReadTemplates(string environmentPath)
        {
            var templates = new List<ActionItemTemplate>();
            var folder = EnvironmentFolders.ObjectFolder(environmentPath, EnvironmentFolders.ActionTemplates);
            if (!System.IO.Directory.Exists(folder))
            {
                return templates;
            }

            foreach (var templateFolder in System.IO.Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.Ordinal))
            {
                var file = System.IO.Path.Combine(templateFolder, EnvironmentFolders.TemplateFile);
                // The template's file path is passed along to the parser as well as its XML
                // element.
                var template = TryRead(file, e => ObjectXml.TemplateFromElement(e, file));
                if (template != null)
                {
                    templates.Add(template);
                }
            }

            return templates;
        }

        private static List<T> SortByName<T>(List<T> items, Func<T, string> name)
        {
            // Null names sort as empty, so they come first. The comparison ignores case, and
            // OrderBy is stable, so equal names keep their read order.
            return items.OrderBy(item => name(item) ?? string.Empty, StringComparer.OrdinalIgnoreCase).ToList();
        }
    }
}
