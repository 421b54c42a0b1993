/*
 * Covers moving around the shell: opening tree items and root-list rows, filtering the tree, using
 * the action list, and removing items with the Delete key. Key presses are sent by invoking the
 * protected Control.OnKeyDown through reflection. Double-clicks are sent by invoking the protected
 * DataGridView.OnCellMouseDoubleClick on the DataGridView reached through the grid's private
 * _presenter and _view fields. WriteForeignLock writes a lock file under the shipped folder so
 * that deleting that item is refused with a message naming the holder.
 */
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using BraviDor.Data;
using BraviDor.Data.FileLocking;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// The navigation tree, its filter and Delete key, the action list and the grids of
    /// the root lists.
    /// </summary>
    public class NavigationTests
    {
        /// <summary>
        /// Used for every collection these tests create; the destination text asserted below
        /// carries its name in parentheses.
        /// </summary>
        private static readonly Guid RdsEventMap = AM.Data.WellKnown.WellKnown.EventMaps.RdsSessionHostEventMap.Id;

        private static DataManager Manager => UIDataController.Controller.Manager;

        /// <summary>
        /// The first tree view found inside the menu control.
        /// </summary>
        private static RadTreeView Tree => Shell.Find<RadTreeView>(Shell.Form.MenuControl).First();

        [Fact]
        public void TreeItemOpensItsViewUnderItsPathAndTheFilterBoxFiltersTheTree()
        {
            Shell.Reset();
            var parent = AddCollection("Servers");
            // A child of parent, so its destination path lists both under Collections.
            var child = AddCollection("Web", parent.Id);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(child.Id.ToString());
                Assert.IsType<CollectionView>(Shell.Form.ContentControl.Controls.Cast<Control>().Single());
                Assert.Equal("Collections > Servers > Web (RDS Session Host)", Shell.Form.DestinationControl.Text);
                Assert.Contains("Rename Collection", Shell.Form.ActionMenu.Items.Select(i => i.Text));

                var filter = Shell.Find<RadTextBox>(Shell.Form.MenuControl).Single(b => b.Name == "TreeSearchRadTextBox");
                filter.Text = "Web";
                // Read while the box still holds text, before it is cleared.
                var filtered = Tree.Filter;
                filter.Text = string.Empty;
                Assert.Equal("Web", filtered);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void DeleteKeyRemovesTheSelectedItemUnlessAnotherUserHoldsItsLock()
        {
            Shell.Reset();
            var held = new Layer { Name = "Held" };
            var free = new Layer { Name = "Free" };
            Manager.AddLayer(held);
            Manager.AddLayer(free);
            // Held is locked by another user and machine for ten minutes, so Delete on it should
            // show the lock message and keep the layer. Free is removed after the Yes answer.
            WriteForeignLock(held.Id);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(held.Id.ToString());
                PressDelete(Tree);
                Assert.NotNull(Shell.Item(held.Id.ToString()));

                await Shell.Open(free.Id.ToString());
                Shell.AnswerMessage(DialogResult.Yes);
                PressDelete(Tree);
                await Shell.Until(() => Shell.Item(free.Id.ToString()) == null);
            });
            Assert.Contains(Shell.Seen, text => text.StartsWith("'Held' is locked by OTHER\\someone"));
            // Only Held remains stored.
            Assert.Equal(new[] { "Held" }, Shell.Environment.Read().Environment.Layers.Select(l => l.Name));
        }

        [Fact]
        public void ActionListShowsTheCommandsOfTheCurrentItemAndRunsOne()
        {
            Shell.Reset();
            var utl = new UserTargetedLayer { Name = "Users", SecurityGroup = @"DOM\Users" };
            Manager.AddUserTargetedLayer(utl);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(utl.Id.ToString());
                // Exactly these three commands, in this order.
                Assert.Equal(new[] { "New UTL", "Rename UTL", "Remove UTL" }, Shell.Form.ActionMenu.Items.Select(i => i.Text));

                Shell.AnswerMessage(DialogResult.Yes);
                Shell.Action("Remove UTL");
                await Shell.Until(() => Shell.Item(utl.Id.ToString()) == null);
            });
            Assert.Equal("Are you sure you want to remove user targeted layer Users?", Shell.Seen.Single());
            Assert.Empty(Shell.Environment.Read().Environment.UserTargetedLayers);
        }

        [Fact]
        public void RootListOpensARowOnDoubleClickAndRemovesARowWithTheDeleteKey()
        {
            Shell.Reset();
            var first = AddCollection("First");
            var second = AddCollection("Second");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open("CollectionsRootMenu");
                // The double-click must select the row's item and then show its view; Shell.Shown
                // is awaited before the root list is reopened.
                DoubleClickRow(Shell.Find<RadGridView>().Single(), "First");
                await Shell.Until(() => Shell.Controller.CurrentMenuItem.IdentificationKey == first.Id.ToString());
                await Shell.Until(() => Shell.Find<CollectionView>().Any());
                await Shell.Shown();

                await Shell.Open("CollectionsRootMenu");
                var grid = Shell.Find<RadGridView>().Single();
                // CurrentRow is the row the Delete key acts on.
                grid.CurrentRow = grid.Rows.Single(r => (string)r.Cells[0].Value == "Second");
                Shell.AnswerMessage(DialogResult.Yes);
                PressDelete(grid);
                await Shell.Until(() => Shell.Item(second.Id.ToString()) == null);
            });
            Assert.Equal("Are you sure you want to remove collection Second?", Shell.Seen.Single());
            Assert.Equal(new[] { "First" }, Shell.Environment.Read().Environment.Collections.Select(c => c.Name));
        }

        private static Collection AddCollection(string name, Guid parentId = default)
        {
            var collection = new Collection { Name = name, EventMapId = RdsEventMap, ParentId = parentId };
            Manager.AddCollection(collection);
            return collection;
        }

        private static void PressDelete(Control control)
        {
            // OnKeyDown is protected, so reflection raises the key event without a real keyboard.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new KeyEventArgs(Keys.Delete) });
        }

        /// <summary>
        /// Double-clicks the first cell of the row whose first cell shows <paramref name="text"/>,
        /// as the grid's hosted DataGridView reports it.
        /// </summary>
        private static void DoubleClickRow(RadGridView grid, string text)
        {
            var row = grid.Rows.Single(r => (string)r.Cells[0].Value == text);
            var presenter = Field(grid, "_presenter");
            var view = (DataGridView)Field(presenter, "_view");
            // Maps the row to its index in the hosted view, which can differ from its position in
            // grid.Rows.
            var rowIndex = ((Dictionary<GridViewRowInfo, int>)Field(presenter, "_displayIndex"))[row];
            // Column 0 at the row's display index, the point 5,5 and a left-button mouse event
            // with a click count of 2.
            var args = new DataGridViewCellMouseEventArgs(0, rowIndex, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { args });
        }

        private static object Field(object owner, string name) =>
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Writes the lock file another user on another machine holds on the object.
        /// </summary>
        internal static void WriteForeignLock(Guid id)
        {
            // Lock files are named by the object's Id under the shipped folder's locks folder.
            var path = Path.Combine(Shell.Environment.ShippedPath, "locks", id + ".lock");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = System.IO.File.Create(path))
            {
                // Serialized as XML with an expiry ten minutes ahead, so the lock stays current
                // while the test runs.
                new XmlSerializer(typeof(FileLock)).Serialize(stream, new FileLock
                {
                    User = @"OTHER\someone",
                    Machine = "OTHER-PC",
                    AcquiredUtc = DateTime.UtcNow,
                    ExpiresUtc = DateTime.UtcNow.AddMinutes(10)
                });
            }
        }
    }
}
