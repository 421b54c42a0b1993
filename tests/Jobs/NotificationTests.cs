/*
 * Drives the toolbar's notifications pop-out end to end. Each test resets the shell and registers
 * NotificationPoshAction tasks through the notifications menu controller, reached by reflection.
 * It then waits on the UI and on the per-task XML files under the shipped monitoring folder.
 * OpenNotifications must run first in every test: it opens the pop-out and clears tasks left by
 * earlier tests, and the List, Title and Button helpers only find controls inside that open form.
 * A finished or canceled task is written to Folder as its Id plus .xml. The tests treat that file
 * as the sign that background work has ended before they read stored state back.
 */
using System.IO;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.PSHostUI;
using System.Management.Automation;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// The notifications of background tasks in the toolbar's pop-out, their
    /// details, read marks and clearing.
    /// </summary>
    public class NotificationTests
    {
        /// <summary>
        /// Folder where each finished task is stored as its Id followed by .xml. Tests wait for
        /// that file, or for the folder to be emptied, instead of sleeping.
        /// </summary>
        private static string Folder => Path.Combine(Shell.Environment.ShippedPath, "monitoring", "Notifications");

        [Fact]
        public void BackgroundTasksAreListedNewestFirstAndKeptWhenFinished()
        {
            Shell.Reset();
            var first = new NotificationPoshAction { Title = "Ping PC01" };
            var second = new NotificationPoshAction { Title = "Reboot PC02" };
            Shell.Run(async () =>
            {
                await OpenNotifications();
                Start(first);
                // Each Start is followed by a wait on the count, so the second task is only added
                // once the first is listed. The order check below therefore shows that the newer
                // task comes first.
                await Shell.Until(() => List.Items.Count == 1);
                Start(second);
                await Shell.Until(() => List.Items.Count == 2);
                // Item values are the actions themselves. Reboot PC02 was started second, so it
                // heads the list.
                Assert.Equal(new[] { "Reboot PC02", "Ping PC01" }, List.Items.Select(i => ((INotificationAction)i.Value).Title));
                // With two tasks listed and none opened yet, the toolbar label reads 2.
                Assert.Equal("2", Shell.Form.NotificationsLabel.Text);

                // One status line, closed as failed, followed by finishing: the task should be
                // stored with Error status. The file's appearance shows the write has happened.
                first.AddStatus("Testing Ping to PC01...");
                first.CloseStatus(false);
                first.SetFinish();
                await Shell.Until(() => File.Exists(Path.Combine(Folder, first.Id + ".xml")));
            });

            // Read from disk after Run returns. Only one file exists, because only the first task
            // was finished; it keeps its status line as output.
            var stored = (NotificationPoshAction)Shell.Environment.Read().ReadNotificationFiles().Single();
            Assert.Equal(first.Id, stored.Id);
            Assert.Equal(NotificationStatus.Error, stored.NotificationStatus);
            Assert.Equal("Testing Ping to PC01...", stored.GetOutputLines().Single().Task);
        }

        [Fact]
        public void ATaskOpensInItsProgressDialogAndCancelMarksItCanceled()
        {
            Shell.Reset();
            var action = new NotificationPoshAction { Title = "Reboot PC02" };
            action.AddStatus("Rebooting");
            // Registered before the run, so any form raised during it is answered Yes. The
            // assertions after the run expect that answer to have led to cancellation.
            Shell.Answer<Form>(box => box.DialogResult = DialogResult.Yes);
            Shell.Run(async () =>
            {
                await OpenNotifications();
                Start(action);
                // Title stays null until the task's tile is rendered, so clicking it must wait.
                await Shell.Until(() => Title(action) != null);
                Title(action).PerformClick();
                await Shell.Until(() => Application.OpenForms.OfType<AMProgressDialog>().Any(d => d.Visible));
                var dialog = Application.OpenForms.OfType<AMProgressDialog>().Single();
                // Opening the task's dialog marks it read.
                Assert.True(action.ItemIsRead);
                // The dialog lists the status line that was added before the task was started.
                Assert.Equal("Rebooting", dialog.GetDataSource().Single().Task);

                // After buttonOk and the Yes answer, the action is left pending cancelation with a
                // Warning status, as asserted once the file is written.
                Shell.Find<RadButton>(dialog).Single(b => b.Name == "buttonOk").PerformClick();
                await Shell.Until(() => dialog.IsDisposed);
                await Shell.Until(() => File.Exists(Path.Combine(Folder, action.Id + ".xml")));
            });

            // These checks read the in-memory action, not the stored file.
            Assert.True(action.CancelationPending);
            Assert.Equal(NotificationStatus.Warning, action.NotificationStatus);
            Assert.Equal("Action is canceled", action.GetWarningMessages().Single().Value);
        }

        [Fact]
        public void PowerShellProgressShowsInTheOpenDialogAtOnce()
        {
            Shell.Reset();
            var action = new NotificationPoshAction { Title = "Install PC01" };
            action.AddStatus("Copying");
            Shell.Run(async () =>
            {
                await OpenNotifications();
                Start(action);
                await Shell.Until(() => Title(action) != null);
                Title(action).PerformClick();
                await Shell.Until(() => Application.OpenForms.OfType<AMProgressDialog>().Any(d => d.Visible));
                var dialog = Application.OpenForms.OfType<AMProgressDialog>().Single();
                var grid = Shell.Find<RadGridView>(dialog).Single();
                // The single row is kept as a reference. A rebound grid yields a different row
                // object, which the wait below detects.
                await Shell.Until(() => grid.Rows.Count == 1);
                var shown = grid.Rows[0];

                // The dialog shows the line again (the grid is bound anew), not only on the next line.
                new PsHostNotificationUi(action).WriteProgress(1, new ProgressRecord(1, "Copy", "files") { PercentComplete = 40 });
                await Shell.Until(() => grid.Rows[0] != shown, 5);
                // The progress percentage is prefixed to the status text: 40 and Copying give
                // [40%] Copying.
                Assert.Equal("[40%] Copying", grid.Rows[0].Cells["Task"].Value);
                Shell.Find<RadButton>(dialog).Single(b => b.Name == "buttonCancel").PerformClick();
                // Waiting for disposal keeps the test inside Run until the dialog has closed.
                await Shell.Until(() => dialog.IsDisposed);
            });
        }

        [Fact]
        public void TheReadIconMarksAFinishedTaskReadInItsFile()
        {
            Shell.Reset();
            var action = new NotificationPoshAction { Title = "Ping PC01" };
            Shell.Run(async () =>
            {
                await OpenNotifications();
                Start(action);
                // Finished right after Start. The wait below needs both the stored file and the
                // rendered tile before the icon can be clicked.
                action.SetFinish();
                await Shell.Until(() => File.Exists(Path.Combine(Folder, action.Id + ".xml")) && Title(action) != null);
                // The label is visible while an unread task is listed.
                Assert.True(Shell.Form.NotificationsLabel.Visible);

                // The tile is two parents above its title element, and its first child is the read
                // icon that is clicked.
                var tile = Title(action).Parent.Parent;
                tile.Children[0].PerformClick();
                // A file being rewritten is left out of a read, so the read is repeated until it holds.
                await Shell.Until(() => Shell.Environment.Read().ReadNotificationFiles().Select(n => n.ItemIsRead).SequenceEqual(new[] { true }));
                // With its only task read, the label hides.
                await Shell.Until(() => !Shell.Form.NotificationsLabel.Visible);
            });
        }

        [Fact]
        public void ClearAllEmptiesTheListAndTheNotificationsFolder()
        {
            Shell.Reset();
            var action = new NotificationPoshAction { Title = "Ping PC01" };
            Shell.Run(async () =>
            {
                await OpenNotifications();
                Start(action);
                action.SetFinish();
                // The task is listed in the background: Clear all is enabled once it is.
                await Shell.Until(() => File.Exists(Path.Combine(Folder, action.Id + ".xml")) && List.Items.Count == 1);

                // The pop-out's buttons follow the list when it is opened.
                ((RadButton)Shell.Form.NotificationsControl).PerformClick();
                // btnClearAll removes both the listed tasks and their stored files.
                Button(NotificationsForm, "btnClearAll").PerformClick();
                // Clearing is complete once the folder exists and has no entries left.
                await Shell.Until(() => Directory.Exists(Folder) && !Directory.EnumerateFileSystemEntries(Folder).Any());
                Assert.Empty(List.Items);
                Assert.False(Shell.Form.NotificationsLabel.Visible);
                Assert.False(Button(NotificationsForm, "btnClearAll").Enabled);
            });
            // No message was shown during the run.
            Assert.Empty(Shell.Seen);
        }

        /// <summary>
        /// The single open pop-out. Single throws when it is not open, so these helpers only work
        /// after OpenNotifications.
        /// </summary>
        private static NotificationsForm NotificationsForm => Application.OpenForms.OfType<NotificationsForm>().Single();

        /// <summary>
        /// The pop-out's one list view, whose item values are the notification actions.
        /// </summary>
        private static RadListView List => Shell.Find<RadListView>(NotificationsForm).Single();

        private static RadButton Button(Control root, string name) => Shell.Find<RadButton>(root).Single(b => b.Name == name);

        /// <summary>
        /// Registers a background task as the remote commands do when they start.
        /// </summary>
        private static void Start(INotificationAction action)
        {
            // The controller type is looked up by its full name in the assembly that holds
            // AMMenuController. Its static Controller property is read with a null target, and
            // AddCommand is invoked on that instance with the action.
            var type = typeof(AMMenuController).Assembly.GetType("BraviDor.UI.Controls.AMControllers.NotificationsMenuController");
            var controller = type.GetProperty("Controller").GetValue(null);
            type.GetMethod("AddCommand").Invoke(controller, new object[] { action });
        }

        /// <summary>
        /// Opens the toolbar's notifications pop-out, cleared of the tasks of earlier tests.
        /// </summary>
        private static async Task OpenNotifications()
        {
            ((RadButton)Shell.Form.NotificationsControl).PerformClick();
            // The pop-out opens on the button click; the test waits until it is visible before
            // looking inside it.
            await Shell.Until(() => NotificationsForm.Visible);
            var clear = Button(NotificationsForm, "btnClearAll");
            // Clear all is enabled while tasks from earlier tests are listed; otherwise the list
            // is already empty and only the final wait runs.
            if (clear.Enabled)
            {
                // The files are deleted in the background; a file of the test's own marks when.
                var marker = Path.Combine(Folder, "clearing");
                // The folder may not exist yet, so it is created before the marker is written into
                // it. The wait below ends once clearing has removed the marker and the folder
                // exists again.
                Directory.CreateDirectory(Folder);
                File.WriteAllText(marker, string.Empty);
                clear.PerformClick();
                await Shell.Until(() => !File.Exists(marker) && Directory.Exists(Folder));
            }

            // Every caller starts from an empty list.
            await Shell.Until(() => List.Items.Count == 0);
        }

        /// <summary>
        /// The title element of the task's tile in the list, or null while it is not shown.
        /// </summary>
        private static RadElement Title(INotificationAction action) =>
            Elements(List.RootElement).OfType<LightVisualElement>().FirstOrDefault(e => e.Text == action.Title && e.Parent?.Parent?.Parent?.GetType().Name == "NotificationsVisualListItem");

        /// <summary>
        /// Flattens an element and all its descendants, each parent before its children. Title
        /// searches this sequence for the tile's title element.
        /// </summary>
        private static IEnumerable<RadElement> Elements(RadElement element) =>
            new[] { element }.Concat(element.Children.SelectMany(Elements));
    }
}
