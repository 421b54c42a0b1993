/*
 * Checks that objects stored through the manager come back from disk unchanged. One test stores a
 * category, two packages, a layer and a nested collection with ordered links, then compares every
 * relation after reading the environment again. The other stores one global variable for each
 * value type the console edits and compares each read value by type and, recursively, by its
 * public properties. It then checks that the imported file's content and the imported folder's
 * file were kept.
 */
using System.Collections;
using System.IO;
using BraviDor.Data;
using BraviDor.Data.Plugins.ActiveDirectory;
using BraviDor.Data.Types;
using BraviDor.Plugins.ActiveDirectory;
using Xunit;
using Group = BraviDor.Data.Types.Group;

namespace BraviDor.UI.Controls.Tests.Data
{
    /// <summary>
    /// What the console stores through the manager comes back from disk as it was written.
    /// </summary>
    public class RoundTripTests : IDisposable
    {
        private readonly TestEnvironment _env = new TestEnvironment();

        public void Dispose() => _env.Dispose();

        [Fact]
        public void CollectionLayerAndPackageComeBackWithTheirRelations()
        {
            var manager = _env.Read();
            var category = new PackageCategory { Name = "Tools" };
            manager.AddPackageCategory(category);
            var first = new Package { Name = "Editor", PackageCategory = category };
            var second = new Package { Name = "Viewer" };
            manager.AddPackage(first);
            manager.AddPackage(second);
            // The links are listed in the reverse of their order numbers: Viewer has 1 and Editor
            // has 2, so the stored numbers decide the order, not the list.
            var layer = new Layer { Name = "Base", Packages = { new LayerPackage(second, 1), new LayerPackage(first, 2) } };
            manager.AddLayer(layer);
            var parent = new Collection { Name = "Site" };
            manager.AddCollection(parent);
            // The layer link carries two separate numbers, order 1 and process order 3, and both
            // are compared after the read.
            var child = new Collection { Name = "Desktops", Parent = parent, Layers = { new CollectionLayer(layer, 1) { ProcessOrderNumber = 3 } } };
            manager.AddCollection(child);
            // The console edits the live collection and then stores it by id.
            child.Packages.Add(new CollectionPackage(first, 2));
            child.Packages.Add(new CollectionPackage(second, 1));
            manager.EditCollection(child);

            var environment = _env.Read().Environment;
            var readFirst = environment.Packages.Single(p => p.Id == first.Id);
            var readSecond = environment.Packages.Single(p => p.Id == second.Id);
            var readLayer = environment.Layers.Single(l => l.Id == layer.Id);
            var readChild = environment.Collections.Single(c => c.Id == child.Id);
            // Assert.Same shows that the read package points to the very category object in the
            // same read, not to a separate copy.
            Assert.Same(environment.PackageCategories.Single(c => c.Id == category.Id), readFirst.PackageCategory);
            Assert.Null(readSecond.PackageCategory);
            // Sorting by order number makes the comparison independent of the sequence the links
            // are stored in.
            Assert.Equal(new[] { (readSecond, 1), (readFirst, 2) }, readLayer.Packages.Select(p => (p.Package, p.OrderNumber)).OrderBy(p => p.OrderNumber));
            Assert.Same(environment.Collections.Single(c => c.Id == parent.Id), readChild.Parent);
            var link = Assert.Single(readChild.Layers);
            Assert.Equal((readLayer, 1, 3), (link.Layer, link.OrderNumber, link.ProcessOrderNumber));
            Assert.Equal(new[] { (readSecond, 1), (readFirst, 2) }, readChild.Packages.Select(p => (p.Package, p.OrderNumber)).OrderBy(p => p.OrderNumber));
        }

