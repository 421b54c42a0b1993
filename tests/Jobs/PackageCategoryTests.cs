/*
 * Exercises the package category screens through the shell. Each test resets, builds categories
 * and packages directly through the shared DataManager, refreshes the menu and opens a tree item
 * before acting on grids, the action menu and context commands. Dialogs are answered by handlers
 * registered before the command that raises them, using helpers imported statically from
 * RootListSteps. After the run the stored environment is read back from disk to check the change
 * reached the data. Shell.Seen is checked for the expected count of shown messages.
 */
using BraviDor.Data;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;
using static BraviDor.UI.Controls.Tests.Jobs.RootListSteps;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// The package categories list, new, rename and remove a category, and a
    /// category's package list with its "Move to..." and "New Category" for ticked packages.
    /// </summary>
    public class PackageCategoryTests
    {
        /// <summary>
        /// The data manager behind the UI. The tree sees changes made here after RefreshMenu.
        /// </summary>
        private static DataManager Manager => UIDataController.Controller.Manager;

        [Fact]
        public void CategoriesListCountsAndTargetsTheClickedRow()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                // Tools holds Editors, which holds Text and Vim, and Tools also holds Grep. Games
                // is a second root category with nothing in it.
                var tools = AddCategory("Tools");
                var editors = AddCategory("Editors", tools);
                AddCategory("Text", editors);
                AddPackage("Vim", editors);
                AddPackage("Grep", tools);
                AddCategory("Games");
                await Shell.Controller.RefreshMenu();
                await Shell.Open("PackagesRootMenu");

                var grid = Shell.Find<PackageCategoriesView>().Single().GridControl;
                var row = grid.Rows.Single(r => (string)r.Cells["Name"].Value == "Tools");
                // The counts include nested content. Tools has Editors and Text below it, giving 2
                // categories, and Grep plus Vim from Editors, giving 2 packages.
                Assert.Equal(2, row.Cells["Categories"].Value);
                Assert.Equal(2, row.Cells["Packages"].Value);
                // Only root categories become rows: Tools and Games.
                Assert.Equal(2, grid.Rows.Count);

                // Clicking the Name cell targets the row and offers Remove Category in the action
                // menu; clicking the View cell opens that category in the tree.
                ClickCell(grid, row, "Name");
                Assert.Contains(Shell.Form.ActionMenu.Items, i => i.Text == "Remove Category");
                ClickCell(grid, row, "View");
                // The current menu item becomes the Tools category, keyed by its Id.
                await Shell.Until(() => Shell.Controller.CurrentMenuItem.IdentificationKey == tools.Id.ToString());
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void NewCategoryTakesTheTickedPackagesWithoutCategory()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                var tools = AddCategory("Tools");
                var vim = AddPackage("Vim");
                AddPackage("Grep");
                await Shell.Controller.RefreshMenu();
                await Shell.Open("PackagesNoCategory");
                // New Category is not offered until a package is ticked.
                Assert.DoesNotContain(Shell.Form.ActionMenu.Items, i => i.Text == "New Category");

                var grid = Shell.Find<PackageCategoryView>().Single().GridControl;
                ClickCell(grid, grid.Rows.Single(r => (string)r.Cells["Name"].Value == "Vim"), "Select");
                // Answered before the action that opens the dialog: Tools is picked as parent and
                // the new category is named Editors.
                Answer<AMPackageDialog>(d =>
                {
                    var tree = Find<RadTreeView>(d).Single();
                    tree.SelectedNode = Shell.Nodes(tree.Nodes).Single(n => n.Text == "Tools");
                    Find<RadTextBox>(d).Single().Text = "Editors";
                    Ok(d);
                });
                Shell.Action("New Category");
                // Vim leaves the list of packages without a category, so only one item, Grep,
                // remains there.
                await Shell.Until(() => Shell.Item("PackagesNoCategory")?.SubItems.Count == 1);

                var environment = Shell.Environment.Read().Environment;
                var editors = environment.PackageCategories.Single(c => c.Name == "Editors");
                // The new category sits under Tools, takes the ticked package, and appears as a
                // category item under Tools in the tree.
                Assert.Equal(tools.Id, editors.ParentId);
                Assert.Equal(editors.Id, environment.Packages.Single(p => p.Id == vim.Id).PackageCategory.Id);
                Assert.Equal("Editors", Shell.Item(tools.Id.ToString()).SubItems.Single(i => i.ContentType == "PackageCategory").Title);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void RenameCategoryChangesTheTreeAndTheFile()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                var category = AddCategory("Tols");
                await Shell.Controller.RefreshMenu();
                await Shell.Open(category.Id.ToString());

                // The answer types Tools into the input dialog that the Rename Category command
                // opens.
                Answer<AMTextInputDialog>(d => Enter(d, "Tools"));
                await Shell.ContextCommand("Rename Category");

                // The tree item and the stored category both carry the new name.
                Assert.Equal("Tools", Shell.Item(category.Id.ToString()).Title);
                Assert.Equal("Tools", Shell.Environment.Read().Environment.PackageCategories.Single().Name);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void RemoveCategoryHandsItsContentsOn()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                // Editors sits between Tools and its own content. Removing it should hand Text up
                // to Tools and leave Vim without a category.
                var tools = AddCategory("Tools");
                var editors = AddCategory("Editors", tools);
                var text = AddCategory("Text", editors);
                var vim = AddPackage("Vim", editors);
                await Shell.Controller.RefreshMenu();
                await Shell.Open(editors.Id.ToString());

                // Yes answers the removal confirmation.
                Shell.AnswerMessage(DialogResult.Yes);
                await Shell.ContextCommand("Remove Category");

                // Editors is gone from the tree, Text now hangs under Tools, and Vim is listed
                // with the packages that have no category.
                Assert.Null(Shell.Item(editors.Id.ToString()));
                Assert.Contains(Shell.Item(tools.Id.ToString()).SubItems, i => i.IdentificationKey == text.Id.ToString());
                Assert.Contains(Shell.Item("PackagesNoCategory").SubItems, i => i.IdentificationKey == vim.Id.ToString());
                var environment = Shell.Environment.Read().Environment;
                Assert.DoesNotContain(environment.PackageCategories, c => c.Id == editors.Id);
                Assert.Equal(tools.Id, environment.PackageCategories.Single(c => c.Id == text.Id).ParentId);
                Assert.Null(environment.Packages.Single().PackageCategory);
            });
            // Exactly one message was shown: the confirmation answered Yes.
            Assert.Single(Shell.Seen);
        }

        [Fact]
        public void CategoryViewListsItsPackagesAndMovesTheTickedOnes()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                var tools = AddCategory("Tools");
                AddCategory("Editors", tools);
                var games = AddCategory("Games");
                var vim = AddPackage("Vim", tools);
                AddPackage("Grep", tools);
                AddPackage("Chess", games);
                await Shell.Controller.RefreshMenu();
                await Shell.Open(tools.Id.ToString());

                var grid = Shell.Find<PackageCategoryView>().Single().GridControl;
                // Only packages placed directly in Tools, sorted by name: Grep before Vim. Chess
                // belongs to Games.
                Assert.Equal(new[] { "Grep", "Vim" }, grid.Rows.Select(r => (string)r.Cells["Name"].Value));
                // Move to... is not offered until a package is ticked.
                Assert.DoesNotContain(Shell.Form.ActionMenu.Items, i => i.Text == "Move to...");
                var row = grid.Rows.Single(r => (string)r.Cells["Name"].Value == "Vim");
                ClickCell(grid, row, "Select");
                // Clicking the Select cell ticks it.
                Assert.True((bool)row.Cells["Select"].Value);

                // The answer picks Games as the destination in the dialog's category tree.
                Answer<AMPackageDialog>(d =>
                {
                    var tree = Find<RadTreeView>(d).Single();
                    tree.SelectedNode = Shell.Nodes(tree.Nodes).Single(n => n.Text == "Games");
                    Ok(d);
                });
                Shell.Action("Move to...");
                // Games then holds Chess and the moved Vim.
                await Shell.Until(() => Shell.Item(games.Id.ToString())?.SubItems.Count == 2);

                Assert.Equal(games.Id, Shell.Environment.Read().Environment.Packages.Single(p => p.Id == vim.Id).PackageCategory.Id);
            });
            Assert.Empty(Shell.Seen);
        }

        /// <summary>
        /// Stores a category under an optional parent. The returned instance is the one handed to
        /// the manager, so callers read its Id after the add.
        /// </summary>
        private static PackageCategory AddCategory(string name, PackageCategory parent = null)
        {
            var category = new PackageCategory { Name = name, Parent = parent };
            Manager.AddPackageCategory(category);
            return category;
        }

        /// <summary>
        /// Stores a package in an optional category and returns the same instance given to the
        /// manager.
        /// </summary>
        private static Package AddPackage(string name, PackageCategory category = null)
        {
            var package = new Package { Name = name, PackageCategory = category };
            Manager.AddPackage(package);
            return package;
        }
    }
}
