/*
 * Drives the running console through the settings pop-out on the shared Shell harness. One test
 * edits the hypervisor host on the plugin settings page, then checks that undo returns to the last
 * stored value and that save writes the value to disk. The other two open Auditing and check that
 * the records show newest first with a single Clear All action, and that Clear All deletes only
 * after a confirmed prompt. Each test starts with Shell.Reset and afterwards checks the messages
 * recorded in Shell.Seen.
 */
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// Jobs of the settings pop-out: the environment default (plugin) settings, and the auditing
    /// records and clearing them.
    /// </summary>
    public class AuditingTests
    {
        /// <summary>
        /// This is the package id under which the hypervisor plugin's variables are read with
        /// GetVariables.
        /// </summary>
        private static readonly Guid Hypervisor = new Guid("6a36bbda-5797-41a6-aeb9-e11f95ea527e");

        [Fact]
        public void EnvironmentDefaultSettingsSaveOrUndoTheValuesOfTheSelectedPlugin()
        {
            Shell.Reset();
            // No host is stored yet: the value is null, not an empty text.
            var unset = (BraviDor.Data.Variable)UIDataController.Controller.Environment.GetVariables(packageId: Hypervisor).Single(v => v.Name == "HypervisorHost");
            unset.Value = null;
            UIDataController.Controller.Manager.SaveVariable(unset);
            Shell.Run(async () =>
            {
                await Settings<PluginView>("Environment Default Settings");
                // The pages are built one plugin at a time, and the view's actions are set once it
                // has loaded; a dashboard still loading may clear the shared loading flag sooner.
                RadPageView pages = null;
                await Shell.Until(() => (pages = Shell.Find<RadPageView>().FirstOrDefault()) != null
                    && pages.Pages.Count == UIDataController.Controller.Environment.Plugins.Count && Shell.Form.ActionMenu.Items.Count == 0);
                // There is one page for each plugin, titled with the plugin's name, in the same
                // order.
                Assert.Equal(UIDataController.Controller.Environment.Plugins.Select(p => p.Name), pages.Pages.Select(p => p.Text));

                pages.SelectedPage = pages.Pages.Single(p => p.Text == "Hypervisor");
                var host = Shell.Find<RadTextBox>(pages.SelectedPage).Single();
                host.Text = "hv00";
                ((RadButton)Shell.Form.UndoControl).PerformClick();
                // The test knows the undo has finished only once the Undo button has disabled
                // itself.
                await Shell.Until(() => !Shell.Form.UndoControl.Enabled);
                // The stored value is null, and after undo the box shows it as empty text.
                Assert.Equal("", Shell.Find<RadTextBox>(pages.SelectedPage).Single().Text);
                host = Shell.Find<RadTextBox>(pages.SelectedPage).Single();
                host.Text = "hv01";
                Assert.True(Shell.Form.SaveControl.Enabled);
                ((RadButton)Shell.Form.SaveControl).PerformClick();
                // In the same way, the Save button disabling itself marks the save as done.
                await Shell.Until(() => !Shell.Form.SaveControl.Enabled);

                host.Text = "hv02";
                ((RadButton)Shell.Form.UndoControl).PerformClick();
                await Shell.Until(() => !Shell.Form.UndoControl.Enabled);
                // Undo after a save returns to the saved hv01, not to the earlier null.
                Assert.Equal("hv01", Shell.Find<RadTextBox>(pages.SelectedPage).Single().Text);
            });

            Assert.Empty(Shell.Seen);
            // A new read from disk confirms that the save reached storage.
            var stored = Shell.Environment.Read().Environment.GetVariables(packageId: Hypervisor).Single(v => v.Name == "HypervisorHost");
            Assert.Equal("hv01", stored.Value);
        }

        [Fact]
        public void AuditingListsTheRecordsNewestFirst()
        {
            Shell.Reset();
            AddRecords();
            Shell.Run(async () =>
            {
                await Settings<AuditingView>("Auditing");
                // The wait also needs the action menu to be filled, since the Clear All check
                // relies on it.
                await Shell.Until(() => Grid.Rows.Count == 2 && Shell.Form.ActionMenu.Items.Count > 0);
                Assert.Equal("Auditing", Shell.Form.DestinationControl.Text);
                Assert.Equal(new[] { "Time", "Author", "Change" }, Grid.Columns.Select(c => c.Name));
                Assert.Equal(new object[] { "Computer PC02: Shutdown", "Computer PC01: Reboot" }, Grid.Rows.Select(r => r.Cells["Change"].Value));
                Assert.Equal(new[] { "Clear All" }, Shell.Form.ActionMenu.Items.Select(i => i.Text));
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ClearAllDeletesEveryRecordOnlyWhenConfirmed()
        {
            Shell.Reset();
            AddRecords();
            // Answers are queued in order: the first prompt gets No and the second gets Yes.
            Shell.AnswerMessage(DialogResult.No);
            Shell.AnswerMessage(DialogResult.Yes);
            Shell.Run(async () =>
            {
                await Settings<AuditingView>("Auditing");
                await Shell.Until(() => Grid.Rows.Count == 2);
                Shell.Action("Clear All");
                // The refused prompt is the one message seen so far, and both records are still on
                // disk.
                await Shell.Until(() => Shell.Seen.Count == 1);
                Assert.Equal(2, Shell.Environment.Read().ReadAuditingRecords().Count);

                Shell.Action("Clear All");
                // The second Clear All is confirmed, so the grid empties.
                await Shell.Until(() => Grid.Rows.Count == 0);
            });

            // Seen[1] is the second, confirmed prompt.
            Assert.Contains("delete all auditing records", Shell.Seen[1]);
            Assert.Empty(Shell.Environment.Read().ReadAuditingRecords());
        }

        /// <summary>
        /// Single throws unless there is exactly one auditing view and exactly one grid inside it.
        /// </summary>
        private static RadGridView Grid => Shell.Find<RadGridView>(Shell.Find<AuditingView>().Single()).Single();

        private static void AddRecords()
        {
            var manager = UIDataController.Controller.Manager;
            manager.AddAuditingRecord(Guid.NewGuid(), "PC01", "Computer", "Reboot");
            // The pause gives the two records different times, so PC02's record is the newer one
            // and is listed first.
            Thread.Sleep(20);
            manager.AddAuditingRecord(Guid.NewGuid(), "PC02", "Computer", "Shutdown");
        }

        /// <summary>
        /// Opens the settings pop-out from the toolbar and clicks its item with that text.
        /// </summary>
        private static async Task Settings<TView>(string text) where TView : Control
        {
            ((RadButton)Shell.Form.SettingsControl).PerformClick();
            // The item is searched in every open pop-out menu, and Single requires exactly one
            // item with that text.
            var item = Application.OpenForms.OfType<PopOutMenuForm>().SelectMany(f => f.Items).Single(i => i.Text == text);
            // The item is clicked only after it becomes visible.
            await Shell.Until(() => item.Visible);
            // The items are buttons that take no focus, so they are clicked as the mouse does.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(item, new object[] { EventArgs.Empty });
            // The method returns only once a view of the requested type exists and the shell
            // reports it shown.
            await Shell.Until(() => Shell.Find<TView>().Any());
            await Shell.Shown();
        }
    }
}