        [Fact]
        public void VariableOfEveryEditedTypeComesBackWithItsTypeAndValue()
        {
            var manager = _env.Read();
            var package = new Package { Name = "Settings" };
            manager.AddPackage(package);
            var source = Path.Combine(_env.CentralPath, "setup.ini");
            System.IO.File.WriteAllText(source, "[setup]");
            // FullName gives the absolute path of the created folder, which ImportFolder takes as
            // its source.
            var sourceFolder = Directory.CreateDirectory(Path.Combine(_env.CentralPath, "scripts")).FullName;
            System.IO.File.WriteAllText(Path.Combine(sourceFolder, "run.ps1"), "exit 0");
            // Position matters here: index 7 is the ImportFile result and index 8 the ImportFolder
            // result, and the checks at the end look them up by those indexes.
            var values = new object[]
            {
                "text",
                true,
                new BraviDor.Data.Types.File { Id = Guid.NewGuid(), Path = @"C:\setup.exe", ExtensionFilter = "*.exe" },
                new Folder { Id = Guid.NewGuid(), Path = @"D:\data" },
                new List { Value = "b", PossibleValues = { "a", "b" } },
                new Credentials { UserName = @"DOMAIN\svc", Password = "secret" },
                new AMPassword { Password = "p@ss" },
                manager.ImportFile(source, "*.ini", package.Id),
                manager.ImportFolder(sourceFolder, package.Id),
                new Group { Name = "Admins", Prefix = "G_", Suffix = "_RW", GroupScope = GroupScope.Universal },
                new EditableList<string> { Items = { "one", "two" } },
                new EditableList<Target> { Items = { new Target { Id = Guid.NewGuid(), Name = "App", Icon = "app.ico", StartMenuLocation = "Tools", TargetFile = new BraviDor.Data.Types.File { Path = @"C:\app.exe" }, Workdir = new Folder { Path = @"C:\" } } } },
                new ActiveDirectoryObject { Path = "LDAP://CN=Admins,DC=example,DC=com", Types = ObjectTypes.Groups | ObjectTypes.Users },
                new Table { Items = { { "key", "value" }, { "other", "more" } } }
            };
            // Each variable is named after its value's runtime type, for example "Boolean" for
            // true. Both EditableList values are named "EditableList`1", so the later lookups go
            // by Id, not by name.
            var variables = values.Select(v => new Variable(package.Id) { Name = v.GetType().Name, Type = v.GetType(), Value = v }).ToList();
            variables.ForEach(manager.SaveVariable);

            var environment = _env.Read().Environment;
            foreach (var variable in variables)
            {
                var read = environment.GetGlobalVariable(variable.Id, package.Id);
                // Both the declared Type and the runtime type of the read value must match what
                // was written.
                Assert.Equal(variable.Type, read.Type);
                Assert.IsType(variable.Type, read.Value);
                AssertSameValue(variable.Value, read.Value, variable.Name);
            }

            // Index 7 is the imported file, whose stored copy must still hold the original text.
            var imported = (ImportedFile)environment.GetGlobalVariable(variables[7].Id, package.Id).Value;
            Assert.Equal("[setup]", System.IO.File.ReadAllText(environment.GetImportedFilePath(imported)));
            // Index 8 is the imported folder, whose stored copy must still contain run.ps1.
            var importedFolder = (ImportedFolder)environment.GetGlobalVariable(variables[8].Id, package.Id).Value;
            Assert.True(System.IO.File.Exists(Path.Combine(environment.GetImportedFolderPath(importedFolder), "run.ps1")));
        }

        /// <summary>
        /// Compares two values property by property, lists item by item.
        /// </summary>
        private static void AssertSameValue(object expected, object actual, string path)
        {
            // Null, strings, primitives, enums and Guids are leaves that are compared by equality.
            // Strings are tested here before the IEnumerable branch, which would otherwise compare
            // them char by char.
            if (expected == null || expected is string || expected.GetType().IsPrimitive || expected.GetType().IsEnum || expected is Guid)
            {
                // The static Equals returns true for a null expected value only when actual is
                // null too.
                Assert.True(Equals(expected, actual), $"{path}: expected {expected}, got {actual}");
                return;
            }

            Assert.NotNull(actual);
            // An enumerable value is compared only by its item count and then item by item in
            // order, and its other properties are skipped. The path grows with the index, for
            // example "Table[1]".
            if (expected is IEnumerable items)
            {
                var expectedItems = items.Cast<object>().ToList();
                var actualItems = ((IEnumerable)actual).Cast<object>().ToList();
                Assert.True(expectedItems.Count == actualItems.Count, $"{path}: {actualItems.Count} items instead of {expectedItems.Count}");
                for (var i = 0; i < expectedItems.Count; i++)
                {
                    AssertSameValue(expectedItems[i], actualItems[i], $"{path}[{i}]");
                }

                return;
            }

            // Any other value is compared by every readable public property. Indexers are left out
            // because GetValue would need index arguments. A failure names the path, for example
            // "Credentials.Password".
            foreach (var property in expected.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                AssertSameValue(property.GetValue(expected), property.GetValue(actual), path + "." + property.Name);
            }
        }
    }
}
