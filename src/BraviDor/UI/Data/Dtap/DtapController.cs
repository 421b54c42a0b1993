using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BraviDor.Data;
using BraviDor.Data.Entities;
using BraviDor.Data.Factories;
using BraviDor.Data.Utilities;
using BraviDor.Data.Variables;
using BraviDor.Data.WellKnown;

namespace BraviDor.UI.Data.Dtap
{
    /// <summary>
    /// Sends packages, layers and collections from the current environment to another
    /// environment under the same central folder (development, test, acceptance, production).
    /// The controller reads its own copy of the current environment, so a wizard may change the
    /// objects (untick children, set values for the target) without touching what the console
    /// shows; inserting writes those objects into the target environment's folder, where they
    /// replace the objects with the same ids.
    /// </summary>
    public class DtapController
    {
        /// <summary>
        /// The promotion chains, in the central folder: &lt;DtapChains&gt; with a
        /// &lt;Chain Name="..."&gt; per chain and a &lt;Member EnvironmentId="..."/&gt; per
        /// environment, in promotion order.
        /// </summary>
        public const string ChainsFileName = "dtap.xml";

        private readonly object _sync = new object();
        private readonly DataManager _currentManager;
        private readonly HashSet<Guid> _insertedPackages = new HashSet<Guid>();
        private DataManager _nextManager;
        private Guid _nextEnvironmentId;

        public DtapController()
        {
            var current = UIDataController.Controller.Environment ?? throw new InvalidOperationException("No environment is loaded.");
            _currentManager = new DataManager();
            _currentManager.ReadEnvironment(current.Id);
            CurrentEnvironment = _currentManager.Environment ?? throw new InvalidOperationException($"The environment '{current.Name}' could not be read.");
            AvailableEnvironments = ReadAvailableEnvironments(CurrentEnvironment.Id);
        }

        /// <summary>
        /// The controller's own copy of the current environment.
        /// </summary>
        public BraviDor.Data.Environment CurrentEnvironment { get; set; }

        /// <summary>
        /// The environments objects can be sent to: the other members of the current
        /// environment's chain, or every other environment when it belongs to none. Only their
        /// id, name, version and folder are read.
        /// </summary>
        public List<BraviDor.Data.Environment> AvailableEnvironments { get; set; }

        /// <summary>
        /// The target environment, read by <see cref="ReadNextEnvironment"/>.
        /// </summary>
        public BraviDor.Data.Environment NextEnvironment { get; set; }

        public Guid NextEnvironmentId
        {
            get { return _nextEnvironmentId; }
            set
            {
                if (value != _nextEnvironmentId)
                {
                    _nextEnvironmentId = value;
                    NextEnvironment = null;
                    _nextManager = null;
                    _insertedPackages.Clear();
                }
            }
        }

        /// <summary>
        /// The chain the environment belongs to, or null.
        /// </summary>
        public DtapChain GetDtapChain(Guid environmentId)
        {
            return ReadChains().FirstOrDefault(c => c.EnvironmentIds.Contains(environmentId));
        }

        /// <summary>
        /// Reads the target environment, unless it is read already.
        /// </summary>
        public void ReadNextEnvironment()
        {
            // Pages read it from worker threads, so only one of them reads it.
            lock (_sync)
            {
                if (NextEnvironmentId == Guid.Empty || (NextEnvironment != null && NextEnvironment.Id == NextEnvironmentId))
                {
                    return;
                }

                var manager = new DataManager();
                manager.ReadEnvironment(NextEnvironmentId);
                _nextManager = manager;
                NextEnvironment = manager.Environment;
            }
        }

        public void ReadCurrentPrivateVariables(Guid packageId)
        {
            _currentManager.ReadPrivateVariables(packageId);
        }

        public void ReadCurrentPrivateVariables(IEnumerable<Guid> packageIds)
        {
            foreach (var packageId in packageIds)
            {
                _currentManager.ReadPrivateVariables(packageId);
            }
        }

