/*
 * Exercises export archives through managers read from a throwaway environment. One test exports a
 * package with a category and an imported file, deletes the package, imports the archive back with
 * the old package and category ids, and then reads from disk to compare. The other exports a
 * collection tree, adds a collection below it, and asks which collections the read manifest treats
 * as part of the archive's tree or below it, where importing the archive would be a cycle.
 */
using System.IO;
using System.Threading;
using BraviDor.Data;
using BraviDor.Data.Types;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Data
{
    /// <summary>
    /// Export archives written by the manager and imported again.
    /// </summary>
    public class ArchiveTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own environment, and
        /// Dispose removes it afterwards.
        /// </summary>
        private readonly TestEnvironment _env = new TestEnvironment();

        public void Dispose() => _env.Dispose();

        [Fact]
        public async Task ExportedPackageIsImportedBackWithItsSettingsAndFiles()
        {
            var manager = _env.Read();
            var category = new PackageCategory { Name = "Tools" };
            manager.AddPackageCategory(category);
            var package = new Package { Name = "Editor", Description = "An editor" };
            manager.AddPackage(package);
            var source = Path.Combine(_env.CentralPath, "setup.ini");
            System.IO.File.WriteAllText(source, "[setup]");
            // The value comes from ImportFile, so the archive has to carry the imported file's
            // content, which the last assertion reads back after import.
            var file = new Variable(package.Id) { Name = "Setup", Type = typeof(ImportedFile), Value = manager.ImportFile(source, "*.ini", package.Id) };
            manager.SaveVariable(file);
            var archive = Path.Combine(_env.CentralPath, "editor.ampck");
            await manager.ExportAMData(package, archive, CancellationToken.None, false, null);
            // The package is deleted before import, so the import has to create it again from the
            // archive.
            manager.DeletePackage(package.Id);
            // Another category (none) may hold the name.
            manager.AddPackage(new Package { Name = "Editor" });

            // The old package id and category id are passed as strings so the imported package
            // keeps both, as the later assertion checks.
            await manager.ImportPackage(archive, new List<string>(), package.Id.ToString(), category.Id.ToString(), null, CancellationToken.None, false);

            // A new manager reads the environment from disk, so the assertions see what the import
            // stored, not objects held in memory.
            var environment = _env.Read().Environment;
            var imported = environment.Packages.Single(p => p.Id == package.Id);
            Assert.Equal(("Editor", "An editor", category.Id), (imported.Name, imported.Description, imported.PackageCategory.Id));
            var value = (ImportedFile)environment.GetGlobalVariable(file.Id, package.Id).Value;
            Assert.Equal("[setup]", System.IO.File.ReadAllText(environment.GetImportedFilePath(value)));
        }

        [Fact]
        public async Task ImportUnderACollectionOfTheArchiveOrBelowOneIsACycle()
        {
            var manager = _env.Read();
            var site = new Collection { Name = "Site" };
            manager.AddCollection(site);
            var desktops = new Collection { Name = "Desktops", Parent = site };
            manager.AddCollection(desktops);
            var other = new Collection { Name = "Other" };
            manager.AddCollection(other);
            var archive = Path.Combine(_env.CentralPath, "site.amcol");
            await manager.ExportAMData(site, archive, CancellationToken.None, false, null);
            var floor = new Collection { Name = "Floor", Parent = desktops };
            // Floor is added only after the export, so the archive lacks it, yet it is below
            // Desktops, which the archive holds.
            manager.AddCollection(floor);

            // The manifest is read first, and the checks that follow are made against this
            // archive.
            manager.ReadImportManifest(archive);

            Assert.True(manager.CheckIfParentCollectionWithIdExists(desktops.Id));
            Assert.True(manager.CheckIfParentCollectionWithIdExists(floor.Id));
            // Other lies outside the exported tree, so importing under it is no cycle.
            Assert.False(manager.CheckIfParentCollectionWithIdExists(other.Id));
        }
    }
}
