using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// A collection of a blueprint: a copy of the collection with its layers, its place in the
    /// deployment order, how its computers are deployed and, on import, the computers assigned
    /// to it.
    /// </summary>
    public class UiCollection : IDeploymentOrder
    {
        internal UiCollection(AMBlueprint blueprint, Collection collection)
        {
            Blueprint = blueprint;
            Collection = collection;
            Layers = new List<UiLayer>();
            Computers = new List<UiComputer>();
            DeploymentOrder = ComputerDeploymentOrder.AllSequental;
        }

        public Guid Id => Collection.Id;

        public string Name => Collection.Name;

        public Collection Collection { get; set; }

        public List<UiLayer> Layers { get; set; }

        /// <summary>
        /// Collections with the same number are deployed together, lower numbers first.
        /// </summary>
        public int OrderNumber { get; set; }

        public ComputerDeploymentOrder DeploymentOrder { get; set; }

        public List<UiComputer> Computers { get; set; }

        /// <summary>
        /// Every computer of the collection has finished deploying.
        /// </summary>
        public bool IsProcessed => Computers.Where(c => c.Computer != null).All(c => c.IsProcessed);

        internal AMBlueprint Blueprint { get; set; }

        /// <summary>
        /// The blueprint's packages this collection installs: those of its layers, then its own.
        /// </summary>
        internal IEnumerable<UiPackage> Packages
        {
            get
            {
                var ids = Layers.SelectMany(l => l.Packages).Select(p => p.Id)
                    .Concat(Collection.Packages.Where(p => p.Package != null).OrderBy(p => p.OrderNumber).Select(p => p.Package.Id))
                    .Distinct();
                return ids.Select(id => Blueprint.Packages.FirstOrDefault(p => p.Id == id)).Where(p => p != null).ToList();
            }
        }

        /// <summary>
        /// Stores the collection in the current environment, replacing the one with the same id:
        /// first its packages (settings, private settings, action sets, icon, assigned media) and
        /// layers, then the collection with an override for every visible setting the blueprint
        /// gives another value than the package, and the assignment of its computers that the
        /// environment has already. A collection whose parent is neither in the environment nor
        /// in the blueprint goes to the top.
        /// </summary>
        public void Save()
        {
            var manager = UIDataController.Controller.Manager;
            foreach (var package in Packages)
            {
                Blueprint.SavePackage(package, manager);
            }

            foreach (var layer in Layers)
            {
                Blueprint.SaveLayer(layer.Layer, manager);
            }

            Blueprint.SetCollectionPackageOverrides(this);

            var parentId = Collection.ParentId;
            if (parentId != Guid.Empty
                && manager.Environment.Collections.All(c => c.Id != parentId)
                && Blueprint.Collections.All(c => c.Id != parentId))
            {
                Collection.Parent = null;
                Collection.ParentId = Guid.Empty;
            }

            manager.EditCollection(Collection);

            foreach (var computer in Computers.Select(c => c.Computer).Where(c => c != null))
            {
                var existing = manager.Environment.Computers.FirstOrDefault(c => c.Id == computer.Id);
                if (existing != null)
                {
                    existing.CollectionId = Id;
                    manager.SaveComputer(existing.Id);
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