        /// <summary>
        /// Gives every variable that the target environment has too (same id and owner) the
        /// target's value and filtered values, so sending keeps what the target has set.
        /// </summary>
        public void ReplaceVariablesFromNextEnv(List<Variable> variables)
        {
            ReadNextEnvironment();
            if (NextEnvironment == null)
            {
                return;
            }

            foreach (var variable in variables)
            {
                var target = NextEnvironment.GetGlobalVariable(variable.Id, variable.ParentId) ?? FindNextPrivateVariable(variable);
                if (target == null)
                {
                    continue;
                }

                variable.Value = VariableValues.Clone(target.Value);
                variable.VariableFilters = (target.VariableFilters ?? new List<VariableFilter>())
                    .Select(f => new VariableFilter(variable, f.FilterExpression, VariableValues.Clone(f.Value), f.Priority))
                    .ToList();
            }
        }

        /// <summary>
        /// A child collection goes to the top of the target when its parent is not there.
        /// </summary>
        public bool ShouldChildCollectionBeExportedAsRoot(Collection collection)
        {
            if (collection == null || collection.ParentId == Guid.Empty)
            {
                return false;
            }

            ReadNextEnvironment();
            return NextEnvironment != null && NextEnvironment.Collections.All(c => c.Id != collection.ParentId);
        }

        /// <summary>
        /// Writes the package into the target: its settings, private settings, action sets and
        /// items, imported files and icon, and its category when the target lacks it. A package
        /// is sent once per controller.
        /// </summary>
        public void InsertPackage(Package package)
        {
            var next = RequireNext();
            if (!_insertedPackages.Add(package.Id))
            {
                return;
            }

            _currentManager.ReadPrivateVariables(package.Id);
            _currentManager.ReadActionItems(package.Id);
            var sourceFolder = package.Path;
            var globals = CurrentEnvironment.GetGlobalVariables(package.Id);

            InsertCategory(package.PackageCategory);

            var existing = NextEnvironment.Packages.FirstOrDefault(p => p.Id == package.Id);
            // The checks of EditPackage are made first, so nothing of the target is removed
            // when the package cannot be written.
            if (existing != null)
            {
                next.TryLockConditions(existing);
            }

            DataManager.CheckPackageNameIsFree(NextEnvironment, package, $"The environment {NextEnvironment.Name} has another package named '{package.Name}'.");

            // Action sets, items and imported files are written anew, so none of the target's
            // stay behind.
            PackageTransfer.Write(next, package, globals, true);
            CopyPackageFiles(sourceFolder, package.Path);
        }

        /// <summary>
        /// Writes the layer into the target; its packages must have been sent first.
        /// </summary>
        public void InsertLayer(Layer layer)
        {
            RequireNext().EditLayer(layer);
        }

        /// <summary>
        /// Writes the collection (with its overrides) into the target, at the top when its parent
        /// is not there; its layers and packages must have been sent first.
        /// </summary>
        public void InsertCollection(Collection collection)
        {
            var next = RequireNext();
            if (ShouldChildCollectionBeExportedAsRoot(collection))
            {
                collection.Parent = null;
                collection.ParentId = Guid.Empty;
            }

            next.EditCollection(collection);
        }

        /// <summary>
        /// Records the transfer in the auditing of both environments.
        /// </summary>
        public void LeaveAuditingRecord(Guid id, string name, string objectType)
        {
            _currentManager.AddAuditingRecord(id, name, objectType, $"sent to environment {NextEnvironment?.Name}");
            _nextManager?.AddAuditingRecord(id, name, objectType, $"received from environment {CurrentEnvironment.Name}");
        }

        private DataManager RequireNext()
        {
            ReadNextEnvironment();
            return _nextManager ?? throw new InvalidOperationException("No target environment is selected.");
        }

        private Variable FindNextPrivateVariable(Variable variable)
        {
            var component = NextEnvironment.GetComponent(variable.ParentId);
            if (component == null)
            {
                return null;
            }

            _nextManager.ReadPrivateVariables(component.Id);
            return component.PrivateVariables.FirstOrDefault(v => v.Id == variable.Id && v.ParentId == variable.ParentId);
        }

