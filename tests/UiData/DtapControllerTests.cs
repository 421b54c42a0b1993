/*
 * Gives the shipped environment a categorised package with an imported-file variable and a private
 * variable. It adds a second, empty environment that already has an uncategorised package of the
 * same name. A DtapController then inserts the package into that environment, which is read back
 * from disk to check its name, category, file content and private value.
 */
using System.IO;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Data.Dtap;
using Xunit;

namespace BraviDor.UI.Controls.Tests.UiData
{
    public class DtapControllerTests : IDisposable
    {
        private readonly TestEnvironment _env = new TestEnvironment();

        public void Dispose() => _env.Dispose();

        [Fact]
        public void InsertedPackageIsReadByTheTargetEnvironment()
        {
            var target = _env.AddEnvironment("Test");
            var manager = _env.Controller().Manager;
            var category = new PackageCategory { Name = "Tools" };
            manager.AddPackageCategory(category);
            var package = new Package { Name = "Editor", PackageCategory = category };
            manager.AddPackage(package);
            var source = Path.Combine(_env.CentralPath, "setup.ini");
            System.IO.File.WriteAllText(source, "[setup]");
            var file = new Variable(package.Id) { Name = "Setup", Type = typeof(ImportedFile), Value = manager.ImportFile(source, "*.ini", package.Id) };
            manager.SaveVariable(file);
            var secret = new Variable(package.Id, VariableScope.Private) { Name = "Key", Value = "private" };
            manager.SaveVariable(secret);
            // The target holds the name in another category (none).
            _env.Read(target).AddPackage(new Package { Name = "Editor" });

            var dtap = new DtapController();
            // The new environment must be the only one offered as a target.
            Assert.Equal(target, Assert.Single(dtap.AvailableEnvironments).Id);
            dtap.NextEnvironmentId = target;
            // The package is taken from the controller's current environment by id, not the
            // manager's own object.
            dtap.InsertPackage(dtap.CurrentEnvironment.Packages.Single(p => p.Id == package.Id));

            // A new manager reads the target from disk, so the checks see only what the insert
            // wrote.
            var next = _env.Read(target);
            var environment = next.Environment;
            var sent = environment.Packages.Single(p => p.Id == package.Id);
            Assert.Equal(("Editor", "Tools"), (sent.Name, sent.PackageCategory.Name));
            var value = (ImportedFile)environment.GetGlobalVariable(file.Id, package.Id).Value;
            // The path resolves inside the target environment, and the content proves the file
            // itself was copied, not just the variable.
            Assert.Equal("[setup]", System.IO.File.ReadAllText(environment.GetImportedFilePath(value)));
            // Private variables are loaded by this separate call, so it must come before the check
            // on them.
            next.ReadPrivateVariables(package.Id);
            Assert.Equal("private", Assert.Single(sent.PrivateVariables).Value);
        }
    }
}
