/*
 * Covers the package screens end to end. It exercises the tree's context commands for new, import,
 * rename, remove, copy, export, category change, media and icon, and the package view's tabs for
 * properties, custom and plugin settings and action sets. Most tests seed data through the shared
 * DataManager, refresh the menu and open the package by its Id. They then drive dialogs through
 * answers registered before the command that shows them. Edits in a tab are stored by Save, and
 * each test reads the environment back from disk and checks Shell.Seen for the messages shown.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using BraviDor.Data;
using BraviDor.UI.Controls.ActionSetControls;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// Packages, from the tree's context menu and the package view.
    /// </summary>
    public class PackageTests
    {
        /// <summary>
        /// The data manager behind the UI, used to seed and read data outside the dialogs.
        /// </summary>
        private static DataManager Manager => UIDataController.Controller.Manager;

        [Fact]
        public void NewPackageIsAddedToTheCategoryItWasAskedFrom()
        {
            Shell.Reset();
            var category = AddCategory("Tools");
            // A package two categories below has the name typed first: the dialog refuses it and stays open.
            AddPackage("Viewer", AddCategory("Word", AddCategory("Office", category)));
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(category.Id.ToString());
                // The first name differs from Viewer only in case and is refused, leaving the
                // dialog open. The second Add with Editor is then accepted.
                Shell.Answer<AMPackageDialog>(d => { NameBox(d).Text = "viewer"; Click(d, "Add"); NameBox(d).Text = "Editor"; Click(d, "Add"); });
                await Shell.ContextCommand("New Package");
                // The new package's Id is taken from the in-memory environment to find its tree
                // item.
                Assert.NotNull(Shell.Item(UIDataController.Controller.Environment.Packages.Single(p => p.Name == "Editor").Id.ToString()));
            });
            // The refusal is the only message shown.
            Assert.Contains("already exists", Assert.Single(Shell.Seen));
            // Two packages are stored, Viewer and the new one, which sits in the category it was
            // asked from.
            var package = Shell.Environment.Read().Environment.Packages.Single(p => p.Name != "Viewer");
            Assert.Equal("Editor", package.Name);
            Assert.Equal(category.Id, package.PackageCategory.Id);
        }

        [Fact]
        public void NewPackageNamedLikeAnotherWithoutCategoryShowsTheErrorBox()
        {
            Shell.Reset();
            AddPackage("Editor");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open("PackagesRootMenu");
                // Editor and editor differ only in case, and neither has a category, so the name
                // is refused.
                Shell.Answer<AMPackageDialog>(d => { NameBox(d).Text = "editor"; Click(d, "Add"); });
                await Shell.ContextCommand("New Package");
            });
            Assert.Contains(Shell.Seen, text => text.Contains("already exists"));
            // Only the seeded package is stored.
            Assert.Single(Shell.Environment.Read().Environment.Packages);
        }

        [Fact]
        public void ImportedPackageArchiveLandsInTheCategory()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            var archive = Path.Combine(Shell.Environment.CentralPath, "editor.ampck");
            var category = AddCategory("Tools");
            Shell.Run(async () =>
            {
                // The package is exported and then deleted, so importing the archive brings back
                // the same Id.
                await Manager.ExportAMData(package, archive, CancellationToken.None, false, null);
                Manager.DeletePackage(package.Id);
                await Shell.Controller.RefreshMenu();
                await Shell.Open(category.Id.ToString());
                // The first Import click reads the archive and fills the tree with its one node;
                // the second click imports it.
                Shell.Answer<AMBrowseImportDialog>(async d =>
                {
                    Shell.Find<RadTextBox>(d).First().Text = archive;
                    Click(d, "Import");
                    await Shell.Until(() => Shell.Find<RadTreeView>(d).First().Nodes.Count == 1);
                    Click(d, "Import");
                });
                await Shell.ContextCommand("Import Package");
                Assert.NotNull(Shell.Item(package.Id.ToString()));
            });
            Assert.Empty(Shell.Seen);
            // The package lands in the opened category, although it had none when exported.
            Assert.Equal(category.Id, Shell.Environment.Read().Environment.Packages.Single(p => p.Id == package.Id).PackageCategory.Id);
        }

        [Fact]
        public void LayerArchiveIsRefusedAsAPackageImport()
        {
            Shell.Reset();
            var layer = new Layer { Id = Guid.NewGuid(), Name = "Base" };
            Manager.AddLayer(layer);
            var archive = Path.Combine(Shell.Environment.CentralPath, "base.amlay");
            Shell.Run(async () =>
            {
                // A layer archive, offered to the package import.
                await Manager.ExportAMData(layer, archive, CancellationToken.None, false, null);
                await Shell.Open("PackagesRootMenu");
                Shell.Answer<AMBrowseImportDialog>(async d =>
                {
                    Shell.Find<RadTextBox>(d).First().Text = archive;
                    Click(d, "Import");
                    // The dialog stays open after the refusal, so the handler closes it once the
                    // message has been recorded.
                    await Shell.Until(() => Shell.Seen.Any());
                    d.Close();
                });
                await Shell.ContextCommand("Import Package");
            });
            // The refusal is the only message, and no package was stored.
            Assert.Equal(new[] { "Selected archive is not valid." }, Shell.Seen);
            Assert.Empty(Shell.Environment.Read().Environment.Packages);
        }

        [Fact]
        public void RenamedPackageKeepsItsNewNameInTreeAndStore()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                // The first text box of the input dialog takes the new name.
                Shell.Answer<AMTextInputDialog>(d => { Shell.Find<RadTextBox>(d).First().Text = "Writer"; Click(d, "Rename"); });
                await Shell.ContextCommand("Rename Package");
                Assert.Equal("Writer", Shell.Item(package.Id.ToString()).Title);
            });
            // The stored name matches the tree title checked inside the run.
            Assert.Equal("Writer", Shell.Environment.Read().Environment.Packages.Single().Name);
        }

        [Fact]
        public void RemovedPackageLeavesTreeStoreAndLayers()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            // The package is also placed in a layer, so its removal must clear the layer's package
            // list as well.
            var layer = new Layer { Id = Guid.NewGuid(), Name = "Base", Packages = { new LayerPackage(package, 1) } };
            Manager.AddLayer(layer);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                // Yes answers the removal confirmation.
                Shell.AnswerMessage(DialogResult.Yes);
                await Shell.ContextCommand("Remove Package");
                Assert.False(InTree(package.Id));
            });
            var environment = Shell.Environment.Read().Environment;
            Assert.Empty(environment.Packages);
            Assert.Empty(environment.Layers.Single().Packages);
            // The package's folder on disk is deleted too.
            Assert.False(Directory.Exists(package.Path));
        }

        [Fact]
        public void CopiedPackageGetsTheSuggestedNameAndIsSelected()
        {
            Shell.Reset();
            var category = AddCategory("Tools");
            var package = AddPackage("Editor", category);
            // A file in the package folder checks that the copy carries the folder's contents.
            File.WriteAllText(Path.Combine(package.Path, "icon.png"), "icon");
            // Captures the name the dialog suggests, which is checked inside the run.
            string suggested = null;
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                Shell.Answer<AMPackageDialog>(d => { suggested = NameBox(d).Text; Click(d, "Add"); });
                await Shell.ContextCommand("Copy package");
                // The copy is selected in the tree once it is added, under the suggested name of
                // the original plus -Copy.
                Assert.Equal("Editor-Copy", Shell.Controller.CurrentMenuItem.Title);
                Assert.Equal("Editor-Copy", suggested);
            });
            Assert.Empty(Shell.Seen);
            var copy = Shell.Environment.Read().Environment.Packages.Single(p => p.Name == "Editor-Copy");
            // The copy stays in the original's category and has its own icon.png.
            Assert.Equal(category.Id, copy.PackageCategory.Id);
            Assert.True(File.Exists(Path.Combine(copy.Path, "icon.png")));
        }

        [Fact]
        public void PackageCopiedIntoAnotherCategoryMayKeepItsName()
        {
            Shell.Reset();
            var package = AddPackage("Editor", AddCategory("Tools"));
            var office = AddCategory("Office");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                // A case variant of the original's name is accepted because the copy goes to
                // Office, not Tools.
                Shell.Answer<AMPackageDialog>(d => { NameBox(d).Text = "editor"; Pick(d, "Office"); Click(d, "Add"); });
                await Shell.ContextCommand("Copy package");
            });
            Assert.Empty(Shell.Seen);
            // The copy is stored in Office.
            Assert.Equal(office.Id, Shell.Environment.Read().Environment.Packages.Single(p => p.Name == "editor").PackageCategory.Id);
        }

        [Fact]
        public void ExportedPackageArchiveListsThePackage()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            // The path is given without an extension. The exported file is read at the end with
            // .ampck added.
            var archive = Path.Combine(Shell.Environment.CentralPath, "out");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                Shell.Answer<AMBrowseDialog>(d => { Shell.Find<RadTextBox>(d).First().Text = archive; Click(d, "Export"); });
                await Shell.ContextCommand("Export package");
            });
            // The export reports a message naming the package, and the manifest lists exactly that
            // package.
            Assert.Contains(Shell.Seen, text => text.Contains("Editor"));
            Assert.Equal(package.Id, Manager.ReadImportManifest(archive + ".ampck").Packages.Single().Package.Id);
        }

        [Fact]
        public void PackageMovesToTheCategoryPicked()
        {
            Shell.Reset();
            var tools = AddCategory("Tools");
            var office = AddCategory("Office");
            var viewer = AddPackage("Viewer", tools);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(viewer.Id.ToString());
                // Office is picked in the dialog's tree and confirmed with OK.
                Shell.Answer<AMPackageDialog>(d => { Pick(d, "Office"); Click(d, "OK"); });
                await Shell.ContextCommand("Change Category");
                // The tree shows the package under Office straight after the command.
                Assert.Contains(Shell.Item(office.Id.ToString()).SubItems, i => i.IdentificationKey == viewer.Id.ToString());
            });
            Assert.Empty(Shell.Seen);
            Assert.Equal(office.Id, Shell.Environment.Read().Environment.Packages.Single().PackageCategory.Id);
        }

        [Fact]
        public void PackageIsNotMovedIntoACategoryHoldingItsName()
        {
            Shell.Reset();
            var tools = AddCategory("Tools");
            var viewer = AddPackage("Viewer", tools);
            // A package named viewer in Office, differing only in case, blocks the move.
            AddPackage("viewer", AddCategory("Office"));
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(viewer.Id.ToString());
                Shell.Answer<AMPackageDialog>(d => { Pick(d, "Office"); Click(d, "OK"); });
                await Shell.ContextCommand("Change Category");
            });
            // The refusal is the only message, and the package stays in Tools.
            Assert.Equal(new[] { "Package with this name already exists in other category" }, Shell.Seen);
            Assert.Equal(tools.Id, Shell.Environment.Read().Environment.Packages.Single(p => p.Id == viewer.Id).PackageCategory.Id);
        }

        [Fact]
        public void MediaRevisionPickedInTheBrowserIsAssigned()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            Shell.Run(async () =>
            {
                // Two revisions of one medium are created before the tree is built.
                await AddMedia(2);
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                Shell.Answer<MediaBrowserDialog>(async d =>
                {
                    var medias = Named<RadListView>(d, "mediaListView");
                    // The handler waits for the media list's single entry before selecting it.
                    await Shell.Until(() => medias.Items.Count == 1);
                    medias.SelectedItem = medias.Items[0];
                    var revisions = Named<RadListView>(d, "revisionsListView");
                    // Revision items carry their number as their value; revision 2 is picked.
                    revisions.SelectedItem = revisions.Items.First(i => (int)i.Value == 2);
                    Click(d, "OK");
                });
                await Shell.ContextCommand("Assign Media");
            });
            Assert.Empty(Shell.Seen);
            var assigned = Shell.Environment.Read().Environment.Packages.Single().MediaRevision;
            // The stored package points at revision 2.
            Assert.Equal(2, assigned.Revision);
        }

        [Fact]
        public void RemovingTheAssignmentClearsThePackagesMedia()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            Shell.Run(async () =>
            {
                // Revision 1 is assigned and saved before the tree is built, so the dialog opens
                // with an assignment to remove.
                var media = await AddMedia(1);
                package.MediaRevision = new MediaRevision(media.Id, 1);
                Manager.EditPackage(package);
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                Shell.Answer<MediaBrowserDialog>(d => Click(d, "Remove assignment"));
                await Shell.ContextCommand("Assign Media");
            });
            Assert.Empty(Shell.Seen);
            // After Remove assignment the stored revision counts as not set.
            Assert.True(MediaRevision.IsNullOrNotSet(Shell.Environment.Read().Environment.Packages.Single().MediaRevision));
        }

        [Fact]
        public void AssignMediaFromThePackageViewWithUnsavedEditsStopsAtTheLicenceCheck()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                // The description box sits on the Package tab's Properties sub-tab. The edit there
                // is left unsaved.
                var properties = await Tab<CustomPackagePropertyView>("Package", "Properties");
                Named<RadTextBox>(properties, "descriptionTextBox").Text = "Writes text";
                // Yes answers the save prompt raised by Assign Media.
                Shell.AnswerMessage(DialogResult.Yes);
                Shell.Action("Assign Media");
                // Two messages are expected: the save prompt, then one mentioning a licence. The
                // half-second delay leaves time for any further message before the checks.
                await Shell.Until(() => Shell.Seen.Count == 2);
                await Task.Delay(500);
                // The unsaved edit is still in the box.
                Assert.Equal("Writes text", Named<RadTextBox>(properties, "descriptionTextBox").Text);
            });
            Assert.Equal(2, Shell.Seen.Count);
            Assert.Equal("Do you want to save changes?", Shell.Seen[0]);
            Assert.Contains("licen", Shell.Seen[1]);
            // The stored description is still empty.
            Assert.Equal("", Shell.Environment.Read().Environment.Packages.Single().Description);
        }

        [Fact]
        public void ImportedMediaIsAssignedToThePackage()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            // A source folder with one file, imported as a new medium.
            var source = Directory.CreateDirectory(Path.Combine(Shell.Environment.CentralPath, "setup")).FullName;
            File.WriteAllText(Path.Combine(source, "setup.exe"), "setup");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                Shell.Answer<AMImportMediaDialog>(d =>
                {
                    // Vendor, software, version and language are typed into the dialog's
                    // drop-downs; they describe the medium being imported.
                    Named<RadDropDownList>(d, "dropDownListVendor").Text = "Vendor";
                    Named<RadDropDownList>(d, "dropDownListSoftware").Text = "Editor";
                    Named<RadDropDownList>(d, "dropDownListVersion").Text = "1.0";
                    Named<RadDropDownList>(d, "dropDownListLanguage").Text = "EN";
                    Named<RadTextBox>(d, "textboxSourcePath").Text = source;
                    Click(d, "Import");
                });
                await Shell.ContextCommand("Import new media");
            });
            Assert.Empty(Shell.Seen);
            // One medium exists. The package points at it, and revision 1 holds the copied
            // setup.exe.
            var media = Manager.ReadMedia().Single();
            Assert.Equal(media.Id, Shell.Environment.Read().Environment.Packages.Single().MediaRevision.MediaId);
            Assert.True(File.Exists(Path.Combine(Manager.GetPackageMediaRevisionPath(new MediaRevision(media.Id, 1)), "setup.exe")));
        }

        [Fact]
        public void ImageSetAsIconIsStoredAt16PixelsAndShownInTheTree()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            var image = Path.Combine(Shell.Environment.CentralPath, "big.png");
            // A 32 by 32 PNG, so scaling down to 16 can be seen.
            using (var bitmap = new Bitmap(32, 32)) bitmap.Save(image, ImageFormat.Png);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                Shell.AnswerFile(image);
                await Shell.ContextCommand("Set icon");
                // The tree node's image is 16 pixels wide right after the command.
                Assert.Equal(16, Node(package.Id).Image.Width);
            });
            Assert.Empty(Shell.Seen);
            // The stored icon.png is 16 by 16.
            using (var icon = Image.FromFile(Path.Combine(package.Path, "icon.png"))) Assert.Equal(new Size(16, 16), icon.Size);
        }

        [Fact]
        public void IconFilesGiveAnIconButProgramsShowTheyHaveNone()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            var ico = Path.Combine(Shell.Environment.CentralPath, "app.ico");
            // A 16 by 16 icon file built from a bitmap's icon handle.
            using (var bitmap = new Bitmap(16, 16))
            using (var icon = Icon.FromHandle(bitmap.GetHicon()))
            using (var file = File.Create(ico)) icon.Save(file);
            var program = Path.Combine(Shell.Environment.CentralPath, "app.exe");
            // A program file with no icon in it.
            File.WriteAllText(program, "MZ");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                Shell.AnswerFile(program);
                await Shell.ContextCommand("Set icon");
                // The failed attempt writes no icon.png.
                Assert.False(File.Exists(Path.Combine(package.Path, "icon.png")));
                Shell.AnswerFile(ico);
                await Shell.ContextCommand("Set icon");
            });
            // The only message is the failure for the program; the later .ico attempt stores
            // icon.png.
            Assert.Equal(new[] { "Could not get an icon from the file " + program + "." }, Shell.Seen);
            Assert.True(File.Exists(Path.Combine(package.Path, "icon.png")));
        }

        [Fact]
        public void OpenedPackageShowsItsTabsUnderALock()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                var tabs = Shell.Find<RadPageView>().First();
                // Four top-level tabs in this order, and the status strip reports the package
                // locked by the current user.
                Assert.Equal(new[] { "Package", "Active Directory", "Deployment", "Maintenance" }, tabs.Pages.Select(p => p.Text));
                Assert.StartsWith("Locked for editing by you.", Shell.Form.BottomStatusStrip.Text);
                tabs.SelectedPage = tabs.Pages.Single(p => p.Text == "Deployment");
                // Selecting Deployment is followed by a wait until both its actions and settings
                // views are found.
                await Shell.Until(() => Shell.Find<PluginPackageActionsView>().Any() && Shell.Find<PluginPackageSettingsView>().Any());
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void EditedPropertiesAreSavedWithTheSaveButton()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                var properties = await Tab<CustomPackagePropertyView>("Package", "Properties");
                Named<RadTextBox>(properties, "descriptionTextBox").Text = "Writes text";
                // The description reaches storage through the form's Save button.
                Save();
            });
            Assert.Empty(Shell.Seen);
            Assert.Equal("Writes text", Shell.Environment.Read().Environment.Packages.Single().Description);
        }

        [Fact]
        public void CustomSettingAddedInTheDialogIsStoredOnSave()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                var settings = await Tab<CustomPackageSettingsView>("Package", "Settings");
                // The test waits until the Add button is enabled before clicking it.
                await Shell.Until(() => Named<RadButton>(settings, "buttonAdd").Enabled);
                // This handler runs when buttonAdd opens the dialog further down.
                Shell.Answer<CustomPackageSettingsDialog>(d =>
                {
                    var pages = Named<RadPageView>(d, "pageViewSettings");
                    Named<RadTextBox>(d, "textBoxShortName").Text = "Port";
                    // Without a display name the dialog's own check answers.
                    Click(d, "Add");
                    // The remaining fields are filled on the Advanced page and in the value panel
                    // before the second Add.
                    pages.SelectedPage = pages.Pages.Single(p => p.Text == "Advanced");
                    Named<RadTextBoxControl>(d, "textBoxDescription").Text = "Listens here";
                    Named<RadDropDownList>(d, "dropDownGroup").Text = "Network";
                    Named<RadSpinEditor>(d, "radSpinEditorDisplayOrder").Value = 5;
                    Named<RadTextBox>(d, "textBoxLongName").Text = "Port number";
                    // The value box is the only text box inside panelValue.
                    Shell.Find<RadTextBox>(Named<Control>(d, "panelValue")).Single().Text = "8080";
                    Click(d, "Add");
                    // The second Add, with all fields filled, creates the setting; Close then
                    // leaves the dialog before Save.
                    Click(d, "Close");
                });
                Named<RadButton>(settings, "buttonAdd").PerformClick();
                Save();
            });
            Assert.Empty(Shell.Seen);
            var manager = Shell.Environment.Read();
            // Private variables are loaded separately before they can be checked.
            manager.ReadPrivateVariables(package.Id);
            var variable = manager.Environment.Packages.Single().PrivateVariables.Single();
            // The short name, long name and value, then the description, group and order typed in
            // the dialog, are all stored.
            Assert.Equal(("Port", "Port number", "8080"), (variable.Name, variable.FriendlyName, (string)variable.Value));
            Assert.Equal(("Listens here", "Network", 5), (variable.Description, variable.VariableDisplayGroup, variable.DisplayOrderNumber));
        }

        [Fact]
        public void CustomSettingsEditedMadeGlobalOrRemovedAreStoredSoOnSave()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            // Two private settings are stored beforehand, so the view shows two rows.
            var port = new Variable(package.Id, VariableScope.Private) { Name = "Port", FriendlyName = "Port", Type = typeof(string), Value = "80" };
            var host = new Variable(package.Id, VariableScope.Private) { Name = "Host", FriendlyName = "Host", Type = typeof(string), Value = "a" };
            Manager.SaveVariable(port);
            Manager.SaveVariable(host);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                var settings = await Tab<CustomPackageSettingsView>("Package", "Settings");
                await Shell.Until(() => Shell.Find<PackageCustomSettingDecorator>(settings).Count() == 2);
                // The rows are keyed by variable name so each button can be found.
                var rows = Shell.Find<PackageCustomSettingDecorator>(settings).ToDictionary(r => r.VariableControl.Value.Name);
                // Answered before the edit click: the long name becomes Port number and is saved
                // in the dialog.
                Shell.Answer<CustomPackageSettingsDialog>(d => { Named<RadTextBox>(d, "textBoxLongName").Text = "Port number"; Click(d, "Save"); });
                Named<RadButton>(rows["Port"], "buttonEdit").PerformClick();
                Named<RadCheckBox>(rows["Port"], "checkBoxGlobal").Checked = true;
                // Port is made global and Host is deleted; both reach storage through the Save
                // below.
                Named<RadButton>(rows["Host"], "buttonDelete").PerformClick();
                Save();
            });
            Assert.Empty(Shell.Seen);
            var manager = Shell.Environment.Read();
            manager.ReadPrivateVariables(package.Id);
            // No private variable remains. Port is now a global variable parented to the package,
            // carrying its new name.
            Assert.Empty(manager.Environment.Packages.Single().PrivateVariables);
            Assert.Equal("Port number", manager.Environment.Variables.Single(v => v.ParentId == package.Id).FriendlyName);
        }

        [Fact]
        public void PluginSettingOverriddenForThePackageIsStoredWithIt()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                var settings = await Tab<PluginPackageSettingsView>("Deployment", "Settings");
                // The test waits for the plugin setting's row before using it.
                await Shell.Until(() => Shell.Find<PackageComponentSettingDecorator>(settings).Any());
                var row = Shell.Find<PackageComponentSettingDecorator>(settings).Single();
                // Ticking checkBoxConfigured overrides the plugin setting for this package, and
                // the first text box of its control takes the value.
                Named<AMCheckBox>(row, "checkBoxConfigured").Checked = true;
                Shell.Find<RadTextBox>(row.VariableControl).First().Text = "90";
                Save();
            });
            Assert.Empty(Shell.Seen);
            // One override, holding 90, is stored with the package.
            var overridden = Shell.Environment.Read().Environment.Packages.Single().OverriddenVariables.Single();
            Assert.Equal("90", overridden.Value);
        }

        [Fact]
        public void OverrideNoLongerConfiguredIsRemovedFromThePackage()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            // InstallTimeout is a plugin setting. An override of 90 for this package is stored
            // beforehand.
            var timeout = UIDataController.Controller.Environment.Variables.Single(v => v.Name == "InstallTimeout");
            Manager.SaveOverride(new OverriddenVariable(timeout) { Scope = Scope.Package, ScopeElementId = package.Id, Value = "90" });
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                var settings = await Tab<PluginPackageSettingsView>("Deployment", "Settings");
                await Shell.Until(() => Shell.Find<PackageComponentSettingDecorator>(settings).Any());
                // Unticking the only row drops the override on Save.
                Named<AMCheckBox>(Shell.Find<PackageComponentSettingDecorator>(settings).Single(), "checkBoxConfigured").Checked = false;
                Save();
            });
            Assert.Empty(Shell.Seen);
            Assert.Empty(Shell.Environment.Read().Environment.Packages.Single().OverriddenVariables);
        }

        [Fact]
        public void ActionSetWithAnItemAddedInTheActionsTabIsStored()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                var actions = await Tab<ActionSetTreeView>("Deployment", "Actions");
                var add = Named<RadDropDownButton>(actions, "dropDownButtonAdd");
                // The first entry creates an action set, and the second adds a Run command item to
                // it.
                add.Items.Single(i => i.Text == "Action Set").PerformClick();
                add.Items.Single(i => i.Text == "Run command").PerformClick();
                var item = Shell.Find<ActionItemView>(Shell.Find<PluginPackageActionsView>().Single()).Single();
                // The first text box of the item's first variable control receives setup.cmd.
                Shell.Find<RadTextBox>(Shell.Find<VariableControls.AbstractVariableControl>(item).First()).First().Text = "setup.cmd";
                Save();
            });
            Assert.Empty(Shell.Seen);
            var manager = Shell.Environment.Read();
            // Action items are loaded separately before they can be checked.
            manager.ReadActionItems(package.Id);
            var set = manager.Environment.Packages.Single().ActionSets.Single();
            // The new set gets the default name. Its one item is of the Run command template and
            // carries setup.cmd among its variables.
            Assert.Equal("Default action set", set.Name);
            var stored = set.ActionItems.Single();
            Assert.Equal("Run command", stored.ActionItemTemplate.Name);
            Assert.Contains(manager.Environment.GetVariables(null, null, null, stored), v => (string)v.Value == "setup.cmd");
        }

        [Fact]
        public void ActionSetCopiedToAnotherPackageKeepsItsItemWhileTheOriginalsItemIsRemoved()
        {
            Shell.Reset();
            var source = AddPackage("Editor");
            // The Id of the source's one item is kept to compare with the copy's.
            var original = AddActionSet(source).ActionItems.Single().Id;
            var target = AddPackage("Viewer");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(source.Id.ToString());
                var tree = Named<RadTreeView>(await Tab<ActionSetTreeView>("Deployment", "Actions"), "treeView");
                tree.SelectedNode = tree.Nodes.Single();
                // The whole set is copied, then its item is removed from the source before saving.
                // The copy already taken keeps the item.
                ContextMenu(tree, "&Copy");
                tree.SelectedNode = tree.Nodes.Single().Nodes.Single();
                ContextMenu(tree, "&Remove");
                Save();
                await Shell.Open(target.Id.ToString());
                tree = Named<RadTreeView>(await Tab<ActionSetTreeView>("Deployment", "Actions"), "treeView");
                // With no node selected, Paste adds the set at the root of the target's tree.
                tree.SelectedNode = null;
                ContextMenu(tree, "&Paste");
                Save();
            });
            Assert.Empty(Shell.Seen);
            var manager = Shell.Environment.Read();
            manager.ReadActionItems(source.Id);
            manager.ReadActionItems(target.Id);
            var packages = manager.Environment.Packages;
            // The source keeps its set with no items. The target gets the Install set with one
            // item under a new Id.
            Assert.Empty(packages.Single(p => p.Id == source.Id).ActionSets.Single().ActionItems);
            var copy = packages.Single(p => p.Id == target.Id).ActionSets.Single();
            Assert.Equal("Install", copy.Name);
            Assert.NotEqual(original, copy.ActionItems.Single().Id);
        }

        [Fact]
        public void ActionItemCutIntoAnotherSetIsThereOnceOnReopeningAndInTheExport()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            var install = AddActionSet(package);
            package.ActionSets.Add(new ActionSet { Id = Guid.NewGuid(), Name = "Remove", PluginId = install.PluginId, Enabled = true, OrderNumber = 1 });
            // A second set, Remove, in the same plugin as Install, is stored before the run.
            Manager.EditPackage(package);
            var item = install.ActionItems.Single().Id;
            // The path is given without an extension; the export adds .ampck, as read at the end.
            var archive = Path.Combine(Shell.Environment.CentralPath, "out");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                var tree = Named<RadTreeView>(await Tab<ActionSetTreeView>("Deployment", "Actions"), "treeView");
                tree.SelectedNode = tree.Nodes.Single(n => n.Text == "Install").Nodes.Single();
                // The Install item is cut and pasted onto the Remove set, then saved.
                ContextMenu(tree, "Cu&t");
                tree.SelectedNode = tree.Nodes.Single(n => n.Text == "Remove");
                ContextMenu(tree, "&Paste");
                Save();
                // Leaving for the root menu and reopening the package shows what was stored.
                await Shell.Open("PackagesRootMenu");
                await Shell.Open(package.Id.ToString());
                tree = Named<RadTreeView>(await Tab<ActionSetTreeView>("Deployment", "Actions"), "treeView");
                // The only item node sits under Remove.
                Assert.Equal(new[] { "Remove" }, Shell.Nodes(tree.Nodes).Where(n => n.Tag is ActionItem).Select(n => n.Parent.Text));
                Shell.Answer<AMBrowseDialog>(d => { Shell.Find<RadTextBox>(d).First().Text = archive; Click(d, "Export"); });
                await Shell.ContextCommand("Export package");
            });
            // The archive holds exactly one entry for the item, named with its Id plus .xml.
            using (var zip = Ionic.Zip.ZipFile.Read(archive + ".ampck")) Assert.Single(zip.Entries, e => e.FileName.EndsWith(item + ".xml"));
        }

        [Fact]
        public void ActionSetRenamedFilteredAndItemMovedUpAreStored()
        {
            Shell.Reset();
            var package = AddPackage("Editor");
            var set = AddActionSet(package);
            // Install MSI is added with order 1, after the Run command item that AddActionSet
            // created.
            var msi = UIDataController.Controller.Environment.ActionItemTemplates.Single(t => t.Name == "Install MSI").CreateInstance(package.Id);
            msi.ActionSetId = set.Id;
            msi.OrderNumber = 1;
            Manager.AddActionItem(package.Id, msi);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(package.Id.ToString());
                var actions = await Tab<ActionSetTreeView>("Deployment", "Actions");
                var tree = Named<RadTreeView>(actions, "treeView");
                // The last node, Install MSI, is moved up.
                tree.SelectedNode = tree.Nodes.Single().Nodes.Last();
                Named<RadButton>(actions, "buttonUp").PerformClick();
                tree.SelectedNode = tree.Nodes.Single();
                var setView = Shell.Find<ActionSetView>().Single();
                Shell.Find<RadTextBox>(setView).First().Text = "Setup";
                // The filter dialog is answered with an expression and OK before buttonFilter
                // opens it.
                Shell.Answer<FilterExpressionBuilderDialog>(d => { d.Expression = "Domain = 'lab'"; Click(d, "OK"); });
                Named<RadButton>(setView, "buttonFilter").PerformClick();
                Save();
            });
            Assert.Empty(Shell.Seen);
            var manager = Shell.Environment.Read();
            manager.ReadActionItems(package.Id);
            var stored = manager.Environment.Packages.Single().ActionSets.Single();
            Assert.Equal(("Setup", "Domain = 'lab'"), (stored.Name, stored.FilterExpression));
            // The set is stored renamed and filtered, with Install MSI now ordered before Run
            // command.
            Assert.Equal(new[] { "Install MSI", "Run command" }, stored.ActionItems.OrderBy(i => i.OrderNumber).Select(i => i.ActionItemTemplate.Name));

            // The set is removed with both its items.
            Shell.Run(async () =>
            {
                // The package is still open from the first run, so only the tab is looked up
                // again.
                var tree = Named<RadTreeView>(await Tab<ActionSetTreeView>("Deployment", "Actions"), "treeView");
                tree.SelectedNode = tree.Nodes.Single();
                ContextMenu(tree, "&Remove");
                Save();
                // The tree is empty once the set is removed, and storage has no sets left for the
                // package.
                Assert.Empty(tree.Nodes);
            });
            Assert.Empty(Shell.Seen);
            manager = Shell.Environment.Read();
            manager.ReadActionItems(package.Id);
            Assert.Empty(manager.Environment.Packages.Single().ActionSets);
        }

        /// <summary>
        /// Ids are set here before the add, so they are known straight away.
        /// </summary>
        private static PackageCategory AddCategory(string name, PackageCategory parent = null)
        {
            var category = new PackageCategory { Id = Guid.NewGuid(), Name = name, Parent = parent };
            Manager.AddPackageCategory(category);
            return category;
        }

        /// <summary>
        /// The package gets a fresh Id and an optional category before it is stored.
        /// </summary>
        private static Package AddPackage(string name, PackageCategory category = null)
        {
            var package = new Package { Id = Guid.NewGuid(), Name = name, PackageCategory = category };
            Manager.AddPackage(package);
            return package;
        }

        /// <summary>
        /// Writes one setup.iso and calls MoveFilesTask once per revision into the medium's folder.
        /// With 2, the browser lists revisions 1 and 2.
        /// </summary>
        internal static async Task<MediaInfo> AddMedia(int revisions)
        {
            var media = new MediaInfo { Vendor = "Vendor", SoftwareName = "Editor", Version = "1.0", Language = "EN" };
            var source = Path.Combine(Shell.Environment.CentralPath, "setup.iso");
            File.WriteAllText(source, "setup");
            for (var i = 0; i < revisions; i++)
            {
                await Manager.MoveFilesTask(source, Manager.GetMediaFolder(media, source), null, CancellationToken.None);
            }
            return media;
        }

        /// <summary>
        /// The first tree node whose menu item key is the Id's text. First throws if none matches.
        /// </summary>
        private static RadTreeNode Node(Guid id) =>
            Shell.Nodes(Shell.Find<RadTreeView>(Shell.Form.MenuControl).First().Nodes).First(n => ((AMMenuItem)n.Tag).IdentificationKey == id.ToString());

        /// <summary>
        /// Selects the open package's tab and its sub-tab with those texts and returns its view.
        /// </summary>
        internal static async Task<T> Tab<T>(string page, string tab) where T : Control
        {
            // The first page view found is the package's top-level tabs; the selected page's inner
            // tabs are awaited before use.
            var tabs = Shell.Find<RadPageView>().First();
            tabs.SelectedPage = tabs.Pages.Single(p => p.Text == page);
            await Shell.Until(() => Shell.Find<RadPageView>(tabs.SelectedPage).Any());
            var inner = Shell.Find<RadPageView>(tabs.SelectedPage).First();
            inner.SelectedPage = inner.Pages.Single(p => p.Text == tab);
            // Exactly one view of type T must be on that sub-tab, or Single throws.
            return Shell.Find<T>(inner.SelectedPage).Single();
        }

        /// <summary>
        /// Clicks the main form's save button. The tests read storage after this click to check tab
        /// edits.
        /// </summary>
        internal static void Save() => ((RadButton)Shell.Form.SaveControl).PerformClick();

        /// <summary>
        /// Gives the package a set "Install" of the Deployment plugin with one "Run command" item.
        /// </summary>
        private static ActionSet AddActionSet(Package package)
        {
            var environment = UIDataController.Controller.Environment;
            var set = new ActionSet { Id = Guid.NewGuid(), Name = "Install", PluginId = environment.Plugins.Single(p => p.Name == "Deployment").Id, Enabled = true };
            package.ActionSets.Add(set);
            // The set is stored with the package before the item is added, and the item links to
            // it through its ActionSetId.
            Manager.EditPackage(package);
            var item = environment.ActionItemTemplates.Single(t => t.Name == "Run command").CreateInstance(package.Id);
            item.ActionSetId = set.Id;
            Manager.AddActionItem(package.Id, item);
            return set;
        }

        /// <summary>
        /// Opens the tree's context menu, as a right click does, and clicks its entry with that text.
        /// </summary>
        private static void ContextMenu(RadTreeView tree, string entry)
        {
            // The menu is shown at the tree's origin before the entry is clicked. Entry texts
            // include their mnemonic ampersands, such as &Copy.
            tree.RadContextMenu.Show(tree, Point.Empty);
            tree.RadContextMenu.Items.Single(i => i.Text == entry).PerformClick();
        }

        /// <summary>
        /// The same search as Node, but it answers whether any node matches.
        /// </summary>
        private static bool InTree(Guid id) =>
            Shell.Nodes(Shell.Find<RadTreeView>(Shell.Form.MenuControl).First().Nodes).Any(n => ((AMMenuItem)n.Tag).IdentificationKey == id.ToString());

        /// <summary>
        /// Searches all nested controls by name. Single throws if none or several match, and the
        /// cast throws if the type differs.
        /// </summary>
        internal static T Named<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        /// <summary>
        /// The first text box in the dialog is taken as the name field.
        /// </summary>
        private static RadTextBox NameBox(Form dialog) => Shell.Find<RadTextBox>(dialog).First();

        /// <summary>
        /// Matches the button by its shown text and clicks the first one found.
        /// </summary>
        internal static void Click(Form dialog, string button) => Shell.Find<RadButton>(dialog).First(b => b.Text == button).PerformClick();

        private static void Pick(Form dialog, string node)
        {
            var tree = Shell.Find<RadTreeView>(dialog).First();
            // Selects the first node anywhere in the dialog's tree with that text.
            tree.SelectedNode = Shell.Nodes(tree.Nodes).First(n => n.Text == node);
        }
    }
}