        /// <summary>
        /// Adds the category, and the categories above it, to the target when it lacks them.
        /// </summary>
        private void InsertCategory(PackageCategory category)
        {
            var chain = new List<PackageCategory>();
            for (var current = category; current != null && !chain.Contains(current); current = current.Parent ?? CurrentEnvironment.PackageCategories.FirstOrDefault(c => c.Id == current.ParentId && current.ParentId != Guid.Empty))
            {
                chain.Insert(0, current);
            }

            foreach (var item in chain.Where(c => NextEnvironment.PackageCategories.All(n => n.Id != c.Id)))
            {
                _nextManager.UpsertPackageCategory(new PackageCategory { Id = item.Id, Name = item.Name, ParentId = item.ParentId });
            }
        }

        private static void CopyPackageFiles(string sourceFolder, string targetFolder)
        {
            if (string.IsNullOrEmpty(sourceFolder) || string.Equals(Path.GetFullPath(sourceFolder), Path.GetFullPath(targetFolder), StringComparison.Ordinal))
            {
                return;
            }

            var targetFiles = Path.Combine(targetFolder, EnvironmentFolders.Files);
            PackageTransfer.DeleteFolder(targetFiles);
            Copies.CopyFolder(Path.Combine(sourceFolder, EnvironmentFolders.Files), targetFiles);

            var sourceIcon = Path.Combine(sourceFolder, Component.IconFileName);
            var targetIcon = Path.Combine(targetFolder, Component.IconFileName);
            if (System.IO.File.Exists(sourceIcon))
            {
                System.IO.File.Copy(sourceIcon, targetIcon, true);
            }
            else
            {
                PackageTransfer.DeleteFile(targetIcon);
            }
        }

        private static List<BraviDor.Data.Environment> ReadAvailableEnvironments(Guid currentId)
        {
            var chain = ReadChains().FirstOrDefault(c => c.EnvironmentIds.Contains(currentId));
            var candidates = chain != null
                ? chain.EnvironmentIds
                : new EnvironmentDataManager().Environments.Select(e => e.Id).ToList();

            var environments = new List<BraviDor.Data.Environment>();
            foreach (var id in candidates.Where(id => id != currentId).Distinct())
            {
                var environment = ReadEnvironmentHeader(id);
                if (environment != null)
                {
                    environments.Add(environment);
                }
            }

            return environments;
        }

        /// <summary>
        /// The id, name, version and folder of an environment, from its environment.xml; null
        /// when it cannot be read.
        /// </summary>
        private static BraviDor.Data.Environment ReadEnvironmentHeader(Guid id)
        {
            var path = Path.Combine(Registry.GetCentralPath(), id.ToString());
            var file = Path.Combine(path, EnvironmentFolders.EnvironmentFile);
            if (!System.IO.File.Exists(file))
            {
                return null;
            }

            try
            {
                var environment = new BraviDor.Data.Environment { Id = id, Path = path };
                ObjectXml.ReadEnvironment(XmlFiles.Load(file).Root, environment);
                return environment;
            }
            catch (Exception exception) when (exception is IOException || exception is System.Xml.XmlException || exception is FormatException)
            {
                return null;
            }
        }

        private static List<DtapChain> ReadChains()
        {
            var file = Path.Combine(Registry.GetCentralPath(), ChainsFileName);
            if (!System.IO.File.Exists(file))
            {
                return new List<DtapChain>();
            }

            return XmlFiles.Load(file).Root?.Elements("Chain").Select(chain => new DtapChain
            {
                Name = (string)chain.Attribute("Name") ?? string.Empty,
                EnvironmentIds = chain.Elements("Member").Select(m => XmlFiles.GetGuid(m, "EnvironmentId")).Where(id => id != Guid.Empty).ToList()
            }).ToList() ?? new List<DtapChain>();
        }
    }
}
