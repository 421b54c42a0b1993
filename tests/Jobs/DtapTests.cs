/*
 * Sends objects to another environment through the Send to... wizard and checks what arrives
 * there. Each test resets the shell, adds a target environment and seeds data in the current one.
 * It then registers a WizardView answer run by Drive, which steps through pages with Next, edits
 * them and finishes, handing any exception to a callback that stores it in failure. Shell.Run
 * refreshes the menu, opens the object and issues the context command. The asserts then read the
 * target, and sometimes the current environment, back from storage.
 */
using System.IO;
using BraviDor.Data;
using BraviDor.UI.Controls.AMWizards;
using BraviDor.UI.Controls.AMWizards.DtapWizViews;
using BraviDor.UI.Controls.SettingValueControls;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Dtap;
using Telerik.WinControls.UI;
using Xunit;
using static BraviDor.UI.Controls.Tests.Jobs.BlueprintWizardTests;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// "Send to..." on a collection, layer or package walks the DTAP wizard and writes
    /// the object into another environment of the same version.
    /// </summary>
    public class DtapTests
    {
        [Fact]
        public void CollectionIsSentWithTheChildrenLeftTicked()
        {
            Shell.Reset();
            var target = Shell.Environment.AddEnvironment("Test");
            var manager = UIDataController.Controller.Manager;
            var category = new PackageCategory { Name = "Tools" };
            manager.AddPackageCategory(category);
            var editor = new Package { Name = "Editor", PackageCategory = category };
            var viewer = new Package { Name = "Viewer", PackageCategory = category };
            manager.AddPackage(editor);
            manager.AddPackage(viewer);
            var reader = new Package { Name = "Reader", PackageCategory = category };
            manager.AddPackage(reader);
            // The layer holds Editor and Viewer. Viewer is unticked in the wizard, so only Editor
            // should arrive.
            var layer = new Layer { Name = "Base", Packages = { new LayerPackage(editor, 1), new LayerPackage(viewer, 2) } };
            manager.AddLayer(layer);
            // Port allows component-scope overrides; the collection-scope override saved below is
            // the one the wizard offers to discard.
            var port = new Variable(editor.Id) { Name = "Port", FriendlyName = "Port", Value = "80", OverrideRules = { Scope.Component } };
            manager.SaveVariable(port);
            var site = new Collection { Name = "Site", EventMapId = new Guid("2dcd71be-e8c8-49ba-b72d-e2860ace470e"), Layers = { new CollectionLayer(layer, 1) }, Packages = { new CollectionPackage(reader, 2) } };
            manager.AddCollection(site);
            // Overrides Port with 8080 for Site only.
            manager.SaveOverride(new OverriddenVariable(port) { Scope = Scope.Collection, ScopeElementId = site.Id, Value = "8080" });
            Exception failure = null;
            // Filled in the wizard callback and checked after the run.
            var review = string.Empty;
            Shell.Answer<WizardView>(wizard => Drive(wizard, async () =>
            {
                // Test is preselected, being the only environment added besides the current one.
                Assert.Equal("Test", Page<EnvironmentSelectionPageWizardView>(wizard).SelectedEnvironment.Name);
                await Next<DtapContentsView>(wizard);
                var tree = Shell.Find<RadTreeView>(Page<DtapContentsView>(wizard)).Single();
                Shell.Nodes(tree.Nodes).Single(n => n.Text == "Viewer").Checked = false;
                // A package the collection holds directly, not through a layer.
                Shell.Nodes(tree.Nodes).Single(n => n.Text == "Reader").Checked = false;
                await Next<CollectionPackageSettingsWizardPageView>(wizard);
                await Shell.Until(() => Shell.Find<PackageSettingsView>(Page<CollectionPackageSettingsWizardPageView>(wizard)).Any());
                await Next<CollectionPackageOverridesWizardView>(wizard);
                // The package's overrides show at once (the first package is current); the user discards the collection's.
                await Shell.Until(() => Shell.Find<CollectionComponentSettingDecorator>(wizard).Any());
                Field<RadCheckBox>(Shell.Find<CollectionComponentSettingDecorator>(wizard).Single(), "checkBoxConfigured").Checked = false;
                await Next<ReviewView>(wizard);
                // The review text fills in later, so this waits until it mentions Editor.
                await Shell.Until(() => Shell.Find<RichTextBox>(Page<ReviewView>(wizard)).Single().Text.Contains("Editor"));
                review = Shell.Find<RichTextBox>(Page<ReviewView>(wizard)).Single().Text;
                // Answers the success box that follows Finish.
                Shell.AnswerMessage(DialogResult.OK);
                Click(wizard, "buttonFinish");
            }, e => failure = e));
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(site.Id.ToString());
                await Shell.ContextCommand("Send to...");
            });
            Assert.Null(failure);
            Assert.Contains("Site was successfully sent to Test.", Shell.Seen);
            var sent = Shell.Environment.Read(target).Environment;
            // The target holds one collection, and its one layer is Base.
            Assert.Equal("Base", Assert.Single(Assert.Single(sent.Collections).Layers).Layer.Name);
            Assert.Equal("Editor", Assert.Single(Assert.Single(sent.Layers).Packages).Package.Name);
            // Reader was unticked, so Editor is the only package in the target.
            Assert.Equal("Editor", Assert.Single(sent.Packages).Name);
            // The review shows the base value 80, with the collection's 8080 override dropped.
            Assert.Contains("Port: 80 (override removed)", review);
            Assert.DoesNotContain("Viewer", review);
            // The discarded override is not written to the target.
            Assert.Empty(sent.Collections[0].OverriddenVariables);
        }

        [Fact]
        public void PackageSettingsStartFromTheTargetsValues()
        {
            Shell.Reset();
            var target = Shell.Environment.AddEnvironment("Test");
            var manager = UIDataController.Controller.Manager;
            var category = new PackageCategory { Name = "Tools" };
            manager.AddPackageCategory(category);
            var editor = new Package { Name = "Editor", PackageCategory = category };
            manager.AddPackage(editor);
            var port = new Variable(editor.Id) { Name = "Port", FriendlyName = "Port", Value = "8080" };
            manager.SaveVariable(port);
            manager.SaveVariable(new Variable(editor.Id) { Name = "Mode", FriendlyName = "Mode", Type = typeof(BraviDor.Data.Types.List), Value = new BraviDor.Data.Types.List { Value = "quiet", PossibleValues = { "quiet", "full" } } });
            manager.SaveVariable(new Variable(editor.Id) { Name = "Setup", FriendlyName = "Setup", Type = typeof(BraviDor.Data.Types.File), Value = new BraviDor.Data.Types.File { Path = "setup.exe" } });
            // Sent once before; since then the value has changed here.
            var earlier = new DtapController { NextEnvironmentId = target };
            // A first send stores Editor in Test while Port is still 8080.
            earlier.InsertPackage(earlier.CurrentEnvironment.Packages.Single(p => p.Id == editor.Id));
            // The current environment now holds 80, so the wizard must start from the target's
            // 8080 rather than the local value.
            port.Value = "80";
            manager.SaveVariable(port);
            Exception failure = null;
            string shown = null, review = null;
            Shell.Answer<WizardView>(wizard => Drive(wizard, async () =>
            {
                await Next<PackageSettingsWizardView>(wizard);
                await Shell.Until(() => Shell.Find<StringSettingValueControl>(wizard).Any());
                var value = Shell.Find<RadTextBox>(Shell.Find<StringSettingValueControl>(wizard).Single()).Single();
                shown = value.Text;
                value.Text = "9090";
                // Values of other types show in the review as their editors show them.
                Shell.Find<RadDropDownList>(Shell.Find<ListSettingValueControl>(wizard).Single()).Single().SelectedIndex = 1;
                Shell.Find<RadTextBox>(Shell.Find<FileSettingValueControl>(wizard).Single()).First().Text = "install.exe";
                await Next<ReviewView>(wizard);
                await Shell.Until(() => Shell.Find<RichTextBox>(Page<ReviewView>(wizard)).Single().Text.Contains("Editor"));
                review = Shell.Find<RichTextBox>(Page<ReviewView>(wizard)).Single().Text;
                Shell.AnswerMessage(DialogResult.OK);
                Click(wizard, "buttonFinish");
            }, e => failure = e));
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(editor.Id.ToString());
                await Shell.ContextCommand("Send to...");
            });
            Assert.Null(failure);
            // The wizard showed the target's value, not the local 80.
            Assert.Equal("8080", shown);
            // Each changed value appears in the review as "old -> new", list and file values
            // included.
            Assert.Contains("Port: 8080 -> 9090", review);
            Assert.Contains("Mode: quiet -> full", review);
            Assert.Contains("Setup: setup.exe -> install.exe", review);
            // The target receives the edited 9090, while the current environment keeps its 80.
            Assert.Equal("9090", Shell.Environment.Read(target).Environment.GetGlobalVariable(port.Id, editor.Id).Value);
            Assert.Equal("80", Shell.Environment.Read().Environment.GetGlobalVariable(port.Id, editor.Id).Value);
        }

        [Fact]
        public void SendingIsRefusedWithoutAnEnvironmentOfTheSameVersion()
        {
            Shell.Reset();
            var target = Shell.Environment.AddEnvironment("Test");
            // The target's environment.xml, in a folder named after its id.
            var file = Path.Combine(Shell.Environment.CentralPath, target.ToString(), "environment.xml");
            System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace("1.0.0.0", "2.0.0.0"));
            var layer = new Layer { Name = "Base" };
            UIDataController.Controller.Manager.AddLayer(layer);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(layer.Id.ToString());
                await Shell.ContextCommand("Send to...");
            });
            // The refusal is the only message, and it names both versions.
            Assert.Equal(new[] { "Environment selection requires updates: this Environment has version 1.0.0.0, but no available Environment has that version (the first one has version 2.0.0.0)." }, Shell.Seen);
        }
    }
}
