/*
 * Builds a package category, a package with an imported file held in a variable, a layer and two
 * nested collections through the console controller's manager. It saves them as a blueprint
 * archive, loads that archive and writes the loaded blueprint to a second archive. It then checks
 * the metadata, the collection tree, the layer's package, the package's category and the imported
 * file's content.
 */
using System.IO;
using System.Threading;
using BraviDor.Data;
using BraviDor.Data.Threading;
using BraviDor.Data.Types;
using BraviDor.UI.Data.Blueprints;
using Ionic.Zip;
using Xunit;

namespace BraviDor.UI.Controls.Tests.UiData
{
    public class BlueprintTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary copy of
        /// the central folder, which Dispose removes again.
        /// </summary>
        private readonly TestEnvironment _env = new TestEnvironment();

        public void Dispose() => _env.Dispose();

        [Fact]
        public void SavedBlueprintLoadsBackWithItsCollectionsMetadataAndFiles()
        {
            // Controller re-reads its environment from this test's central folder, so the manager
            // edits the fresh copy.
            var manager = _env.Controller().Manager;
            var category = new PackageCategory { Name = "Tools" };
            manager.AddPackageCategory(category);
            var package = new Package { Name = "Editor", PackageCategory = category };
            manager.AddPackage(package);
            var source = Path.Combine(_env.CentralPath, "setup.ini");
            System.IO.File.WriteAllText(source, "[setup]");
            // The returned value becomes the variable's value, and its Name later locates the file
            // inside the archive under Files/<package id>/.
            var imported = manager.ImportFile(source, "*.ini", package.Id);
            manager.SaveVariable(new Variable(package.Id) { Name = "Setup", Type = typeof(ImportedFile), Value = imported });
            var layer = new Layer { Name = "Base", Packages = { new LayerPackage(package, 1) } };
            manager.AddLayer(layer);
            var site = new Collection { Name = "Site" };
            manager.AddCollection(site);
            var desktops = new Collection { Name = "Desktops", Parent = site, Layers = { new CollectionLayer(layer, 1) } };
            manager.AddCollection(desktops);
            var blueprint = new AMBlueprint { Name = "Office", Version = "2.1", Author = "Admin", Company = "Example", Description = "Desktops", Location = Path.Combine(_env.CentralPath, "office.amblp") };
            // Both collections are given, and Desktops has Site as parent, so the link checked
            // below has both ends in the blueprint.
            blueprint.UpdateCollections(new List<Collection> { site, desktops });
            blueprint.GetBluePrintZipper().SaveToZip(new AMProgress(_ => { }), CancellationToken.None);

            var loaded = AMBlueprint.Load(blueprint.Location);
            // Written again, the blueprint takes the files from the archive it was read from.
            loaded.Location = Path.Combine(_env.CentralPath, "copy.amblp");
            loaded.GetBluePrintZipper().SaveToZip(new AMProgress(_ => { }), CancellationToken.None);

            Assert.Equal(("Office", "2.1", "Admin", "Example", "Desktops"), (loaded.Name, loaded.Version, loaded.Author, loaded.Company, loaded.Description));
            var loadedSite = Assert.Single(loaded.Collections, c => c.Id == site.Id);
            var loadedDesktops = Assert.Single(loaded.Collections, c => c.Id == desktops.Id);
            // Assert.Same requires the loaded parent to be the very Site object of the loaded
            // blueprint, not merely one with the same id.
            Assert.Same(loadedSite.Collection, loadedDesktops.Collection.Parent);
            Assert.Equal(package.Id, Assert.Single(Assert.Single(loadedDesktops.Layers).Packages).Id);
            Assert.Equal(category.Id, Assert.Single(loaded.Packages).Package.PackageCategory.Id);
            // The copy written after loading is read here, so the file must have passed through
            // load and save a second time.
            using (var zip = ZipFile.Read(loaded.Location))
            using (var reader = new StreamReader(zip["Files/" + package.Id + "/" + imported.Name].OpenReader()))
            {
                Assert.Equal("[setup]", reader.ReadToEnd());
            }
        }
    }
}
