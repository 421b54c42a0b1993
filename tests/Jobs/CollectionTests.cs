/*
 * Drives collection features through the running UI, the way a user reaches them. Each test resets
 * the shell and seeds collections, layers, packages or computers straight through the data
 * manager. Inside Shell.Run it calls Prepare to open a tree item, then invokes a context command,
 * an action or a tab. Dialogs the command opens are handled by callbacks registered beforehand
 * with Shell.Answer, and Later defers steps that open further windows. After the run, each test
 * reads the stored environment back (OnDisk or Shell.Environment.Read) and compares Shell.Seen
 * with the message texts it expects, usually none.
 */
using System.IO;
using System.Threading;
using BraviDor.Data;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;
using WellKnown = AM.Data.WellKnown.WellKnown;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// Collections, run as a user runs them, from the tree's context menu,
    /// the action list and the tabs of the collection view.
    /// </summary>
    public class CollectionTests
    {
        /// <summary>
        /// Event map ids used as collection types. A collection's tabs depend on its type:
        /// OpenedCollectionShowsThePluginTabsOfItsType shows Golden adding Hypervisor and Imaging
        /// to the Rds set.
        /// </summary>
        private static readonly Guid Rds = WellKnown.EventMaps.RdsSessionHostEventMap.Id;
        private static readonly Guid Golden = WellKnown.EventMaps.GoldenImageEventMap.Id;
        /// <summary>
        /// Compared with PluginId to pick the settings view on the Deployment tab in
        /// PluginSettingIsOverriddenForTheCollectionAndFallsBack.
        /// </summary>
        private static readonly Guid Deployment = new Guid("dc3883bd-db0a-4416-a147-bf9d42046307");

        /// <summary>
        /// Expression-bodied, so it is read from the controller on every access rather than cached,
        /// and always follows the manager the controller holds at that moment.
        /// </summary>
        private static DataManager Manager => UIDataController.Controller.Manager;

        [Fact]
        public void RootListShowsTopCollectionsWithTheirDescendantCount()
        {
            Shell.Reset();
            var top = AddCollection("Top", Rds);
            // Grandchild sits under Child, which sits under Top. Top therefore counts two
            // descendants and Other none, so the Collections column counts every level, not only
            // direct children.
            AddCollection("Grandchild", Rds, AddCollection("Child", Rds, top.Id).Id);
            AddCollection("Other", Rds);
            Shell.Run(async () =>
            {
                await Prepare();
                var grid = Shell.Find<RadGridView>().Single();
                // Only top-level collections become rows, in the order they were added: "Top:2"
                // then "Other:0".
                Assert.Equal(new[] { "Top:2", "Other:0" }, grid.Rows.Select(r => r.Cells["Name"].Value + ":" + r.Cells["Collections"].Value));
                // The root list has nothing to edit, so its save control is expected to stay
                // hidden.
                Assert.False(Shell.Form.SaveControl.Visible);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void NewCollectionGoesUnderTheCollectionItWasAskedOn()
        {
            Shell.Reset();
            // The parent is Golden-typed, yet the asserts below expect the new child to be Rds, so
            // the child does not take its parent's type.
            var parent = AddCollection("Servers", Golden);
            Shell.Run(async () =>
            {
                await Prepare(parent.Id);
                // Registered before the command, so the dialog that New Collection opens is filled
                // in and confirmed without waiting for input.
                Shell.Answer<AMCollectionDialog>(d =>
                {
                    d.CollectionName = "Web";
                    PressOk(d);
                });
                await Shell.ContextCommand("New Collection");
                // Flattens the menu tree to find the new node. Its parent's tag key must equal the
                // parent collection id, which shows the node was placed under the collection the
                // command was asked on.
                var node = Shell.Nodes(Shell.Find<RadTreeView>(Shell.Form.MenuControl).First().Nodes).Single(n => n.Text == "Web");
                Assert.Equal(parent.Id.ToString(), ((AMMenuItem)node.Parent.Tag).IdentificationKey);
            });
            // Read back from storage rather than the UI, which proves the dialog's result was
            // written.
            var added = Shell.Environment.Read().Environment.Collections.Single(c => c.Name == "Web");
            Assert.Equal(parent.Id, added.ParentId);
            Assert.Equal(Rds, added.EventMapId);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ExistingNamesAreRefusedWhenAddingOrRenaming()
        {
            Shell.Reset();
            var first = AddCollection("Servers", Rds);
            AddCollection("Desktops", Rds);
            Shell.Run(async () =>
            {
                await Prepare(first.Id);
                // Deferred with Later because pressing OK opens an error box, and that box must be
                // answered while this dialog is still open. The dialog is then cancelled so the
                // command can return.
                Shell.Answer<AMCollectionDialog>(d => Later(d, () =>
                {
                    // Differs from the existing Servers only in letter case, so the test expects
                    // the duplicate check to ignore case.
                    d.CollectionName = "SERVERS";
                    PressOk(d);
                    d.CancelButton.PerformClick();
                }));
                await Shell.ContextCommand("New Collection");
                Shell.Answer<AMTextInputDialog>(d => Later(d, () =>
                {
                    // Renames the opened Servers to a case variant of the other collection,
                    // Desktops.
                    Shell.Find<RadTextBox>(d).First().Text = "desktops";
                    PressOk(d);
                    d.CancelButton.PerformClick();
                }));
                await Shell.ContextCommand("Rename Collection");
            });
            // One refusal for each attempt: the add and the rename.
            Assert.Equal(new[] { "Collection with this name already exists", "Collection with this name already exists" }, Shell.Seen);
            // Sorted so the check does not depend on storage order. Both original names, and no
            // third, mean neither attempt wrote anything.
            Assert.Equal(new[] { "Desktops", "Servers" }, Shell.Environment.Read().Environment.Collections.Select(c => c.Name).OrderBy(n => n));
        }

        [Fact]
        public void ImportedArchiveIsPreviewedWithItsPackagesAndAddedToTheTree()
        {
            Shell.Reset();
            var archive = Path.Combine(Shell.Environment.CentralPath, "servers.amcol");
            var top = AddCollection("Servers", Rds);
            var child = AddCollection("Web", Rds, top.Id);
            var package = new Package { Name = "Browser" };
            Manager.AddPackage(package);
            // Gives the child a package before export, so the archive carries a two-level tree
            // with a package link.
            child.Packages.Add(new CollectionPackage(package, 0));
            Manager.EditCollection(child);
            Manager.ExportAMData(top, archive, CancellationToken.None, false, null).Wait();
            // Removed before the import, so the collections the asserts look up by their old ids
            // can only come from the archive.
            Manager.DeleteCollection(top.Id);
            // Filled inside the dialog callback and checked after the run ends.
            List<string> preview = null;
            Shell.Run(async () =>
            {
                await Prepare();
                Shell.Answer<AMBrowseImportDialog>(d => Later(d, async () =>
                {
                    var path = Shell.Find<RadTextBox>(d).First();
                    path.Text = archive;
                    PressOk(d);
                    // The path is locked once the preview is shown; a failed preview shows a box.
                    await Shell.Until(() => path.ReadOnly || Shell.Seen.Any());
                    // Expected order: the collection, its child, then the child's package.
                    preview = Shell.Nodes(Shell.Find<RadTreeView>(d).First().Nodes).Select(n => n.Text).ToList();
                    // Confirms only when the preview appeared. Otherwise it cancels so the run can
                    // end, and the error box text is left in Shell.Seen for the asserts.
                    if (path.ReadOnly) PressOk(d);
                    else d.CancelButton.PerformClick();
                }));
                await Shell.ContextCommand("Import Collection");
            });
            Assert.Empty(Shell.Seen);
            Assert.Equal(new[] { "Servers", "Web", "Browser" }, preview);
            // The imported child is back in the tree under its exported id.
            Assert.NotNull(Shell.Item(child.Id.ToString()));
            // The package link survives the round trip by package id.
            Assert.Equal(package.Id, Shell.Environment.Read().Environment.Collections.Single(c => c.Id == child.Id).Packages.Single().Package.Id);
        }

        [Fact]
        public void ArchiveIsNotImportedBelowOneOfItsOwnCollections()
        {
            Shell.Reset();
            var archive = Path.Combine(Shell.Environment.CentralPath, "servers.amcol");
            var top = AddCollection("Servers", Rds);
            Manager.ExportAMData(top, archive, CancellationToken.None, false, null).Wait();
            Shell.Run(async () =>
            {
                // Opens the archive's own top collection, so importing here would place Servers
                // below itself.
                await Prepare(top.Id);
                Shell.Answer<AMBrowseImportDialog>(d => Later(d, async () =>
                {
                    var path = Shell.Find<RadTextBox>(d).First();
                    path.Text = archive;
                    PressOk(d);
                    // Waits for the preview, which locks the path, then confirms to reach the
                    // refusal.
                    await Shell.Until(() => path.ReadOnly);
                    PressOk(d);
                }));
                await Shell.ContextCommand("Import Collection");
            });
            Assert.Contains(Shell.Seen, text => text.Contains("cyclic dependency"));
            // Single proves there is still just one collection, and it keeps an empty parent id,
            // so nothing was imported under it.
            Assert.Equal(Guid.Empty, Shell.Environment.Read().Environment.Collections.Single().ParentId);
        }

        [Fact]
        public void RenamedCollectionIsSavedAndRetitled()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                Shell.Answer<AMTextInputDialog>(d =>
                {
                    Shell.Find<RadTextBox>(d).First().Text = "Hosts";
                    PressOk(d);
                });
                await Shell.ContextCommand("Rename Collection");
            });
            // Checks the tree item's title and the stored name separately, since either one could
            // change without the other.
            Assert.Equal("Hosts", Shell.Item(collection.Id.ToString()).Title);
            Assert.Equal("Hosts", OnDisk(collection.Id).Name);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void RemovedCollectionTakesItsChildrenAndFreesItsComputers()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            var child = AddCollection("Web", Rds, collection.Id);
            var computer = new Computer { Name = "PC1", CollectionId = child.Id };
            Shell.Run(async () =>
            {
                // The computer is added through the prepare step, between leaving the dashboard
                // and refreshing the tree.
                await Prepare(collection.Id, () => Manager.AddComputer(computer));
                // Answers the removal confirmation with Yes.
                Shell.AnswerMessage(DialogResult.Yes);
                await Shell.ContextCommand("Remove Collection");
            });
            Assert.Null(Shell.Item(collection.Id.ToString()));
            // The child is gone too, although only the parent was removed.
            Assert.Null(Shell.Item(child.Id.ToString()));
            var environment = Shell.Environment.Read().Environment;
            Assert.Empty(environment.Collections);
            // The computer itself is kept, but its collection id is reset to Guid.Empty.
            Assert.Equal(Guid.Empty, environment.Computers.Single().CollectionId);
        }

        [Fact]
        public void ChangedTypeIsSavedAndShowsThatTypesPlugins()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                Shell.Answer<AMComboBoxDialog>(d =>
                {
                    // Picks the Golden type by value in the combo box.
                    d.ComboBoxSelectedValue = Golden;
                    PressOk(d);
                });
                await Shell.ContextCommand("Change Type");
                // Reopens the collection so its tabs are rebuilt. Hypervisor appears only for the
                // Golden type, as the tabs test shows.
                await Shell.Open(collection.Id.ToString());
                Assert.Contains("Hypervisor", Tabs());
            });
            Assert.Equal(Golden, OnDisk(collection.Id).EventMapId);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ManagedComputersAreAddedInEveryWayAndAssigned()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            var csv = Path.Combine(Shell.Environment.CentralPath, "computers.csv");
            // One header row and three entries. "bad name" contains a space and PC-ONE repeats the
            // name typed by hand, so the CSV is expected to add only PC-CSV. That makes 1 typed, 2
            // generated, 1 from the directory and 1 from the file: five computers in total.
            File.WriteAllText(csv, "Name\nPC-CSV\nbad name\nPC-ONE\n");
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                // Every step is deferred because each button opens its own window, whose answer is
                // registered just before the click.
                Shell.Answer<AMManageComputersDialog>(d => Later(d, () =>
                {
                    Shell.Find<RadTextBox>(d).First(t => t.Name == "textBoxComputerName").Text = "PC-ONE";
                    Click(d, "buttonAddToList");
                    // Asks for two names with the prefix GEN. The expected results, GEN000 and
                    // GEN001, show numbering from zero, padded to three digits.
                    Shell.Answer<GenerateComputersForm>(g =>
                    {
                        Shell.Find<RadTextBox>(g).First(t => t.Name == "textBoxComputerName").Text = "GEN";
                        Shell.Find<RadSpinEditor>(g).First(s => s.Name == "spinEditorNumber").Value = 2;
                        Click(g, "buttonGenerate");
                    });
                    Click(d, "buttonGenerate");
                    // The directory object picker stand-in, then the file dialog.
                    Shell.Answer<Form>(f =>
                    {
                        // Entered with a domain prefix; the stored name is PC-AD, so the prefix is
                        // expected to be dropped.
                        Shell.Find<TextBox>(f).First().Text = "DOMAIN\\PC-AD";
                        f.DialogResult = DialogResult.OK;
                    });
                    Click(d, "buttonImportFromAd");
                    // Import Computers first asks for a file, then opens the import dialog, which
                    // is confirmed as shown.
                    Shell.AnswerFile(csv);
                    Shell.Answer<ImportComputerListDialog>(PressOk);
                    Click(d, "buttonImportComputers");
                    // Moves every listed computer into the collection. The asserts expect the
                    // assignment to persist even though the dialog is then closed with Cancel.
                    Click(d, "moveRightAllButton");
                    d.CancelButton.PerformClick();
                }));
                // Opened from the action list rather than the context menu.
                Shell.Action("Manage Computers");
                await SelectTab("Computers");
                var list = Shell.Find<RadListView>(Shell.Find<CollectionComputersView>().Single()).First();
                // Waits until the Computers tab lists all five.
                await Shell.Until(() => list.Items.Count == 5);
            });
            var computers = Shell.Environment.Read().Environment.Computers;
            Assert.Equal(new[] { "GEN000", "GEN001", "PC-AD", "PC-CSV", "PC-ONE" }, computers.Select(c => c.Name).OrderBy(n => n));
            Assert.All(computers, c => Assert.Equal(collection.Id, c.CollectionId));
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void AutoAddRuleIsSavedTrimmed()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                Shell.Answer<FilterExpressionBuilderDialog>(d =>
                {
                    // Padded with spaces on both sides; the assert expects them trimmed before
                    // saving.
                    d.Expression = "  Name = 'PC*'  ";
                    PressOk(d);
                });
                await Shell.ContextCommand("Auto-Add Rules");
            });
            Assert.Equal("Name = 'PC*'", OnDisk(collection.Id).AutoAddRule);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ExportedArchiveHoldsTheCollectionTree()
        {
            Shell.Reset();
            var archive = Path.Combine(Shell.Environment.CentralPath, "servers.amcol");
            var collection = AddCollection("Servers", Rds);
            AddCollection("Web", Rds, collection.Id);
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                Shell.Answer<AMBrowseDialog>(d =>
                {
                    // Given without an extension. The archive is expected at servers.amcol, the
                    // path read back below.
                    Shell.Find<RadTextBox>(d).First().Text = Path.Combine(Shell.Environment.CentralPath, "servers");
                    PressOk(d);
                });
                await Shell.ContextCommand("Export collection");
            });
            // The success message is the only text shown.
            Assert.Equal(new[] { "Servers was exported successfully." }, Shell.Seen);
            // The archive's manifest lists the collection and then its child.
            Assert.Equal(new[] { "Servers", "Web" }, Manager.ReadImportManifest(archive).Collections.Select(c => c.Name));
        }

        [Fact]
        public void CopiedCollectionKeepsLayersAndTypeUnderAFreeName()
        {
            Shell.Reset();
            var layer = new Layer { Name = "Office" };
            Manager.AddLayer(layer);
            var parent = AddCollection("Servers", Rds);
            var collection = AddCollection("Web", Golden, parent.Id);
            // The layer is added after creation and saved with EditCollection, so it is already in
            // storage when the UI loads.
            collection.Layers.Add(new CollectionLayer(layer, 0));
            Manager.EditCollection(collection);
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                // Confirms the copy dialog as proposed, so the default name, type and place are
                // what gets tested.
                Shell.Answer<AMCollectionDialog>(PressOk);
                await Shell.ContextCommand("Copy collection");
            });
            // "-Copy" is appended to Web to form a name that is not yet taken.
            var copy = Shell.Environment.Read().Environment.Collections.Single(c => c.Name == "Web-Copy");
            Assert.Equal(Golden, copy.EventMapId);
            // The copy lands at top level even though the original sits under Servers.
            Assert.Equal(Guid.Empty, copy.ParentId);
            Assert.Equal(layer.Id, copy.Layers.Single().Layer.Id);
            // The new copy becomes the current menu item.
            Assert.Equal(copy.Id.ToString(), Shell.Controller.CurrentMenuItem.IdentificationKey);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void OpenedCollectionShowsThePluginTabsOfItsType()
        {
            Shell.Reset();
            var rds = AddCollection("Sessions", Rds);
            var golden = AddCollection("Images", Golden);
            Shell.Run(async () =>
            {
                await Prepare(rds.Id);
                // Eight tabs for the Rds type.
                Assert.Equal(new[] { "Layers", "Packages", "Computers", "Active Directory", "Deployment", "Maintenance", "Package Settings", "Scheduling" }, Tabs());
                await Shell.Open(golden.Id.ToString());
                // The Golden type adds Hypervisor and Imaging between Deployment and Maintenance.
                Assert.Equal(new[] { "Layers", "Packages", "Computers", "Active Directory", "Deployment", "Hypervisor", "Imaging", "Maintenance", "Package Settings", "Scheduling" }, Tabs());
                await Shell.Open("CollectionsRootMenu");
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void LayersAreAddedReorderedAndSaved()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            Manager.AddLayer(new Layer { Name = "Base" });
            Manager.AddLayer(new Layer { Name = "Office" });
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                // The view opens on the tab last chosen by the user, maybe in another test.
                await SelectTab("Layers");
                var view = Shell.Find<CollectionLayersView>().Single();
                Shell.Answer<AMLayerDialog>(d =>
                {
                    // Ticks every node tagged with a Layer; other nodes in the tree are left as
                    // they are.
                    foreach (var node in Shell.Nodes(Shell.Find<RadTreeView>(d).First().Nodes).Where(n => n.Tag is Layer))
                    {
                        node.Checked = true;
                    }
                    PressOk(d);
                });
                Click(view, "buttonAdd");
                var grid = Shell.Find<RadGridView>(view).First();
                // Cleared first, so only Office is selected when it is moved to the top.
                grid.ClearSelection();
                grid.Rows.Single(r => (string)r.Cells["Name"].Value == "Office").IsSelected = true;
                Click(view, "buttonMoveTop");
                // Edits on the tab stay in the UI until SaveChanges writes them.
                Shell.Controller.SaveChanges();
            });
            // Ordered by ProcessOrderNumber, the stored order must put Office before Base.
            Assert.Equal(new[] { "Office", "Base" }, OnDisk(collection.Id).Layers.OrderBy(l => l.ProcessOrderNumber).Select(l => l.Layer.Name));
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void PackagesAreAddedAndSaved()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            Manager.AddPackage(new Package { Name = "Browser" });
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                await SelectTab("Packages");
                // Waits until the grid is bound before adding to it.
                await Shell.Until(() => Shell.Find<RadGridView>(Shell.Find<CollectionPackagesView>().Single()).First().DataSource != null);
                Shell.Answer<AMPackageDialog>(d =>
                {
                    // Ticks every node tagged with a Package, here the single Browser.
                    foreach (var node in Shell.Nodes(Shell.Find<RadTreeView>(d).First().Nodes).Where(n => n.Tag is Package))
                    {
                        node.Checked = true;
                    }
                    PressOk(d);
                });
                Click(Shell.Find<CollectionPackagesView>().Single(), "buttonAdd");
                Shell.Controller.SaveChanges();
            });
            Assert.Equal("Browser", OnDisk(collection.Id).Packages.Single().Package.Name);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ComputersTabRemovesOnSaveAndAddsThroughTheManageDialog()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            Shell.Run(async () =>
            {
                // PC1 belongs to the collection; PC2 belongs to none and is offered only in the
                // manage dialog.
                await Prepare(collection.Id, () =>
                {
                    Manager.AddComputer(new Computer { Name = "PC1", CollectionId = collection.Id });
                    Manager.AddComputer(new Computer { Name = "PC2" });
                });
                await SelectTab("Computers");
                var view = Shell.Find<CollectionComputersView>().Single();
                var list = Shell.Find<RadListView>(view).First();
                // The list holds only PC1 at this point.
                list.SelectedItem = list.Items.Single();
                Click(view, "buttonRemove");
                Shell.Controller.SaveChanges();
                // The removal takes effect on save: PC1 is freed in storage.
                Assert.Equal(Guid.Empty, Shell.Environment.Read().Environment.Computers.Single(c => c.Name == "PC1").CollectionId);
                Shell.Answer<AMManageComputersDialog>(d => Later(d, () =>
                {
                    var available = Shell.Find<RadListControl>(d).First(l => l.Name == "availableComputersListControl");
                    available.SelectedItem = available.Items.Single(i => i.Text == "PC2");
                    Click(d, "moveRightButton");
                    d.CancelButton.PerformClick();
                }));
                // Afterwards the list shows PC2 alone, since PC1 was removed.
                Click(view, "buttonAdd");
                Assert.Equal(new[] { "PC2" }, list.Items.Select(i => i.Text));
            });
            // PC2's assignment is in storage, with no further SaveChanges call after the manage
            // dialog.
            Assert.Equal(collection.Id, Shell.Environment.Read().Environment.Computers.Single(c => c.Name == "PC2").CollectionId);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void PluginSettingIsOverriddenForTheCollectionAndFallsBack()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                await SelectTab("Deployment");
                // The Deployment tab holds a single setting row for this plugin.
                var row = Shell.Find<CollectionComponentSettingDecorator>(Shell.Find<PluginCollectionSettingsView>().Single(v => v.PluginId == Deployment)).Single();
                // Ticking Configured turns on the collection override, so its value can be edited.
                Configured(row).Checked = true;
                Shell.Find<RadTextBox>(row.VariableControl).First().Text = "90";
                Shell.Controller.SaveChanges();
                // Only the edited value is stored, rendered here as "InstallTimeout=90".
                Assert.Equal("InstallTimeout=90", string.Join(",", OnDisk(collection.Id).OverriddenVariables.Select(v => v.Name + "=" + v.Value)));
                // Unticking and saving removes the override, and the collection falls back to the
                // plugin's value.
                Configured(row).Checked = false;
                Shell.Controller.SaveChanges();
                Assert.Empty(OnDisk(collection.Id).OverriddenVariables);

                await SelectTab("Maintenance");
                var view = Shell.Find<PluginCollectionSettingsView>().Single(v => v.PluginId == WellKnown.Plugins.Maintenance.Id);
                var time = Shell.Find<CollectionComponentSettingDecorator>(view).Single(r => r.Value.Name == "ScheduleTime");
                Configured(time).Checked = true;
                Shell.Controller.SaveChanges();
                // Unticking checkBoxUnconfigured hides the rows without an override, leaving
                // ScheduleTime as the only visible row.
                Shell.Find<RadCheckBox>(view).First(c => c.Name == "checkBoxUnconfigured").Checked = false;
                Assert.Equal(new[] { "ScheduleTime" }, Shell.Find<CollectionComponentSettingDecorator>(view).Where(r => r.Visible).Select(r => r.Value.Name));
            });
            // A single reminder is recorded for the whole run, although settings were saved three
            // times.
            Assert.Equal(new[] { "Run the background configuration on the computers of this collection to apply the changed settings." }, Shell.Seen);
        }

        [Fact]
        public void PackageSettingIsOverriddenForTheCollection()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            var package = new Package { Name = "Browser" };
            Manager.AddPackage(package);
            // The variable allows overrides at collection scope, so the Package Settings tab
            // offers it.
            Manager.SaveVariable(new Variable(package.Id) { Id = Guid.NewGuid(), Name = "Port", Value = "80", OverrideRules = new List<Scope> { Scope.Collection } });
            collection.Packages.Add(new CollectionPackage(package, 0));
            Manager.EditCollection(collection);
            Shell.Run(async () =>
            {
                await Prepare(collection.Id);
                await SelectTab("Package Settings");
                // The packages, and then the chosen one's settings, load in the background.
                var list = Shell.Find<RadListView>(Shell.Find<CollectionPackagesSettingsView>().Single()).First();
                await Shell.Until(() => list.Items.Count == 1);
                // Sets both the selected and the current item, after which the chosen package's
                // settings view is awaited.
                list.SelectedItem = list.Items.Single();
                list.CurrentItem = list.Items.Single();
                await Shell.Until(() => Shell.Find<PackageCollectionSettingsView>().Any(v => Shell.Find<CollectionComponentSettingDecorator>(v).Any()));
                var row = Shell.Find<CollectionComponentSettingDecorator>(Shell.Find<PackageCollectionSettingsView>().Single()).Single();
                Configured(row).Checked = true;
                Shell.Find<RadTextBox>(row.VariableControl).First().Text = "8080";
                Shell.Controller.SaveChanges();
            });
            var overridden = OnDisk(collection.Id).OverriddenVariables.Single();
            // The override is tied to the package through ParentId.
            Assert.Equal(package.Id, overridden.ParentId);
            Assert.Equal("8080", overridden.Value);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ConfigurationCategorySettingsGetATabAndAreSaved()
        {
            Shell.Reset();
            var collection = AddCollection("Servers", Rds);
            Shell.Run(async () =>
            {
                // The shipped Maintenance schedule setting has the category "Scheduling".
                await Prepare(collection.Id);
                await SelectTab("Scheduling");
                // Takes the view on the selected page, which is the Scheduling tab.
                var view = Shell.Find<PluginCollectionSettingsView>(Pages().SelectedPage).Single();
                var schedule = Shell.Find<CollectionComponentSettingDecorator>(view).Single();
                Configured(schedule).Checked = true;
                // Index 1 of the schedule list, stored as "Daily" per the assert below.
                Shell.Find<RadDropDownList>(schedule.VariableControl).First().SelectedIndex = 1;
                Shell.Controller.SaveChanges();
            });
            // The stored value is a List type whose Value holds the chosen entry.
            Assert.Equal("Daily", ((BraviDor.Data.Types.List)OnDisk(collection.Id).OverriddenVariables.Single().Value).Value);
            Assert.Equal(new[] { "Run the background configuration on the computers of this collection to apply the changed settings." }, Shell.Seen);
        }

        /// <summary>
        /// Adds through the manager directly, outside the UI, and returns the same object so its Id
        /// can be used to open it or to nest children under it.
        /// </summary>
        private static Collection AddCollection(string name, Guid eventMapId, Guid parentId = default)
        {
            var collection = new Collection { Name = name, EventMapId = eventMapId, ParentId = parentId };
            Manager.AddCollection(collection);
            return collection;
        }

        /// <summary>
        /// Leaves the dashboard (it would test the connection to computers added here), lets
        /// <paramref name="prepare"/> add data, refreshes the tree and opens the item (the root
        /// list by default).
        /// </summary>
        private static async Task Prepare(Guid open = default, Action prepare = null)
        {
            await Shell.Open("CollectionsRootMenu");
            prepare?.Invoke();
            // Refreshed after the prepare step, so data added there appears in the tree.
            await Shell.Controller.RefreshMenu();
            // Guid.Empty, the default, opens the root list. Any other id is opened by its string
            // form, the key the tree items use.
            await Shell.Open(open == Guid.Empty ? "CollectionsRootMenu" : open.ToString());
        }

        /// <summary>
        /// Runs the steps of an answer after the answer returns, so that the windows they open
        /// can be answered in turn.
        /// </summary>
        private static void Later(Form form, Action steps) => form.BeginInvoke(steps);

        /// <summary>
        /// Wraps the async steps in an Action so BeginInvoke can post them. They start on the
        /// form's thread and resume after each await.
        /// </summary>
        private static void Later(Form form, Func<Task> steps) => form.BeginInvoke(new Action(async () => await steps()));

        private static void PressOk(Form form) => Click(form, "buttonOk");

        /// <summary>
        /// Clicks the first RadButton with this name below root. First throws if there is none.
        /// </summary>
        private static void Click(Control root, string name) => Shell.Find<RadButton>(root).First(b => b.Name == name).PerformClick();

        private static RadCheckBox Configured(Control row) => Shell.Find<RadCheckBox>(row).First(c => c.Name == "checkBoxConfigured");

        /// <summary>
        /// The page view inside the one open CollectionView. Single throws if none or several are
        /// open.
        /// </summary>
        private static RadPageView Pages() => Shell.Find<RadPageView>(Shell.Find<CollectionView>().Single()).First();

        private static string[] Tabs() => Pages().Pages.Select(p => p.Text).ToArray();

        private static async Task SelectTab(string text)
        {
            var pages = Pages();
            pages.SelectedPage = pages.Pages.First(p => p.Text == text);
            // Yielding lets the page change be handled before the caller goes on.
            await Task.Yield();
        }

        /// <summary>
        /// Reads the stored environment afresh on each call, so it reflects the latest save.
        /// </summary>
        private static Collection OnDisk(Guid id) => Shell.Environment.Read().Environment.Collections.Single(c => c.Id == id);
    }
}
