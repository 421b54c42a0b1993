/*
 * Drives the settings pop-out's blueprint wizards (export, editor, import) through their real
 * pages and buttons, then checks the blueprint file or environment they leave behind. Each test
 * resets Shell and builds a collection with AddCollection, often also writing a blueprint with
 * Export. It registers a Drive handler for the wizard with Shell.Answer before clicking the
 * pop-out entry inside Shell.Run, so the handler is waiting when the wizard opens. Drive catches a
 * failing step and hands it to the test through a local, which is asserted null after Shell.Run
 * returns. Page, Next, Click and Field reach the wizard's private controls by reflection.
 */
using System.IO;
using System.Reflection;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMWizards;
using BraviDor.UI.Controls.AMWizards.Blueprint.Views;
using BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import;
using BraviDor.UI.Controls.SettingValueControls;
using AssignMediaPage = BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import.AssignMedia.Page;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls.UI;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// The blueprint wizards of the settings pop-out export collections to a
    /// blueprint file, edit one, and import one into the environment.
    /// </summary>
    public class BlueprintWizardTests
    {
        [Fact]
        public void ExportWritesTheChosenCollectionsToABlueprint()
        {
            // Tests share static state through Shell and UIDataController, and the assembly runs
            // them one at a time, so each test starts with Reset.
            Shell.Reset();
            var site = AddCollection();
            // AMBlueprint.Load reads this path back after the wizard ends.
            var location = Path.Combine(Shell.Environment.CentralPath, "office.amblp");
            Exception failure = null;
            // The handler is registered before the wizard exists; the steps run only once Drive
            // sees the wizard visible.
            Shell.Answer<WizardView>(wizard => Drive(wizard, async () =>
            {
                var metadata = Page<BpExportMetadataWizardPage>(wizard);
                // Type writes each value through the box's bindings as well, so the page's data
                // has it before Next is clicked.
                Type(Field<Control>(metadata, "textBoxName"), "Office");
                Type(Field<Control>(metadata, "textBoxVersion"), "1.0");
                Type(Field<Control>(metadata, "textBoxAuthor"), "Admin");
                Type(Field<Control>(metadata, "fileBrowseEditorArchiveLocation"), location);
                // Each Next names the page expected after the click and waits until that page is
                // shown and no longer busy.
                await Next<BpExportSelectCollectionsWizardPage>(wizard);
                var tree = Shell.Find<RadTreeView>(Page<BpExportSelectCollectionsWizardPage>(wizard)).Single();
                // Ticks the node for the "Site" collection that AddCollection made, the only
                // collection chosen.
                Shell.Nodes(tree.Nodes).Single(n => n.Text.StartsWith("Site")).Checked = true;
                await Next<BpExportCollectionOrderWizardPage>(wizard);
                await Next<BpExportPackageVariableWizardPage>(wizard);
                // The first package's settings show at once: the importer is to be asked for its setting.
                Field<RadListView>(Page<BpExportPackageVariableWizardPage>(wizard), "listViewVariables").Items.Single(i => i.Text == "Port").Checked = true;
                await Next<BpExportVariableValueLinkWizardPage>(wizard);
                await Next<BpExportReviewWizardPage>(wizard);
                await Next<BpExportProgressWizardPage>(wizard);
                await Next<FinishedPage>(wizard);
                // Finish ends the wizard; the assertions below run only after Shell.Run returns.
                Click(wizard, "buttonFinish");
            }, e => failure = e));
            Shell.Run(async () =>
            {
                // Opens the export wizard as a user would, through its pop-out entry.
                Settings("Blueprint Export");
                await Task.Yield();
            });
            Assert.Null(failure);
            // Seen records the texts of messages shown; empty means the export raised no message
            // at all.
            Assert.Empty(Shell.Seen);
            var blueprint = AMBlueprint.Load(location);
            // The three values typed on the first page come back from the saved file.
            Assert.Equal(("Office", "1.0", "Admin"), (blueprint.Name, blueprint.Version, blueprint.Author));
            Assert.Equal(site.Id, Assert.Single(blueprint.Collections).Id);
            // The asked variable is found by the id in the single VisibleVariableIds entry and
            // must be the "Port" setting ticked above.
            Assert.Equal("Port", blueprint.Packages.Single().GlobalVariables.Single(v => v.Variable.Id == Assert.Single(blueprint.VisibleVariableIds).Item1).Variable.Name);
        }

        [Fact]
        public void EditorWritesTheOpenedBlueprintAgain()
        {
            Shell.Reset();
            var site = AddCollection();
            var location = Path.Combine(Shell.Environment.CentralPath, "office.amblp");
            // Writes a blueprint directly, with no wizard, so the editor has a file to open; the
            // progress callback does nothing and the save cannot be cancelled.
            var exported = new AMBlueprint { Name = "Office", Version = "1.0", Location = location };
            exported.UpdateCollections(new List<Collection> { site });
            exported.GetBluePrintZipper().SaveToZip(new BraviDor.Data.Threading.AMProgress(_ => { }), System.Threading.CancellationToken.None);
            Exception failure = null;
            Shell.Answer<WizardView>(wizard => Drive(wizard, async () =>
            {
                var metadata = Page<BpExportMetadataWizardPage>(wizard);
                // Setting the path makes the page read the file; the wait on the name shows it has
                // filled its fields before the version is changed.
                Field<Control>(metadata, "saveToFileBrowseEditor").Text = location;
                await Shell.Until(() => Field<Control>(metadata, "textBoxName").Text == "Office");
                Type(Field<Control>(metadata, "textBoxVersion"), "1.1");
                await Next<BpExportSelectCollectionsWizardPage>(wizard);
                await Next<BpExportCollectionOrderWizardPage>(wizard);
                await Next<BpExportPackageVariableWizardPage>(wizard);
                await Next<BpExportVariableValueLinkWizardPage>(wizard);
                await Next<BpExportReviewWizardPage>(wizard);
                await Next<BpExportProgressWizardPage>(wizard);
                await Next<FinishedPage>(wizard);
                Click(wizard, "buttonFinish");
            }, e => failure = e));
            Shell.Run(async () =>
            {
                Settings("Blueprint Editor");
                await Task.Yield();
            });
            Assert.Null(failure);
            Assert.Empty(Shell.Seen);
            var blueprint = AMBlueprint.Load(location);
            // The name comes from the opened file, the version from the one typed.
            Assert.Equal(("Office", "1.1"), (blueprint.Name, blueprint.Version));
            Assert.Equal(site.Id, Assert.Single(blueprint.Collections).Id);
        }

        [Fact]
        public void ImportBringsBackTheBlueprintsObjectsAndFiles()
        {
            Shell.Reset();
            var site = AddCollection();
            var manager = UIDataController.Controller.Manager;
            // The "Editor" package of the collection's only layer.
            var editor = site.Layers[0].Layer.Packages[0].Package;
            var source = Path.Combine(Shell.Environment.CentralPath, "setup.ini");
            // An imported file in a variable of the package; the last assertion reads its contents
            // back after the import.
            System.IO.File.WriteAllText(source, "[setup]");
            var setup = manager.ImportFile(source, "*.ini", editor.Id);
            manager.SaveVariable(new Variable(editor.Id) { Name = "Setup", Type = typeof(ImportedFile), Value = setup });
            // The blueprint asks the importer for "Port", which the wizard below answers with
            // 8080.
            var location = Export(site, asked: "Port");
            // Collection, layer and package are all deleted, so the import has to bring each of
            // them back.
            manager.DeleteCollection(site.Id);
            manager.DeleteLayer(site.Layers[0].Layer.Id);
            manager.DeletePackage(editor.Id);
            // Another category (none) may hold the name.
            manager.AddPackage(new Package { Name = "Editor" });
            Exception failure = null;
            Shell.Answer<WizardView>(wizard => Drive(wizard, async () =>
            {
                // Walks to the review page with 8080 as the value of the asked setting.
                await ToReview(wizard, location, port: "8080");
                // With deploying unticked, the wizard goes from review straight to progress,
                // skipping the connectivity checks.
                Field<RadCheckBox>(Page<ReviewPage>(wizard), "checkBoxDeploy").Checked = false;
                await Next<BlueprintProgressPage>(wizard);
                await Next<FinishedPage>(wizard);
                // No to the closing prompt keeps the wizard open.
                Shell.AnswerMessage(DialogResult.No);
                Click(wizard, "buttonFinish");
                // The wizard is still visible, so the No answer kept it open.
                Assert.True(wizard.Visible);
                // The answer is set before the click, since the prompt opens during it.
                Shell.AnswerMessage(DialogResult.Yes);
                Click(wizard, "buttonFinish");
            }, e => failure = e));
            Shell.Run(async () =>
            {
                Settings("Blueprint Import");
                // After OK the console refreshes the environment and tells the other consoles.
                await Shell.Until(() => Shell.Item(site.Id.ToString()) != null && Shell.Form.RefreshEnvironmentControl.Enabled);
            });
            Assert.Null(failure);
            var environment = Shell.Environment.Read().Environment;
            // One collection with one layer, "Base", as AddCollection built it.
            Assert.Equal("Base", Assert.Single(Assert.Single(environment.Collections).Layers).Layer.Name);
            // The package keeps its old id, and its name is "Editor" though another package was
            // added with that name.
            Assert.Equal("Editor", environment.Packages.Single(p => p.Id == editor.Id).Name);
            // The value given in the wizard is stored as the collection's override of "Port".
            Assert.Equal("8080", Assert.Single(environment.Collections[0].OverriddenVariables, v => v.Name == "Port").Value);
            // The file's contents are back at the path the environment gives for the imported
            // file.
            Assert.Equal("[setup]", System.IO.File.ReadAllText(environment.GetImportedFilePath(setup)));
        }

        [Fact]
        public void DeployingStopsAtTheConnectivityChecks()
        {
            Shell.Reset();
            var site = AddCollection();
            // No setting is asked, so ToReview below types no value.
            var location = Export(site);
            // Only the collection is deleted; the layer and package stay.
            UIDataController.Controller.Manager.DeleteCollection(site.Id);
            Exception failure = null;
            Shell.Answer<WizardView>(wizard => Drive(wizard, async () =>
            {
                await ToReview(wizard, location);
                // Deploying is ticked: this computer is checked first, and without CredSSP or a
                // valid service account it fails.
                await Next<ComputerConnectivityPage>(wizard);
                // The checks run in the background; the user waits until they are done.
                var page = Page<ComputerConnectivityPage>(wizard);
                // Waits for both the filled list and the re-enabled check button, which mark the
                // checks as done.
                await Shell.Until(() => Field<RadListView>(page, "listViewComputers").Items.Count > 0 && Field<RadButton>(page, "buttonCheckConnectivity").Enabled);
                Click(wizard, "buttonNext");
                // The connectivity page is still the one shown, so the failed check blocked Next.
                Assert.IsType<ComputerConnectivityPage>(Shell.Find<BaseWizardPage>(wizard).Single(p => p.Visible));
                Click(wizard, "buttonCancel");
            }, e => failure = e));
            Shell.Run(async () =>
            {
                Settings("Blueprint Import");
                await Task.Yield();
            });
            Assert.Null(failure);
            // The one message shown is the verification result.
            Assert.Equal(new[] { "All Blueprint computers verified." }, Shell.Seen);
            // Cancelling before the import left the environment with no collections.
            Assert.Empty(Shell.Environment.Read().Environment.Collections);
        }

        [Fact]
        public void CancellingTheEditorsSaveKeepsTheOpenedBlueprint()
        {
            Shell.Reset();
            var site = AddCollection();
            // Enough package files that the archive is still being written when the user cancels.
            var files = Path.Combine(site.Layers[0].Layer.Packages[0].Package.Path, "Files");
            Directory.CreateDirectory(files);
            // A thousand empty files under the package's Files folder.
            for (var i = 0; i < 1000; i++) System.IO.File.WriteAllText(Path.Combine(files, i + ".txt"), "");
            var location = Export(site);
            // The file's bytes before the editor opens it, compared at the end.
            var written = System.IO.File.ReadAllBytes(location);
            Exception failure = null;
            Shell.Answer<WizardView>(wizard => Drive(wizard, async () =>
            {
                Field<Control>(Page<BpExportMetadataWizardPage>(wizard), "saveToFileBrowseEditor").Text = location;
                await Shell.Until(() => Field<Control>(Page<BpExportMetadataWizardPage>(wizard), "textBoxName").Text == "Office");
                await Next<BpExportSelectCollectionsWizardPage>(wizard);
                await Next<BpExportCollectionOrderWizardPage>(wizard);
                await Next<BpExportPackageVariableWizardPage>(wizard);
                await Next<BpExportVariableValueLinkWizardPage>(wizard);
                await Next<BpExportReviewWizardPage>(wizard);
                // A plain click rather than Next, because Next would wait for the progress page to
                // stop being busy, and the cancel must come while it writes.
                Click(wizard, "buttonNext");
                var stage = Field<Control>(Page<BpExportProgressWizardPage>(wizard), "statusUpdateStageLabel");
                // "Do you want to stop the export?" is answered Yes while the archive is written.
                Shell.Answer<Form>(box => Drive(box, async () =>
                {
                    // Yes is given only once the stage label says the archive is being written.
                    await Shell.Until(() => stage.Text == "Writing the archive");
                    box.DialogResult = DialogResult.Yes;
                }, e => failure = e));
                Click(wizard, "buttonCancel");
            }, e => failure = e));
            Shell.Run(async () =>
            {
                Settings("Blueprint Editor");
                await Task.Delay(1000);
            });
            Assert.Null(failure);
            // The file is unchanged byte for byte, so the cancelled save left the opened blueprint
            // as it was.
            Assert.Equal(written, System.IO.File.ReadAllBytes(location));
        }

        /// <summary>
        /// Builds a "Tools" category with an "Editor" package whose "Port" setting is "80", a
        /// "Base" layer holding that package, and a "Site" collection holding the layer. Each
        /// object is added through the manager before the objects that refer to it.
        /// </summary>
        private static Collection AddCollection()
        {
            var manager = UIDataController.Controller.Manager;
            var category = new PackageCategory { Name = "Tools" };
            manager.AddPackageCategory(category);
            var editor = new Package { Name = "Editor", PackageCategory = category };
            manager.AddPackage(editor);
            manager.SaveVariable(new Variable(editor.Id) { Name = "Port", FriendlyName = "Port", Value = "80" });
            var layer = new Layer { Name = "Base", Packages = { new LayerPackage(editor, 1) } };
            manager.AddLayer(layer);
            var site = new Collection { Name = "Site", EventMapId = new Guid("2dcd71be-e8c8-49ba-b72d-e2860ace470e"), Layers = { new CollectionLayer(layer, 1) } };
            manager.AddCollection(site);
            return site;
        }

        /// <summary>
        /// Writes a blueprint of the collection that asks the importer for the package setting
        /// named <paramref name="asked"/>, if any.
        /// </summary>
        private static string Export(Collection collection, string asked = null)
        {
            // Writes to the same path the tests use for their own exports.
            var blueprint = new AMBlueprint { Name = "Office", Version = "1.0", Location = Path.Combine(Shell.Environment.CentralPath, "office.amblp") };
            blueprint.UpdateCollections(new List<Collection> { collection });
            // With asked left null, only variables whose Name is null match; AddCollection's
            // variables all have names, so none is asked.
            foreach (var variable in blueprint.Packages.SelectMany(p => p.GlobalVariables).Where(v => v.Variable.Name == asked))
            {
                blueprint.AddVisibleVariable(variable.Variable.Id, variable.Variable.ParentId);
            }

            blueprint.GetBluePrintZipper().SaveToZip(new BraviDor.Data.Threading.AMProgress(_ => { }), System.Threading.CancellationToken.None);
            return blueprint.Location;
        }

        /// <summary>
        /// Walks the import wizard with the blueprint file up to its review page, giving the
        /// setting the blueprint asks for, if any, the value <paramref name="port"/>.
        /// </summary>
        private static async Task ToReview(Form wizard, string location, string port = null)
        {
            // The file path is typed into the first import page, which then shows the file's
            // details on the next page.
            Type(Field<Control>(Page<SelectBlueprintFilePage>(wizard), "fileBrowseEditor"), location);
            await Next<BlueprintFileInfoPage>(wizard);
            await Next<ArchiveContentsPage>(wizard);
            await Next<AssignMediaPage>(wizard);
            await Next<AssignComputersPage>(wizard);
            await Next<VariableValuesPage>(wizard);
            if (port != null)
            {
                // The setting's editor appears only after the values page is shown, so the test
                // waits for it; with one asked setting there is one editor.
                await Shell.Until(() => Shell.Find<StringSettingValueControl>(wizard).Any());
                Shell.Find<RadTextBox>(Shell.Find<StringSettingValueControl>(wizard).Single()).Single().Text = port;
            }

            await Next<ReviewPage>(wizard);
        }

        /// <summary>
        /// Clicks the entry of the settings pop-out with that text.
        /// </summary>
        private static void Settings(string text)
        {
            // The pop-out menu is a private field of the settings controller; the entry is found
            // by its text.
            var item = Field<PopOutMenuForm>(AMSettingsMenuController.Controller, "_settingsMenu").Items.Single(i => i.Text == text);
            // OnClick is protected on Control, so it is invoked by reflection, which requires the
            // item to be a Control.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs the steps once the wizard is shown, on the UI thread, while its modal loop runs
        /// (not inside the harness's answering tick, which must go on answering the windows the
        /// steps open); a failure is reported and closes the wizard.
        /// </summary>
        internal static async void Drive(Form wizard, Func<Task> steps, Action<Exception> failed)
        {
            try
            {
                // Yielding first moves the steps out of the answering call, as the summary
                // requires.
                await Task.Yield();
                await Shell.Until(() => wizard.Visible);
                await steps();
            }
            catch (Exception exception)
            {
                // Closing the wizard after a failure ends its modal loop, so Shell.Run can return
                // and the test can assert the failure.
                failed(exception);
                wizard.Close();
            }
        }

        /// <summary>
        /// Single throws if no page of that type is visible, or more than one is.
        /// </summary>
        internal static T Page<T>(Form wizard) where T : Control => Shell.Find<T>(wizard).Single(p => p.Visible);

        /// <summary>
        /// T must implement IWizardPage, since the second wait casts to it.
        /// </summary>
        internal static async Task Next<T>(Form wizard) where T : Control
        {
            Click(wizard, "buttonNext");
            await Shell.Until(() => Shell.Find<T>(wizard).Any(p => p.Visible));
            // Waits until the shown page's content reports it is no longer busy, so the next step
            // doesn't act on a page still loading.
            await Shell.Until(() => !Shell.Find<T>(wizard).Cast<IWizardPage>().Single(p => p.Content.Visible).IsBusy);
        }

        /// <summary>
        /// Types the text into the box and leaves it (its bindings take the value).
        /// </summary>
        private static void Type(Control box, string text)
        {
            box.Text = text;
            // Each binding pushes the new text to its data source now rather than on losing focus.
            foreach (Binding binding in box.DataBindings) binding.WriteValue();
        }

        /// <summary>
        /// Buttons are private RadButton fields of the wizard, found by name.
        /// </summary>
        internal static void Click(Form wizard, string button) => Field<RadButton>(wizard, button).PerformClick();

        internal static T Field<T>(object owner, string name)
        {
            // GetField with NonPublic does not return private fields declared in base classes, so
            // each type up the chain is asked in turn.
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(owner);
            }
            // Reached only when no type in the chain has the field; the message names the runtime
            // type and the field.
            throw new MissingFieldException(owner.GetType().Name, name);
        }
    }
}
