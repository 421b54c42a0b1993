/*
 * Drives the console's user-targeted layer screens end to end through Shell, on its UI thread.
 * Each test resets to a fresh environment, seeds layers straight through the data manager and
 * refreshes the menu so the tree lists them. It then acts as a user would, through the root list
 * grid, a context menu command or the layer view. Results are checked both in the tree and in a
 * fresh read of the stored environment. Every test ends by checking Shell.Seen, so an unexpected
 * window or escaped exception fails it.
 */
using BraviDor.Data;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.UserTargetedLayer_controls;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;
using static BraviDor.UI.Controls.Tests.Jobs.RootListSteps;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// The user-targeted layers list, new, rename, remove, and editing one.
    /// </summary>
    public class UserTargetedLayerTests
    {
        /// <summary>
        /// A property, not a field: the manager is fetched from the UI controller on every access,
        /// so it is whichever one is current when the call runs.
        /// </summary>
        private static DataManager Manager => UIDataController.Controller.Manager;

        [Fact]
        public void UtlListShowsNameAndGroupAndOpensOne()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                // The layer is stored without the UI, so the menu is refreshed before the root
                // list is opened, or the new layer would not be in the tree.
                var sales = AddUtl("Sales", "DOMAIN\\Sales");
                await Shell.Controller.RefreshMenu();
                await Shell.Open("UTLRootMenu");

                // With exactly one layer seeded, Single() fails the test if the grid shows none or
                // a duplicate row.
                var grid = Shell.Find<UserTargetedLayersRootView>().Single().GridControl;
                var row = grid.Rows.Single();
                Assert.Equal("Sales", row.Cells[0].Value);
                Assert.Equal("DOMAIN\\Sales", row.Cells[1].Value);
                // After the click the layer view opens asynchronously, so the test polls for it
                // before checking that the current menu item's key is the layer's Id as a string.
                ClickCell(grid, row, "utlayimage_2");
                await Shell.Until(() => Shell.Find<UserTargetedLayerView>().Any());
                Assert.Equal(sales.Id.ToString(), Shell.Controller.CurrentMenuItem.IdentificationKey);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void NewUtlNeedsANameAndAGroup()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                await Shell.Open("UTLRootMenu");

                // The answer is queued before the command that opens the dialog. With only the
                // name typed, OK must still be disabled, so both fields are required.
                Answer<AMTextInputDialog2Rows>(d =>
                {
                    Type(d, "inputTextBox", "Sales");
                    Assert.False(Find<RadButton>(d).Single(b => b.Name == "buttonOk").Enabled);
                    Type(d, "securityGroupTextBox", "DOMAIN\\Sales");
                    Ok(d);
                });
                await Shell.ContextCommand("New UTL");

                // A fresh read of the stored environment checks what was written, not the
                // in-memory object. The layer must have been given a non-empty Id, and the tree
                // item keyed by it must carry the name as its title.
                var utl = Shell.Environment.Read().Environment.UserTargetedLayers.Single();
                Assert.Equal("Sales", utl.Name);
                Assert.Equal("DOMAIN\\Sales", utl.SecurityGroup);
                Assert.NotEqual(Guid.Empty, utl.Id);
                Assert.Equal("Sales", Shell.Item(utl.Id.ToString()).Title);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void RenameUtlChangesTheTreeAndTheFile()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                // The layer starts as "Sale" so the rename to "Sales" can be seen in both the tree
                // and the file.
                var utl = AddUtl("Sale", "DOMAIN\\Sales");
                await Shell.Controller.RefreshMenu();
                await Shell.Open(utl.Id.ToString());

                Answer<AMTextInputDialog>(d => Enter(d, "Sales"));
                await Shell.ContextCommand("Rename UTL");

                Assert.Equal("Sales", Shell.Item(utl.Id.ToString()).Title);
                Assert.Equal("Sales", Shell.Environment.Read().Environment.UserTargetedLayers.Single().Name);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void RemoveUtlFromTheListAsksFirst()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                AddUtl("Sales", "DOMAIN\\Sales");
                var gone = AddUtl("Gone", "DOMAIN\\Gone");
                await Shell.Controller.RefreshMenu();
                await Shell.Open("UTLRootMenu");
                var grid = Shell.Find<UserTargetedLayersRootView>().Single().GridControl;

                // The first confirmation is answered No, so both layers must still be stored
                // afterwards.
                Shell.AnswerMessage(DialogResult.No);
                ClickCell(grid, grid.Rows.Single(r => (string)r.Cells[0].Value == "Gone"), "utlayimage_3");
                await MessagesClosed(1);
                Assert.Equal(2, Shell.Environment.Read().Environment.UserTargetedLayers.Count);

                // The second delete goes through the Delete key and is answered Yes. The test
                // waits until the tree item for the removed Id is gone, and only "Sales" then
                // remains stored.
                Shell.AnswerMessage(DialogResult.Yes);
                PressDelete(grid, grid.Rows.Single(r => (string)r.Cells[0].Value == "Gone"));
                await Shell.Until(() => Shell.Item(gone.Id.ToString()) == null);

                Assert.Equal("Sales", Shell.Environment.Read().Environment.UserTargetedLayers.Single().Name);
            });
            // AnswerMessage records the text of each box it answers, so the two confirmations make
            // exactly two entries and nothing else was seen.
            Assert.Equal(2, Shell.Seen.Count);
        }

        [Fact]
        public void UtlViewAddsPackagesAndSavesGroupAndPrefix()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                // The package is stored before the view opens, so the package dialog's tree can
                // list "Editor" for the answer to tick.
                var editor = new Package { Name = "Editor" };
                Manager.AddPackage(editor);
                var utl = AddUtl("Sales", "DOMAIN\\Sales");
                await Shell.Controller.RefreshMenu();
                await Shell.Open(utl.Id.ToString());

                var view = Shell.Find<UserTargetedLayerView>().Single();
                Answer<AMPackageDialog>(d =>
                {
                    Shell.Nodes(Find<RadTreeView>(d).Single().Nodes).Single(n => n.Text == "Editor").Checked = true;
                    Ok(d);
                });
                Click(view, "buttonAdd");
                // The Save control becomes enabled only once the view counts the added package as
                // a change, so the test waits for it before editing further.
                await Shell.Until(() => Shell.Form.SaveControl.Enabled);
                Type(view, "securityGroupValueTextBox", "DOMAIN\\Sales EU");
                Find<RadioButton>(view).Single(b => b.Text == "True").Checked = true;
                // SaveChanges is called directly; afterwards the Save control must be disabled
                // again.
                Shell.Controller.SaveChanges();

                var saved = Shell.Environment.Read().Environment.UserTargetedLayers.Single();
                Assert.Equal(new[] { editor.Id }, saved.Packages.Select(p => p.Id));
                Assert.Equal("DOMAIN\\Sales EU", saved.SecurityGroup);
                Assert.True(saved.AutoAddPrefix);
                Assert.False(Shell.Form.SaveControl.Enabled);
            });
            Assert.Empty(Shell.Seen);
        }

        /// <summary>
        /// Stores a layer with the given name and group and returns that same object, so tests can
        /// use its Id as a menu key.
        /// </summary>
        private static UserTargetedLayer AddUtl(string name, string group)
        {
            var utl = new UserTargetedLayer { Name = name, SecurityGroup = group };
            Manager.AddUserTargetedLayer(utl);
            return utl;
        }
    }
}
