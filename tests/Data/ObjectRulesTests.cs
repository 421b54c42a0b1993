/*
 * Checks rules the manager keeps between the objects of one environment. Deleting a package
 * unlinks it from layers, collections and overrides and removes its variables and its folder.
 * Deleting a category leaves its packages without one and moves its child up to its parent. The
 * name checks answer in the sense each dialog uses, and a collection override applies to its own
 * collection only. Several tests read the environment again from disk to confirm what was stored.
 */
using System.IO;
using BraviDor.Data;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Data
{
    /// <summary>
    /// Rules of the manager that keep the objects of an environment consistent with each other.
    /// </summary>
    public class ObjectRulesTests : IDisposable
    {
        private readonly TestEnvironment _env = new TestEnvironment();

        public void Dispose() => _env.Dispose();

        [Fact]
        public void DeletedPackageLeavesTheLayersCollectionsAndOverridesThatUsedIt()
        {
            var manager = _env.Read();
            var package = new Package { Name = "Editor" };
            var kept = new Package { Name = "Viewer" };
            manager.AddPackage(package);
            manager.AddPackage(kept);
            // The variable belongs to the deleted package, so its global variables must be gone
            // afterwards.
            var variable = new Variable(package.Id) { Name = "Path", Value = "C:\\" };
            manager.SaveVariable(variable);
            var layer = new Layer { Name = "Base", Packages = { new LayerPackage(package, 1), new LayerPackage(kept, 2) } };
            manager.AddLayer(layer);
            var collection = new Collection { Name = "Site", Packages = { new CollectionPackage(package, 1) } };
            manager.AddCollection(collection);
            // The override ties the package's variable to the collection, so deleting the package
            // must also clear it from collection.OverriddenVariables.
            manager.SaveOverride(new OverriddenVariable(variable) { Scope = Scope.Collection, ScopeElementId = collection.Id, Value = "D:\\" });

            // DeletePackage reports a successful deletion with true.
            Assert.True(manager.DeletePackage(package.Id));

            // The console goes on showing the live objects (a reload would drop the links anyway).
            Assert.Same(kept, Assert.Single(manager.Environment.Packages));
            // The layer keeps its link to the other package, and only the deleted package's link
            // is dropped.
            Assert.Same(kept, Assert.Single(layer.Packages).Package);
            Assert.Empty(collection.Packages);
            Assert.Empty(collection.OverriddenVariables);
            Assert.Empty(manager.Environment.GetGlobalVariables(package.Id));
            // package.Path is the package's folder on disk, which the deletion removes.
            Assert.False(Directory.Exists(package.Path));
        }

        [Fact]
        public void DeletedCategoryLeavesItsPackagesUncategorisedAndItsChildrenUnderItsParent()
        {
            var manager = _env.Read();
            var top = new PackageCategory { Name = "Apps" };
            manager.AddPackageCategory(top);
            // This builds the chain Apps, then Office, then Add-ins, so the category deleted below
            // is the middle one: it has both a package and a child.
            var middle = new PackageCategory { Name = "Office", Parent = top };
            manager.AddPackageCategory(middle);
            var leaf = new PackageCategory { Name = "Add-ins", Parent = middle };
            manager.AddPackageCategory(leaf);
            var package = new Package { Name = "Writer", PackageCategory = middle };
            manager.AddPackage(package);

            manager.DeletePackageCategory(middle.Id);

            Assert.Null(package.PackageCategory);
            var environment = _env.Read().Environment;
            // Office is gone from disk, and only the other two categories are read back.
            Assert.Equal(new[] { "Add-ins", "Apps" }, environment.PackageCategories.Select(c => c.Name));
            // Add-ins now hangs directly under Apps, the deleted category's own parent.
            Assert.Equal(top.Id, environment.PackageCategories.Single(c => c.Id == leaf.Id).ParentId);
        }

        [Fact]
        public void NameChecksAnswerAsTheDialogsExpect()
        {
            var manager = _env.Read();
            manager.AddLayer(new Layer { Name = "Base" });
            var site = new Collection { Name = "Site" };
            var other = new Collection { Name = "Other" };
            manager.AddCollection(site);
            manager.AddCollection(other);

            // ValidatePackageName: true when acceptable.
            Assert.True(manager.ValidatePackageName("Office 2016 (x64)"));
            // A slash makes a package name unacceptable, while spaces, digits and brackets are
            // accepted.
            Assert.False(manager.ValidatePackageName("Office/2016"));
            // ValidateLayerName: true when the name is taken, in any case.
            Assert.True(manager.ValidateLayerName("BASE", true));
            // No layer is named Apps, so the name counts as free.
            Assert.False(manager.ValidateLayerName("Apps", true));
            // CheckForExistingCollectionName: true when another collection has the name.
            Assert.True(manager.CheckForExistingCollectionName("site", null));
            // The second argument is the collection being edited: null or another collection still
            // counts Site's name as taken, while Site itself does not clash with its own name,
            // whatever the case.
            Assert.True(manager.CheckForExistingCollectionName("site", other));
            Assert.False(manager.CheckForExistingCollectionName("site", site));
        }

        [Fact]
        public void CollectionOverrideWinsOverTheGlobalValueForThatCollectionOnly()
        {
            var manager = _env.Read();
            var package = new Package { Name = "Editor" };
            manager.AddPackage(package);
            var variable = new Variable(package.Id) { Name = "Path", Value = "global" };
            manager.SaveVariable(variable);
            var site = new Collection { Name = "Site" };
            var other = new Collection { Name = "Other" };
            manager.AddCollection(site);
            manager.AddCollection(other);
            // The override is scoped to Site alone, with Other left untouched.
            manager.SaveOverride(new OverriddenVariable(variable) { Scope = Scope.Collection, ScopeElementId = site.Id, Value = "override" });

            var environment = _env.Read().Environment;
            Assert.Equal("override", environment.GetVariable(variable.Id, package.Id, Scope.Collection, site.Id).Value);
            // Other has no override, so it falls back to the global value.
            Assert.Equal("global", environment.GetVariable(variable.Id, package.Id, Scope.Collection, other.Id).Value);
            // GetVariables for a collection resolves each variable in the same way, override first
            // and then the global value.
            Assert.Equal("override", environment.GetVariables(site.Id).Single(v => v.Id == variable.Id).Value);
            Assert.Equal("global", environment.GetVariables(other.Id).Single(v => v.Id == variable.Id).Value);
        }
    }
}
