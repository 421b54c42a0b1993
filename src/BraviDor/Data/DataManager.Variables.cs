/*
 * Keeps package and plugin variables, and the overrides held by collections, packages and
 * computers, in step between the loaded environment and their XML files. Most public change
 * methods take the _sync lock, get the environment from RequireEnvironment, build a new list with
 * Replacing or Without, and then write the affected file. Global variables live in one shared list
 * on the environment and are filtered per component when written. Private variables live on each
 * component and are read lazily, once. A variable is identified by its Id together with its
 * ParentId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data.Exceptions;
using BraviDor.Data.Utilities;
using BraviDor.Data.Variables;
using BraviDor.Data.WellKnown;

namespace BraviDor.Data
{
    /// <summary>
    /// Settings: global and private variables of packages and plugins, and overrides.
    /// </summary>
    public partial class DataManager
    {
        /// <summary>
        /// Reads the private variables of a package or plugin into
        /// <see cref="Component.PrivateVariables"/>, once per loaded environment.
        /// </summary>
        public void ReadPrivateVariables(Guid componentId)
        {
            lock (_sync)
            {
                var component = RequireEnvironment().GetComponent(componentId);
                // An unknown component or one already loaded returns at once, so later calls never
                // reread the file over in-memory edits.
                if (component == null || component.PrivateVariablesLoaded)
                {
                    return;
                }

                var file = System.IO.Path.Combine(component.Path, EnvironmentFolders.PrivateVariablesFile);
                // A missing file counts as an empty private list and is marked loaded, so a later
                // save creates the file.
                if (!System.IO.File.Exists(file))
                {
                    component.PrivateVariables = new List<Variable>();
                    component.PrivateVariablesLoaded = true;
                    return;
                }

                // If TryRead yields null, the loaded flag stays false, and
                // EnsurePrivateVariablesRead will then refuse to overwrite the file.
                var variables = TryRead(file, VariableXml.VariablesFromElement<Variable>);
                if (variables != null)
                {
                    foreach (var variable in variables)
                    {
                        // Stamping the component id as ParentId lets SameVariable match these
                        // entries against variables that name this component.
                        variable.ParentId = componentId;
                    }

                    component.PrivateVariables = variables;
                    component.PrivateVariablesLoaded = true;
                }
            }
        }

        /// <summary>
        /// Stores a variable where it belongs: a parameter of an action item with its item, a
        /// private variable (<see cref="VariableScope.Private"/>) in its component's private
        /// variables, any other in the global variables of its component. A variable not stored
        /// yet is added; one with the same id and owner is replaced by it.
        /// </summary>
        public void SaveVariable(Variable variable)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                // Action item parameters are written with their item's file, not with a variables
                // file.
                if (variable is ActionItemVariable)
                {
                    SaveActionItemVariable(environment, variable);
                    return;
                }

                var component = environment.GetComponent(variable.ParentId)
                    ?? throw new ObjectNotFoundException($"There is no package or plugin with id {variable.ParentId}.");

                // Membership in the global list wins. A variable already global stays global even
                // when its scope says Private. Otherwise, a Private scope or an existing private
                // entry sends it to the private list, and anything else becomes a new global.
                var isGlobal = environment.Variables.Any(v => SameVariable(v, variable));
                var isPrivate = !isGlobal && (variable.VariableScope == VariableScope.Private
                    || component.PrivateVariables.Any(v => SameVariable(v, variable)));
                if (isPrivate)
                {
                    // Reading first keeps the private variables from the file, because writing an
                    // unread list would drop them.
                    EnsurePrivateVariablesRead(component);
                    component.PrivateVariables = Replacing(component.PrivateVariables, v => SameVariable(v, variable), variable);
                    WritePrivateVariables(component);
                }
                else
                {
                    environment.Variables = Replacing(environment.Variables, v => SameVariable(v, variable), variable);
                    // Each component's variables file holds only its own globals, which
                    // GetGlobalVariables picks out of the shared list.
                    WriteVariables(component.Path, environment.GetGlobalVariables(component.Id));
                }
            }
        }

        /// <summary>
        /// Removes a global or private variable of a package or plugin.
        /// </summary>
        public void DeleteVariable(Variable variable)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                var component = environment.GetComponent(variable.ParentId);
                if (component == null)
                {
                    return;
                }

                // The variable is removed from whichever list holds it. Each file is rewritten
                // only when its own list changed.
                if (environment.Variables.Any(v => SameVariable(v, variable)))
                {
                    environment.Variables = Without(environment.Variables, v => SameVariable(v, variable));
                    WriteVariables(component.Path, environment.GetGlobalVariables(component.Id));
                }

                if (component.PrivateVariables.Any(v => SameVariable(v, variable)))
                {
                    component.PrivateVariables = Without(component.PrivateVariables, v => SameVariable(v, variable));
                    WritePrivateVariables(component);
                }
            }
        }

        /// <summary>
        /// Stores an override with the collection, package or computer named by its
        /// <see cref="OverriddenVariable.Scope"/> and <see cref="OverriddenVariable.ScopeElementId"/>;
        /// it replaces the owner's override of the same variable, or is added.
        /// </summary>
        public void SaveOverride(OverriddenVariable overridden)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                // The owner must already exist. A missing owner throws rather than being created.
                if (environment.GetOverrides(overridden.Scope, overridden.ScopeElementId) == null)
                {
                    throw new ObjectNotFoundException($"There is no {overridden.Scope} with id {overridden.ScopeElementId} to hold the override.");
                }

                // An override counts as the same when both Id and ParentId match, so overrides of
                // equal ids from different components stay apart.
                ReplaceOverrides(environment, overridden.Scope, overridden.ScopeElementId,
                    overrides => Replacing(overrides, v => v.Id == overridden.Id && v.ParentId == overridden.ParentId, overridden));
            }
        }

        /// <summary>
        /// Removes the owner's override of the variable the given override is for.
        /// </summary>
        public void DeleteOverride(OverriddenVariable overridden)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                // With no owner there is nothing to delete, so this returns without writing.
                if (environment.GetOverrides(overridden.Scope, overridden.ScopeElementId) == null)
                {
                    return;
                }

                ReplaceOverrides(environment, overridden.Scope, overridden.ScopeElementId,
                    overrides => Without(overrides, v => v.Id == overridden.Id && v.ParentId == overridden.ParentId));
            }
        }

        /// <summary>
        /// Moves a variable of a package or plugin between its private variables and the global
        /// variables, and rewrites both files.
        /// </summary>
        public void ChangeVariableGlobality(Guid variableId, Guid parentId, bool global)
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                var component = environment.GetComponent(parentId)
                    ?? throw new ObjectNotFoundException($"There is no package or plugin with id {parentId}.");
                // Reading first means the private file rewritten at the end keeps the variables it
                // already held.
                EnsurePrivateVariablesRead(component);

                if (global)
                {
                    var variable = component.PrivateVariables.FirstOrDefault(v => v.Id == variableId);
                    if (variable == null)
                    {
                        return;
                    }

                    // The new scope follows the component type: a plugin's variable gets Plugin,
                    // and any other component's gets Global.
                    variable.VariableScope = component.ComponentType == ComponentType.Plugin ? VariableScope.Plugin : VariableScope.Global;
                    // Removal is by reference to the entry just found.
                    component.PrivateVariables = Without(component.PrivateVariables, v => v == variable);
                    // Replacing swaps out a global entry with the same Id and ParentId, if one
                    // exists, instead of adding a second one.
                    environment.Variables = Replacing(environment.Variables, v => SameVariable(v, variable), variable);
                }
                else
                {
                    // The variable is looked up by its id under this parent only.
                    var variable = environment.GetGlobalVariable(variableId, parentId);
                    if (variable == null)
                    {
                        return;
                    }

                    variable.VariableScope = VariableScope.Private;
                    environment.Variables = Without(environment.Variables, v => v == variable);
                    component.PrivateVariables = Replacing(component.PrivateVariables, v => SameVariable(v, variable), variable);
                }

                // Both files are rewritten because the variable left one list and joined the
                // other. The early returns above leave both files untouched.
                WritePrivateVariables(component);
                WriteVariables(component.Path, environment.GetGlobalVariables(component.Id));
            }
        }

        /// <summary>
        /// The packages of a collection (its own and those of its layers) that have global
        /// variables.
        /// </summary>
        public List<Package> GetPackagesWithGlobalVariables(Collection collection)
        {
            // This takes no lock. It only reads the shared global list and the collection's
            // packages.
            var environment = RequireEnvironment();
            // These are the ids of every component that owns at least one global variable.
            var owners = new HashSet<Guid>(environment.Variables.Select(v => v.ParentId));
            // Packages come from the collection itself and from each layer that is set, and null
            // entries are dropped. Distinct removes a package listed both directly and in a layer.
            // For example, A directly, plus A and b in a layer, with both owning globals, gives A,
            // b, sorted by name ignoring case.
            return collection.Packages.Select(p => p.Package)
                .Concat(collection.Layers.Where(l => l.Layer != null).SelectMany(l => l.Layer.Packages.Select(p => p.Package)))
                .Where(p => p != null && owners.Contains(p.Id))
                .Distinct()
                .OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Identity is the pair of variable id and owner id, so the same Id under two components
        /// means two different variables.
        /// </summary>
        private static bool SameVariable(Variable a, Variable b)
        {
            return a.Id == b.Id && a.ParentId == b.ParentId;
        }

        /// <summary>
        /// ReadPrivateVariables does not report a failed read, so the loaded flag is checked here.
        /// This stops a write that would replace the unread file with a partial list.
        /// </summary>
        private void EnsurePrivateVariablesRead(Component component)
        {
            ReadPrivateVariables(component.Id);
            if (!component.PrivateVariablesLoaded)
            {
                throw new InvalidOperationException($"The private variables of {component.Name} could not be read, so they are not overwritten.");
            }
        }

        private void SaveActionItemVariable(Environment environment, Variable variable)
        {
            var package = environment.GetComponent(variable.ParentId) as Package
                ?? throw new ObjectNotFoundException($"There is no package with id {variable.ParentId}.");
            // This searches every action item of every action set for the one whose Variables
            // contains this instance. If no item holds it, nothing is written.
            var item = package.ActionSets.SelectMany(s => s.ActionItems).FirstOrDefault(i => i.Variables.Contains(variable));
            if (item != null)
            {
                WriteActionItem(package, item);
            }
        }

        /// <summary>
        /// Gives the owner of overrides (a collection, package or computer) a changed list of
        /// overrides and writes its file.
        /// </summary>
        private void ReplaceOverrides(Environment environment, Scope scope, Guid ownerId, Func<List<OverriddenVariable>, List<OverriddenVariable>> change)
        {
            // Collection and Collections both address a collection, and Package and
            // PackageComponentValue both address a package. Any other scope changes and writes
            // nothing. First throws when no owner has the id, which is why the callers check
            // GetOverrides beforehand.
            switch (scope)
            {
                case Scope.Collection:
                case Scope.Collections:
                    var collection = environment.Collections.First(c => c.Id == ownerId);
                    collection.OverriddenVariables = change(collection.OverriddenVariables);
                    WriteCollection(collection);
                    break;
                case Scope.Package:
                case Scope.PackageComponentValue:
                    var package = environment.Packages.First(p => p.Id == ownerId);
                    package.OverriddenVariables = change(package.OverriddenVariables);
                    WritePackage(package);
                    break;
                case Scope.Computer:
                    var computer = environment.Computers.First(c => c.Id == ownerId);
                    computer.OverriddenVariables = change(computer.OverriddenVariables);
                    WriteComputer(computer);
                    break;
            }
        }

        private static void WriteVariables(string componentFolder, IEnumerable<Variable> variables)
        {
            // The whole list is saved under a Variables root element, replacing the file's
            // previous contents.
            XmlFiles.Save(System.IO.Path.Combine(componentFolder, EnvironmentFolders.VariablesFile), VariableXml.VariablesToElement("Variables", variables));
        }

        private static void WritePrivateVariables(Component component)
        {
            // This writes the component's in-memory private list as it stands.
            XmlFiles.Save(System.IO.Path.Combine(component.Path, EnvironmentFolders.PrivateVariablesFile), VariableXml.VariablesToElement("Variables", component.PrivateVariables));
        }
    }
}
