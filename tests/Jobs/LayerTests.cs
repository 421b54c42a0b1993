/*
 * Drives the layers part of the shell end to end. Each test resets Shell, seeds layers or packages
 * straight through the data manager, and then runs its steps inside Shell.Run. Most of those steps
 * open a tree item and invoke a context command whose dialog was answered beforehand with Answer.
 * Assertions check the tree item through Shell.Item and the stored environment read back through
 * Shell.Environment.Read. After Run, each test checks Shell.Seen for exactly the messages that
 * were expected to come up. Tests that seed data call RefreshMenu before opening anything that
 * depends on it.
 */
using System.IO;
using BraviDor.Data;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;
using static BraviDor.UI.Controls.Tests.Jobs.RootListSteps;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// The layers root list, new, import, rename, remove, export, copy, and editing a
    /// layer's packages.
    /// </summary>
    public class LayerTests
    {
        /// <summary>
        /// Resolved through the UI controller on every use, so it reaches whatever manager the
        /// controller holds after Shell.Reset.
        /// </summary>
        private static DataManager Manager => UIDataController.Controller.Manager;

        [Fact]
        public void RootLayersListOpensALayer()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                // Added in reverse order of their names, so the assertion below expects the grid
                // to list rows by name and not by the order they were added.
                var second = AddLayer("Second");
                AddLayer("First");
                await Shell.Controller.RefreshMenu();
                await Shell.Open("LayersRootMenu");

                var grid = Shell.Find<LayersView>().Single().GridControl;
                Assert.Equal(new[] { "First", "Second" }, grid.Rows.Select(r => (string)r.Cells[0].Value));
                // Row 1 is Second after that ordering, and the CurrentMenuItem key check confirms
                // that clicking its ViewImage cell opened that layer.
                ClickCell(grid, grid.Rows[1], "ViewImage");
                await Shell.Until(() => Shell.Find<LayerView>().Any());
                Assert.Equal(second.Id.ToString(), Shell.Controller.CurrentMenuItem.IdentificationKey);
            });
            // No message may have come up during the run.
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void NewLayerIsAddedToTheTree()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                await Shell.Open("LayersRootMenu");
                // Registered before the command is awaited so the text input dialog that New Layer
                // opens is answered with the new name.
                Answer<AMTextInputDialog>(d => Enter(d, "Applications"));
                await Shell.ContextCommand("New Layer");

                // Single also proves that exactly one layer was stored.
                var layer = Shell.Environment.Read().Environment.Layers.Single();
                Assert.Equal("Applications", layer.Name);
                Assert.Equal("Applications", Shell.Item(layer.Id.ToString()).Title);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ImportLayerBringsBackAnExportedLayer()
        {
            Shell.Reset();
            // Built before Run so the export inside the run and the dialog answer use the same
            // path.
            var archive = Path.Combine(Shell.Environment.CentralPath, "layer.amlay");
            Shell.Run(async () =>
            {
                var package = AddPackage("Editor");
                var layer = AddLayer("Office", package);
                // Exporting and then deleting leaves the layer only in the archive, so the import
                // must bring back both the layer and its package reference.
                await Manager.ExportAMData(layer, archive, CancellationToken.None, false, null);
                Manager.DeleteLayer(layer.Id);
                await Shell.Controller.RefreshMenu();
                await Shell.Open("LayersRootMenu");

                // Captured inside the answer while the dialog is still open, and asserted only
                // after the command returns.
                var clickable = false;
                Answer<AMBrowseImportDialog>(async d =>
                {
                    Type(d, "radPathTextBox", archive);
                    clickable = Find<RadButton>(d).All(Shell.Clickable);
                    // The first Ok loads the typed archive. Waiting for the tree to show its
                    // single node keeps the second Ok, which confirms the import, from running
                    // before loading finishes.
                    Ok(d);
                    await Shell.Until(() => Find<RadTreeView>(d).Single().Nodes.Count == 1);
                    Ok(d);
                });
                await Shell.ContextCommand("Import Layer");
                Assert.True(clickable);

                var imported = Shell.Environment.Read().Environment.Layers.Single();
                // The imported layer keeps the exported Id, and its packages match by Id.
                Assert.Equal(layer.Id, imported.Id);
                Assert.Equal(new[] { package.Id }, imported.Packages.Select(p => p.Package.Id));
                Assert.NotNull(Shell.Item(layer.Id.ToString()));
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ImportLayerRefusesACollectionArchive()
        {
            Shell.Reset();
            var archive = Path.Combine(Shell.Environment.CentralPath, "collection.amlay");
            Shell.Run(async () =>
            {
                // A collection needs an event map, so the first one in the environment is used.
                var collection = new Collection { Name = "Site", EventMapId = UIDataController.Controller.Environment.EventMap.First().Id };
                Manager.AddCollection(collection);
                // An archive of a collection rather than a layer is what Import Layer must refuse.
                await Manager.ExportAMData(collection, archive, CancellationToken.None, false, null);
                await Shell.Open("LayersRootMenu");

                Answer<AMBrowseImportDialog>(async d =>
                {
                    Type(d, "radPathTextBox", archive);
                    Ok(d);
                    // Waits for the single error message to close before cancelling; its text is
                    // checked against Shell.Seen after Run.
                    await MessagesClosed(1);
                    Click(d, "buttonCancel");
                });
                await Shell.ContextCommand("Import Layer");
            });
            // Exactly this message and no other.
            Assert.Equal(new[] { "Selected archive is not valid." }, Shell.Seen);
        }

        [Fact]
        public void RenameLayerChangesTheTreeAndTheFile()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                var layer = AddLayer("Old");
                AddLayer("Taken");
                await Shell.Controller.RefreshMenu();
                await Shell.Open(layer.Id.ToString());

                Answer<AMTextInputDialog>(async d =>
                {
                    // Differs from the existing Taken only in case, so the name check is expected
                    // to ignore case and show one error. The dialog then stays open for the second
                    // entry.
                    Enter(d, "taken");
                    await MessagesClosed(1);
                    Enter(d, "New");
                });
                await Shell.ContextCommand("Rename Layer");

                Assert.Equal("New", Shell.Item(layer.Id.ToString()).Title);
                // Both the tree title and the stored name must change.
                Assert.Equal("New", Shell.Environment.Read().Environment.Layers.Single(l => l.Id == layer.Id).Name);
            });
            Assert.Equal(new[] { "Layer with this name already exists" }, Shell.Seen);
        }

        [Fact]
        public void RemoveLayerTakesItOutOfItsCollections()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                var layer = AddLayer("Gone");
                var collection = new Collection { Name = "Site", EventMapId = UIDataController.Controller.Environment.EventMap.First().Id };
                collection.Layers.Add(new CollectionLayer(layer, 0));
                Manager.AddCollection(collection);
                await Shell.Controller.RefreshMenu();
                await Shell.Open(layer.Id.ToString());

                // Answers the one confirmation that Remove Layer asks with Yes; Assert.Single
                // after Run checks that no other message came up.
                Shell.AnswerMessage(DialogResult.Yes);
                await Shell.ContextCommand("Remove Layer");

                Assert.Null(Shell.Item(layer.Id.ToString()));
                var environment = Shell.Environment.Read().Environment;
                Assert.Empty(environment.Layers);
                // The collection stays, but its reference to the removed layer is gone.
                Assert.Empty(environment.Collections.Single().Layers);
            });
            Assert.Single(Shell.Seen);
        }

        [Fact]
        public void ExportLayerWritesAnArchiveOfIt()
        {
            Shell.Reset();
            // Has no extension because the export is expected to add .amlay, which is the path
            // ReadImportManifest reads below.
            var archive = Path.Combine(Shell.Environment.CentralPath, "out");
            Shell.Run(async () =>
            {
                var layer = AddLayer("Office", AddPackage("Editor"));
                await Shell.Controller.RefreshMenu();
                await Shell.Open(layer.Id.ToString());

                Answer<AMBrowseDialog>(d =>
                {
                    Type(d, "radPathTextBox", archive);
                    Ok(d);
                });
                await Shell.ContextCommand("Export layer");

                var manifest = Manager.ReadImportManifest(archive + ".amlay");
                Assert.Equal(new[] { layer.Id }, manifest.Layers.Select(l => l.Id));
                Assert.Single(manifest.Packages);
            });
            // The one message shown after exporting is expected to name the layer.
            Assert.Single(Shell.Seen);
            Assert.Contains("Office", Shell.Seen[0]);
        }

        [Fact]
        public void CopyLayerSelectsTheCopy()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                var package = AddPackage("Editor");
                var layer = AddLayer("Office", package);
                await Shell.Controller.RefreshMenu();
                await Shell.Open(layer.Id.ToString());

                // Accepting the dialog's default name gives the source name with -Copy appended,
                // as asserted below.
                Answer<AMTextInputDialog>(d => Ok(d));
                await Shell.ContextCommand("Copy layer");

                // The copy is the one layer whose Id differs from the original.
                var copy = Shell.Environment.Read().Environment.Layers.Single(l => l.Id != layer.Id);
                Assert.Equal("Office-Copy", copy.Name);
                Assert.Equal(new[] { package.Id }, copy.Packages.Select(p => p.Package.Id));
                // After copying, the shell is expected to select the copy's tree item.
                Assert.Equal(copy.Id.ToString(), Shell.Controller.CurrentMenuItem.IdentificationKey);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void LayerViewAddsAndOrdersPackagesAndSaves()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                var first = AddPackage("First");
                var second = AddPackage("Second");
                var layer = AddLayer("Office", first);
                await Shell.Controller.RefreshMenu();
                await Shell.Open(layer.Id.ToString());

                var view = Shell.Find<AMDataGridView>().Single();
                Answer<AMPackageDialog>(d =>
                {
                    // Checks only the second package, which the layer does not hold yet, so the
                    // add appends it after the first.
                    Shell.Nodes(Find<RadTreeView>(d).Single().Nodes).Single(n => n.Text == "Second").Checked = true;
                    Ok(d);
                });
                Click(view, "buttonAdd");
                // Adding enables Save, and waiting for that confirms the add landed before the
                // rows are reordered.
                await Shell.Until(() => Shell.Form.SaveControl.Enabled);
                var grid = Find<RadGridView>(view).Single();
                // Selects only the last row, which is the added package, so Move Top gives the
                // order second, first that the save should store.
                grid.Rows.Last().IsSelected = true;
                grid.Rows.First().IsSelected = false;
                Click(view, "buttonMoveTop");
                Shell.Controller.SaveChanges();

                // Sorting on OrderNumber reads back the order the grid produced.
                Assert.Equal(new[] { second.Id, first.Id }, Shell.Environment.Read().Environment.Layers.Single().Packages.OrderBy(p => p.OrderNumber).Select(p => p.Package.Id));
                // Saving is expected to clear the pending changes and disable Save again.
                Assert.False(Shell.Form.SaveControl.Enabled);

                // Row 0 now holds the second package, so double-clicking its Name cell should open
                // that package's item.
                ClickCell(grid, grid.Rows[0], "Name", twice: true);
                await Shell.Until(() => Shell.Controller.CurrentMenuItem.IdentificationKey == second.Id.ToString());
            });
            Assert.Empty(Shell.Seen);
        }

        /// <summary>
        /// Each package gets its position as its order number. For example, AddLayer(name, a, b)
        /// stores a at 0 and b at 1.
        /// </summary>
        private static Layer AddLayer(string name, params Package[] packages)
        {
            var layer = new Layer { Name = name };
            layer.Packages.AddRange(packages.Select((p, i) => new LayerPackage(p, i)));
            Manager.AddLayer(layer);
            return layer;
        }

        private static Package AddPackage(string name)
        {
            var package = new Package { Id = Guid.NewGuid(), Name = name };
            Manager.AddPackage(package);
            return package;
        }
    }
}
