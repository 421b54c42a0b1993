/*
 * Runs the console's dashboard under xUnit. Each test uses AddComputers to write a collection and
 * its computers into the environment on disk, then seeds agent reports, maintenance files or
 * registry tracking keys. It then runs its UI steps inside Shell.Run: ShowDashboard opens the
 * dashboard, rows are ticked, and action-list entries are invoked through Shell.Action. Results
 * are checked afterwards through the notification files and auditing records the manager reads
 * back, the messages gathered in Shell.Seen, and the lines the recording scripts append to
 * started.log. The constructor writes those scripts into a fresh temporary folder and puts that
 * folder first on PATH and as windir. Dispose restores both variables, clears the logging folder
 * setting, deletes the folder and removes the registry keys Track created.
 */
using System.IO;
using System.Reflection;
using AM.Data.WellKnown;
using BraviDor.Data;
using Credentials = BraviDor.Data.Types.Credentials;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// The dashboard and the commands of its action list, on the computers of a
    /// collection "Site": "localhost" (remote commands complete there) and "nowhere.invalid" (a
    /// name that does not resolve). Windows programs are the stand-ins of stubs/bin, reached
    /// through recording copies (see <see cref="Started"/>). Update metrics, Update Cache and
    /// Invoke Maintenance share a test; Run background config takes the path of the reboots. The
    /// dormant dashboard commands have no test: nothing starts them.
    /// </summary>
    public sealed class DashboardTests : IDisposable
    {
        /// <summary>
        /// Name of the column holding each computer row's check box; tests write true or false into
        /// it directly to tick or untick a computer.
        /// </summary>
        private const string CheckBoxColumn = "CheckBoxColumn";
        /// <summary>
        /// Registry path under LocalMachine where Track writes one key per package id; Dispose
        /// deletes each tracked id beneath it.
        /// </summary>
        private const string TrackingKey = @"Software\BraviDor\Tracking";

        /// <summary>
        /// Package ids Track wrote in this test instance. Dispose deletes each of them, and an
        /// empty list tells Track that it is on its first call and must look for a missing parent
        /// key.
        /// </summary>
        private readonly List<string> _tracked = new List<string>();
        /// <summary>
        /// The highest key among Software\BraviDor and the tracking key that did not exist before
        /// the first Track call, or null when both existed. Deleting it in Dispose removes
        /// everything Track had to create above the package keys.
        /// </summary>
        private string _addedKey;

        /// <summary>
        /// A per-instance folder under the temp path; the "N" format gives 32 hex digits without
        /// hyphens. It holds the recording scripts and started.log.
        /// </summary>
        private readonly string _programs = Path.Combine(Path.GetTempPath(), "programs-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at construction, before the constructor changes them, so Dispose can put the
        /// original values back.
        /// </summary>
        private readonly string _path = System.Environment.GetEnvironmentVariable("PATH");
        private readonly string _windir = System.Environment.GetEnvironmentVariable("windir");

        public DashboardTests()
        {
            // The scripts are written before PATH and windir point at the folder, so no lookup
            // through them finds it empty.
            WriteRecordingPrograms();
            // Prepending makes a copy win over any program of the same name later on PATH;
            // Path.PathSeparator is ':' on Unix and ';' on Windows.
            System.Environment.SetEnvironmentVariable("PATH", _programs + Path.PathSeparator + _path);
            // Paths built from windir now land inside the folder, where the copies keep the
            // relative layout they had under stubs/bin.
            System.Environment.SetEnvironmentVariable("windir", _programs);
        }

        public void Dispose()
        {
            System.Environment.SetEnvironmentVariable("PATH", _path);
            System.Environment.SetEnvironmentVariable("windir", _windir);
            // Some tests set this static path; resetting it stops a later test from inheriting
            // another test's log folder.
            DataFilePath.LoggingFolder = null;
            // The recursive delete removes the scripts and started.log together.
            Directory.Delete(_programs, true);
            // throwOnMissingSubKey is false, so a package key the reset command already deleted
            // does not throw here.
            _tracked.ForEach(id => Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(TrackingKey + "\\" + id, false));
            if (_addedKey != null) Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(_addedKey, false);
        }

        [Fact]
        public void DashboardShowsEachCollectionWithItsComputers()
        {
            // Both computers share the one collection "Site", so its row must count two computers.
            var computers = AddComputers(true, "localhost", "nowhere.invalid");
            var site = computers["localhost"].CollectionId;
            Report(computers["localhost"], "status", "Ready");
            Report(computers["localhost"], "errors", "Disk full");
            // The expected status "Installingpackages" below shows that the tab is dropped from
            // the text the grid shows.
            Report(computers["nowhere.invalid"], "status", "Installing\tpackages");
            WriteMaintenance(site, "collection.xml", "Finished");
            // Computer maintenance files are named by computer id. nowhere.invalid gets none, so
            // its column shows N/A.
            WriteMaintenance(site, computers["localhost"].Id + ".xml", "Failed");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                var collection = grid.Rows.Single();
                // Collection row: two computers, one ready (localhost reported Ready) and one with
                // errors (localhost's Disk full).
                Assert.Equal(new object[] { "Site", 2, 1, 1, "Finished" },
                    new[] { "Collection", "Computers", "Computers ready", "Computers with errors", "Maintenance status" }.Select(c => Text(collection.Cells[c].Value)));
                Assert.Equal(new object[] { "Ready", 1, "Failed" }, Values(Row(grid, "localhost"), "Status", "Errors", "Computer maintenance status"));
                Assert.Equal(new object[] { "Installingpackages", 0, "N/A" }, Values(Row(grid, "nowhere.invalid"), "Status", "Errors", "Computer maintenance status"));
                // With automatic refresh on, the countdown in the status strip starts at 30.
                Assert.Equal("Refresh in: 30", Shell.Form.BottomStatusStrip.Text);
            });
            // No message box was raised while the dashboard loaded.
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ClickingAComputerMakesItTheOnlyCheckedOneAndShowsItsMetricsAndTracking()
        {
            var computers = AddComputers(true, "localhost", "nowhere.invalid");
            Track("Editor", "Installed");
            var metrics = Path.Combine(MonitoringFolder(computers["localhost"]), "metrics.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(metrics));
            // One metric; the list's first two columns should show its Name and Value.
            File.WriteAllText(metrics, "<Metrics><Metric><Name>Free disk</Name><Value>12 GB</Value></Metric></Metrics>");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                // nowhere.invalid is ticked first, so the click can be seen to clear every other
                // tick.
                Row(grid, "nowhere.invalid").Cells[CheckBoxColumn].Value = true;
                Click(grid, Row(grid, "localhost"), "ComputerName");
                Assert.Equal(new object[] { true, false }, new[] { "localhost", "nowhere.invalid" }.Select(n => Row(grid, n).Cells[CheckBoxColumn].Value));
                var list = Shell.Find<RadListView>().Single(l => l.Name == "radListViewMetrics");
                // The metrics list fills after the click returns, hence the wait rather than a
                // direct check.
                await Shell.Until(() => list.Items.Count == 1);
                Assert.Equal(new[] { "Free disk", "12 GB" }, new[] { list.Items[0][0], list.Items[0][1] });
                Assert.All(Shell.Form.ActionMenu.Items, item => Assert.True(item.Enabled));
                var packages = Shell.Find<RadListView>().Single(l => l.Name == "radListPackages");
                // The plugin row is the package name plus " plugin", indented by four spaces, with
                // its status in the third column.
                await Shell.Until(() => packages.Items.Any(item => (string)item[1] == "    Editor plugin" && (string)item[2] == "Installed"));
                Click(grid, Row(grid, "nowhere.invalid"), "ComputerName");
                // For a name that does not resolve, a label takes the place of the package list.
                await Shell.Until(() => Shell.Find<RadLabel>(packages).Single().Text == "Host is not available...");
            });
        }

        [Fact]
        public void AutomaticRefreshCanBeTurnedOffAndOnAgain()
        {
            var localhost = AddComputers(true, "localhost")["localhost"];
            Report(localhost, "errors", "Disk full");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                // Disable and enable entries are matched by their exact text, including their
                // differing capitals.
                Settings("Disable Automatic Refresh");
                Assert.Equal("Automatic refreshing disabled", Shell.Form.BottomStatusStrip.Text);
                // A command's own refresh still reloads the grid.
                Tick(grid, "localhost");
                // The answer is set before the action, so the confirmation that action raises
                // receives Yes.
                Shell.AnswerMessage(DialogResult.Yes);
                Shell.Action("Clear all errors");
                // The cell changes mid-refresh; the grid is enabled again once that refresh has ended.
                await Shell.Until(() => grid.Enabled && (int)Row(grid, "localhost").Cells["Errors"].Value == 0);
                Assert.Equal("Automatic refreshing disabled", Shell.Form.BottomStatusStrip.Text);
                Settings("Enable automatic refresh");
                // Turning refresh back on restarts the countdown at 30.
                Assert.Equal("Refresh in: 30", Shell.Form.BottomStatusStrip.Text);
                // One computer leaves and another joins; the refresh (its countdown cut short) shows both changes.
                UIDataController.Controller.Manager.DeleteComputer(localhost.Id);
                UIDataController.Controller.Manager.AddComputer(new Computer { Name = "nowhere.invalid", CollectionId = localhost.CollectionId });
                // Writing 1 into the countdown text leaves one second before the next refresh, so
                // the wait below stays short.
                Shell.Form.BottomStatusStrip.Text = "Refresh in: 1";
                await Shell.Until(() => grid.Rows.SelectMany(r => r.ChildRows).Any(r => (string)r.Cells["ComputerName"].Value == "nowhere.invalid"));
                // After the refresh only the joined computer remains; localhost's row is gone.
                Assert.Equal(new[] { "nowhere.invalid" }, grid.Rows.SelectMany(r => r.ChildRows).Select(r => (string)r.Cells["ComputerName"].Value));
            });
        }

        [Fact]
        public void CheckingSeveralComputersShowsTheMultipleSelectionLabel()
        {
            AddComputers(true, "localhost", "nowhere.invalid");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Row(grid, "localhost").Cells[CheckBoxColumn].Value = true;
                // A single checked computer leaves the multiple-selection label hidden and every
                // action enabled.
                Assert.False(Shell.Form.MultipleSelectionLabel.Visible);
                Assert.All(Shell.Form.ActionMenu.Items, item => Assert.True(item.Enabled));
                Row(grid, "nowhere.invalid").Cells[CheckBoxColumn].Value = true;
                // A second tick shows the label.
                Assert.True(Shell.Form.MultipleSelectionLabel.Visible);
                Row(grid, "localhost").Cells[CheckBoxColumn].Value = false;
                Row(grid, "nowhere.invalid").Cells[CheckBoxColumn].Value = false;
                Assert.False(Shell.Form.MultipleSelectionLabel.Visible);
                // With nothing checked, every entry of the action list is disabled.
                Assert.All(Shell.Form.ActionMenu.Items, item => Assert.False(item.Enabled));
            });
        }

        [Fact]
        public void CommandsThatNeedTheServiceAccountWarnAndStopWithoutIt()
        {
            // false leaves "Site" without an overridden service-account variable.
            AddComputers(false, "localhost");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                Shell.Action("Drain logons");
                // The warning is the only sign the command stopped, so the run waits for it.
                await Shell.Until(() => Shell.Seen.Count > 0);
            });
            // Carriage returns are stripped so the check holds for either line ending in the
            // message.
            Assert.Contains("No service account is set for these collections:\n- Site", Shell.Seen.Single().Replace("\r", ""));
            // No audit record and no notification file were written, so nothing ran on the
            // computer.
            Assert.Empty(UIDataController.Controller.Manager.ReadAuditingRecords());
            Assert.Empty(UIDataController.Controller.Manager.ReadNotificationFiles());
        }

        [Fact]
        public void TestConnectionReportsEachCheckInANotification()
        {
            AddComputers(true, "localhost", "nowhere.invalid");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                Shell.Action("Test Connection");
                // A finished task's notification is read back by title, so its presence marks the
                // end.
                await Shell.Until(() => Finished("localhost - Test Connection") != null);
            });
            // Each output line carries a Task and a Status; three checks are expected, in this
            // order.
            var lines = Finished("localhost - Test Connection").GetOutputLines();
            // No directory server answers here: the service account is not valid.
            Assert.Equal(new[] { "Validating service account: Failed", "Testing Ping to localhost...: Success", "Testing Powershell remoting CredSSP...: Success" },
                lines.Select(l => l.Task + ": " + l.Status));
        }

        [Fact]
        public void ConnectToDesktopOrConsoleStartsTheRemoteDesktopClient()
        {
            AddComputers(true, "localhost", "nowhere.invalid");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost", "nowhere.invalid");
                Shell.Action("Connect to Desktop");
                // Two ticked computers give two started programs per command.
                await Shell.Until(() => Started().Length == 2);
                Shell.Action("Connect to Console");
                await Shell.Until(() => Started().Length == 4);
            });
            // Sorted ordinally because the starts may be logged in any order; "[/admin]" sorts
            // before "[/v]", so one command's pair comes first.
            Assert.Equal(new[] { "mstsc.exe [/admin] [/v] [localhost]", "mstsc.exe [/admin] [/v] [nowhere.invalid]", "mstsc.exe [/v] [localhost]", "mstsc.exe [/v] [nowhere.invalid]" },
                Started().OrderBy(line => line, StringComparer.Ordinal));
            // Neither command raised a message.
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void OpenRemoteShellStartsPowerShellOnTheComputerWithTheServiceAccount()
        {
            AddComputers(true, "localhost");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                Shell.Action("Open remote shell");
                // The notification and the started line are written separately, so the run waits
                // for both.
                await Shell.Until(() => Finished("localhost - Open Remote Shell") != null && Started().Length == 1);
            });
            var notification = Finished("localhost - Open Remote Shell");
            Assert.Empty(notification.GetErrorMessages());
            Assert.Equal("Opening remote shell window", notification.GetOutputLines().Last().Task);
            // Started as Mono splits a command line (like a shell).
            var started = Started().Single();
            Assert.StartsWith("powershell.exe [-NoExit] [-Command] ", started);
            // The account name appears inside the script argument, followed by ';'.
            Assert.Contains("[DOMAIN\\deploy;", started);
            // The password reaches the shell through its environment, not its command line.
            Assert.DoesNotContain(Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes("s3cret")), started);
            Assert.Contains("FromBase64String($env:AM_SHELL_PASSWORD)", started);
            // 5985 is the WinRM HTTP port; the session uses CredSSP and stops on the first error.
            Assert.EndsWith("Enter-PSSession] [-ComputerName] [localhost] [-Credential] [$myCredentials] [-Port] [5985] [-Authentication] [Credssp] [-ErrorAction] [Stop]", started);
        }

        [Fact]
        public void LogonModesRunOnTheComputersAndAreAudited()
        {
            AddComputers(true, "localhost", "nowhere.invalid");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost", "nowhere.invalid");
                Shell.Action("Drain logons");
                await Shell.Until(() => Finished("localhost - Drain logons") != null && Finished("nowhere.invalid - Drain logons") != null);
            });
            // The fourth output line (index 3) holds the invoked command; other tests read the
            // same index.
            Assert.Equal("Invoking command: import-module amclient;Enable-AMLogonsDrain", Finished("localhost - Drain logons").GetOutputLines()[3].Task);
            Assert.Empty(Finished("localhost - Drain logons").GetErrorMessages());
            // The unresolvable computer ends with exactly one error, whose Key names the host.
            Assert.Equal("Error connecting to nowhere.invalid", Finished("nowhere.invalid - Drain logons").GetErrorMessages().Single().Key);
            // Sorted so the check does not depend on the order the records are read back in.
            Assert.Equal(new[] { "Computer localhost: Drain logons", "Computer nowhere.invalid: Drain logons" },
                UIDataController.Controller.Manager.ReadAuditingRecords().Select(r => r.Change).OrderBy(c => c));
        }

        [Fact]
        public void ShowLastLogFollowsTheLogOfTheComputerOrWarnsThatThereIsNone()
        {
            var computers = AddComputers(true, "localhost", "nowhere.invalid");
            // "{0}" is filled with the computer name, as the folder created below shows.
            DataFilePath.LoggingFolder = Path.Combine(Shell.Environment.CentralPath, "logs", "{0}");
            Directory.CreateDirectory(Path.Combine(Shell.Environment.CentralPath, "logs", "localhost"));
            // One log line; the reader shows its message without the bracketed time in front.
            File.WriteAllText(Path.Combine(Shell.Environment.CentralPath, "logs", "localhost", "Startup.log"), "[2024-01-01 10:00:00] Installing Editor\n");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost", "nowhere.invalid");
                Shell.Action("Show last log");
                // Waits both for the warning about nowhere.invalid and for the reader opened for
                // localhost.
                await Shell.Until(() => Shell.Seen.Count > 0 && Application.OpenForms.OfType<LogReaderForm>().Any());
                var reader = Application.OpenForms.OfType<LogReaderForm>().Single();
                var log = Shell.Find<RadGridView>(reader).Single();
                await Shell.Until(() => log.Rows.Count == 1);
                Assert.Equal("localhost - Log Reader", reader.Text);
                Assert.Equal("Installing Editor", log.Rows[0].Cells["Message"].Value);
                // The reader is closed inside the run, so no form from this test stays open.
                reader.Close();
            });
            // Only the computer without a log folder produced a message.
            Assert.Equal(new[] { "Unable to find log folder for computer: nowhere.invalid" }, Shell.Seen);
        }

        [Fact]
        public void OpenLogFolderShowsTheFolderInTheFileExplorer()
        {
            AddComputers(true, "localhost");
            DataFilePath.LoggingFolder = Path.Combine(Shell.Environment.CentralPath, "logs", "{0}");
            Directory.CreateDirectory(Path.Combine(Shell.Environment.CentralPath, "logs", "localhost"));
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                Shell.Action("Open log folder");
                await Shell.Until(() => Started().Length == 1);
            });
            // Explorer is started once, with the computer's log folder as its only argument.
            Assert.Equal($"explorer.exe [{Path.Combine(Shell.Environment.CentralPath, "logs", "localhost")}]", Started().Single());
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ShowErrorsListsTheErrorsTheAgentReported()
        {
            var computers = AddComputers(true, "localhost", "nowhere.invalid");
            Report(computers["localhost"], "status", "Ready");
            // Written ten minutes earlier, so "Service stopped" is the last error and is listed
            // first among all errors.
            Report(computers["localhost"], "errors", "Disk full", 10);
            Report(computers["localhost"], "errors", "Service stopped");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                Shell.Action("Show last error");
                await Shell.Until(() => Application.OpenForms.OfType<AMDialogs.AMDisplayErrorsDialog>().Any());
                var last = Application.OpenForms.OfType<AMDialogs.AMDisplayErrorsDialog>().Single();
                Assert.Equal(new[] { "localhost : Last Error", "Service stopped" }, new[] { last.Text, Shell.Find<RichTextBox>(last).Single().Text });
                last.Close();
                Shell.Action("Show all errors");
                await Shell.Until(() => Application.OpenForms.OfType<AMDialogs.AMDisplayErrorsDialog>().Any());
                var all = Application.OpenForms.OfType<AMDialogs.AMDisplayErrorsDialog>().Single();
                Assert.Equal(new[] { "localhost : All Errors", "Service stopped\nDisk full\n" }, new[] { all.Text, Shell.Find<RichTextBox>(all).Single().Text.Replace("\r", "") });
                all.Close();
                // Unticking localhost leaves only nowhere.invalid checked, which has no errors
                // folder.
                Row(grid, "localhost").Cells[CheckBoxColumn].Value = false;
                Tick(grid, "nowhere.invalid");
                Shell.Action("Show all errors");
                await Shell.Until(() => Shell.Seen.Count > 0);
            });
            Assert.Equal(new[] { "Unable to find any error files for computer: nowhere.invalid" }, Shell.Seen);
        }

        [Fact]
        public void ClearAllErrorsDeletesTheErrorReportsOnceConfirmed()
        {
            var computers = AddComputers(true, "localhost");
            Report(computers["localhost"], "errors", "Disk full");
            var errors = Path.Combine(MonitoringFolder(computers["localhost"]), "errors");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                // The first answer is No, so the error file must still be there afterwards.
                Shell.AnswerMessage(DialogResult.No);
                Shell.Action("Clear all errors");
                await Shell.Until(() => Shell.Seen.Count == 1);
                Assert.Single(Directory.GetFiles(errors));
                Shell.AnswerMessage(DialogResult.Yes);
                Shell.Action("Clear all errors");
                // The Errors cell reaching 0 shows that the files were deleted and the grid
                // reloaded.
                await Shell.Until(() => (int)Row(grid, "localhost").Cells["Errors"].Value == 0);
            });
            Assert.Empty(Directory.GetFiles(errors));
            // The question is asked once per attempt, whatever the answer.
            Assert.Equal(new[] { "Are you sure you want to clear all error files?", "Are you sure you want to clear all error files?" }, Shell.Seen);
        }

        [Fact]
        public void UpdateCommandsRunOnTheComputerWithoutAuditing()
        {
            AddComputers(true, "localhost");
            var titles = new[] { "localhost - Update metrics", "localhost - Update Cache", "localhost - Invoke Maintenance" };
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                // The three actions start without waits between them; each gets its own
                // notification, titled by computer and command.
                Shell.Action("Update metrics");
                Shell.Action("Update Cache");
                Shell.Action("Invoke Maintenance");
                await Shell.Until(() => titles.All(t => Finished(t) != null));
            });
            Assert.Equal(new[]
            {
                "Invoking command: import-module amclient -argumentlist (\"\",$true); Invoke-AMMonitoringFramework",
                "Invoking command: import-module amclient;Update-AMCache",
                "Invoking command: import-module amclient;powershell.exe -command {Import-Module AMClient; Invoke-AMEvent -name SystemMaintenance}"
            }, titles.Select(t => Finished(t).GetOutputLines()[3].Task));
            // None of the three failed, and unlike the logon modes none wrote an audit record.
            Assert.All(titles, t => Assert.Empty(Finished(t).GetErrorMessages()));
            Assert.Empty(UIDataController.Controller.Manager.ReadAuditingRecords());
        }

        [Fact]
        public void InitializeRunsTheEnvironmentsScriptOnTheComputerOnceConfirmed()
        {
            AddComputers(true, "localhost");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                Shell.AnswerMessage(DialogResult.Yes);
                Shell.Action("Initialize without reboot");
                await Shell.Until(() => Finished("localhost - Initialize AM") != null);
            });
            // For one computer the question uses the singular "computer".
            Assert.Equal(new[] { "Do you want to run \"Initialize AM\" on 1 computer?" }, Shell.Seen);
            // The script is run from the environment's Path with -noreboot.
            Assert.Equal($"Invoking command: {UIDataController.Controller.Environment.Path}\\Initialize-AM.ps1 -noreboot",
                Finished("localhost - Initialize AM").GetOutputLines()[3].Task);
        }

        [Fact]
        public void RebootsRunOnlyOnceConfirmedAndAreAudited()
        {
            AddComputers(true, "localhost", "nowhere.invalid");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost", "nowhere.invalid");
                // No to the regular reboot on both computers; nothing may run.
                Shell.AnswerMessage(DialogResult.No);
                Shell.Action("Regular reboot");
                await Shell.Until(() => Shell.Seen.Count == 1);
                // Unticking nowhere.invalid leaves one computer for the deployment reboot.
                Row(grid, "nowhere.invalid").Cells[CheckBoxColumn].Value = false;
                Shell.AnswerMessage(DialogResult.Yes);
                Shell.Action("Deployment reboot");
                await Shell.Until(() => Finished("localhost - Deployment reboot") != null);
            });
            Assert.Equal(new[] { "Do you want to run \"Regular reboot\" on 2 computers?", "Do you want to run \"Deployment reboot\" on 1 computer?" }, Shell.Seen);
            Assert.Equal("Invoking command: powershell.exe -command {import-module amclient;invoke-amevent -name reboot}",
                Finished("localhost - Deployment reboot").GetOutputLines()[3].Task);
            // Only the confirmed reboot produced a notification; the refused one left none.
            Assert.Single(UIDataController.Controller.Manager.ReadNotificationFiles());
            // The confirmed reboot is audited once, for localhost only, under the change "Reboot".
            Assert.Equal(new[] { "Computer localhost: Reboot" }, UIDataController.Controller.Manager.ReadAuditingRecords().Select(r => r.Change));
        }

        [Fact]
        public void RunStartupStartsTheStartupTaskWithTheServiceAccountThenOpensTheLog()
        {
            AddComputers(true, "localhost");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                Shell.AnswerMessage(DialogResult.Yes);
                Shell.Action("Run Startup");
                // Two messages are expected: the confirmation, then the log warning.
                await Shell.Until(() => Shell.Seen.Count == 2);
            });
            // schtasks receives the target, the task name and the account with its password as
            // separate arguments.
            Assert.Equal("schtasks.exe [/S] [localhost] [/run] [/tn] [BraviDor\\BraviDor Startup] [/U] [DOMAIN\\deploy] [/P] [s3cret]", Started().Single());
            // No log folder is known here, so the latest log cannot be shown.
            Assert.Equal(new[] { "Do you want to run \"Startup\" on 1 computer?", "Unable to find log folder for computer: localhost" }, Shell.Seen);
        }

        [Fact]
        public void ResetTrackingDataDeletesTheTickedKeysFromTheComputersRegistry()
        {
            AddComputers(true, "localhost", "nowhere.invalid");
            // Editor has no action items, so only its package and plugin keys exist.
            var editor = Track("Editor", "Installed");
            // Viewer gets the set "steps" with items copy and register, all marked Completed
            // "True".
            var viewer = Track("Viewer", "Failed", "copy", "register");
            // Record.Exception holds what Shell.Run throws, so the rename below can run before
            // Assert.Null reports it.
            var reset = Record.Exception(() => Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost", "nowhere.invalid");
                Shell.Action("Reset tracking data");
                // One dialog opens per ticked computer; each is found by its title.
                await Shell.Until(() => Application.OpenForms.OfType<AMDialogs.ResetTrackingDialog.ResetTrackingDialog>().Count() == 2);
                var dialogs = Application.OpenForms.OfType<AMDialogs.ResetTrackingDialog.ResetTrackingDialog>().ToDictionary(d => d.Text);
                var unreachable = Shell.Find<RadGridView>(dialogs["Reset tracking data for nowhere.invalid"]).First();
                // The dialog for the unreachable computer shows the ping error in place of rows.
                await Shell.Until(() => unreachable.TableElement.Text == "Error pinging nowhere.invalid.");
                var dialog = dialogs["Reset tracking data for localhost"];
                var tracking = Shell.Find<RadGridView>(dialog).First();
                // At least the two package rows must load before anything is ticked.
                await Shell.Until(() => tracking.Rows.Count >= 2);
                // Ticked as the grid does it: the cell's value, then ValueChanged with the cell.
                void Check(GridViewRowInfo row)
                {
                    // The value alone does not reach the dialog; raising ValueChanged by
                    // reflection completes the tick.
                    row.Cells["Selected"].Value = true;
                    typeof(RadGridView).GetMethod("RaiseValueChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tracking, new object[] { row.Cells["Selected"] });
                }
                var filter = Shell.Find<RadTextBox>(dialog).Single();
                // The filter leaves the Editor package as the only top-level row, which is ticked
                // whole.
                filter.Text = "Edit";
                Check(tracking.MasterTemplate.ChildRows.Single());
                // Changing the filter leaves only Viewer; its register item is ticked, not the
                // package.
                filter.Text = "View";
                // An action item, under the package's plugin and action set.
                Check(tracking.MasterTemplate.ChildRows.Single().ChildRows.Single().ChildRows.Single().ChildRows.Single(r => ((AMDialogs.ResetTrackingDialog.TrackingDataItem)r.DataBoundItem).Id == "register"));
                // Reset runs on localhost; the other dialog is then closed so the run can end.
                Shell.Find<RadButton>(dialog).Single(b => b.Text == "Reset").PerformClick();
                dialogs["Reset tracking data for nowhere.invalid"].Close();
            }));
            // A walk up the item's parents that never ends holds the console's thread: a name that
            // does not resolve makes the dialog's next registry open fail, which ends it.
            if (reset is TimeoutException) UIDataController.Controller.Environment.Computers.Single(c => c.Name == "localhost").Name = "nowhere.invalid";
            Assert.Null(reset);
            var machine = Microsoft.Win32.Registry.LocalMachine;
            // The ticked package lost its whole key.
            Assert.Null(machine.OpenSubKey(TrackingKey + "\\" + editor));
            // Viewer's package and plugin keys remain, because only its register item was ticked.
            var plugin = machine.OpenSubKey($@"{TrackingKey}\{viewer}\2933a65d-1b32-4600-b288-325fa550f2f4");
            var steps = plugin.OpenSubKey("steps");
            // Plugin and set fall back to Completed "False"; copy is the only item key left.
            Assert.Equal(new[] { "False", "False", "copy" }, new[] { plugin.GetValue("Completed"), steps.GetValue("Completed"), steps.GetSubKeyNames().Single() });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ResetMaintenanceDeletesTheMaintenanceStateOfTheCollectionOnceConfirmed()
        {
            var computers = AddComputers(true, "localhost");
            var site = computers["localhost"].CollectionId;
            WriteMaintenance(site, "collection.xml", "Finished");
            WriteMaintenance(site, computers["localhost"].Id + ".xml", "Finished");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                Shell.AnswerMessage(DialogResult.Yes);
                Shell.Action("Reset Maintenance");
                // The reset shows in the grid once the computer's maintenance status reads N/A.
                await Shell.Until(() => Row(grid, "localhost").Cells["Computer maintenance status"].Value.ToString() == "N/A");
                // Rows[0] is the collection row, whose maintenance status is reset as well.
                Assert.Equal("N/A", grid.Rows[0].Cells["Maintenance status"].Value.ToString());
            });
            Assert.Equal(new[] { "Are you sure you want to reset maintenance for collection \"Site\"?" }, Shell.Seen);
            // The whole maintenance folder of the collection is deleted.
            Assert.False(Directory.Exists(Path.Combine(Shell.Environment.ShippedPath, "monitoring", "maintenance", site.ToString())));
        }

        [Fact]
        public void CustomScriptActionsRunTheirScriptOnTheCheckedComputers()
        {
            var computers = AddComputers(true, "localhost");
            // actions.xml under actions\Dashboard defines a single action; its script path is
            // relative to that folder, as the expected command line below shows.
            var actions = Path.Combine(Shell.Environment.ShippedPath, "actions", "Dashboard");
            Directory.CreateDirectory(actions);
            File.WriteAllText(Path.Combine(actions, "actions.xml"),
                @"<Actions><Action><Name>Collect logs</Name><Script>scripts\Collect.ps1</Script><PowerShellArguments>-NoProfile</PowerShellArguments></Action></Actions>");
            Shell.Run(async () =>
            {
                var grid = await ShowDashboard();
                Tick(grid, "localhost");
                // The action is listed under the group "Custom scripts".
                Assert.Equal("Custom scripts", Shell.Form.ActionMenu.Items.Single(i => i.Text == "Collect logs").Group.Text);
                Shell.Action("Collect logs");
                await Shell.Until(() => Started().Length == 1);
            });
            // Started as Mono splits a command line (like a shell).
            var started = Started().Single();
            // The action's PowerShell arguments come before -command.
            Assert.StartsWith("powershell.exe [-NoProfile] [-command] [Import-Module '", started);
            // The checked computers' ids are passed to the script as a PowerShell array.
            Assert.EndsWith($"-ArgumentList {TestEnvironment.ShippedId}; {Path.Combine(actions, "scripts", "Collect.ps1")} -objectids @('{computers["localhost"].Id}')]", started);
        }

        /// <summary>
        /// Adds the collection "Site" (with a service account unless <paramref name="serviceAccount"/>
        /// is false) and a computer of each name to the console's environment, on disk.
        /// </summary>
        private static Dictionary<string, Computer> AddComputers(bool serviceAccount, params string[] names)
        {
            // Shell.Reset runs before anything is added, so the collection and computers go into
            // the state it leaves.
            Shell.Reset();
            var manager = UIDataController.Controller.Manager;
            var site = new Collection { Id = Guid.NewGuid(), Name = "Site" };
            if (serviceAccount)
            {
                // The service-account variable of the ActiveDirectory plugin is fetched from the
                // environment's global variables.
                var variable = UIDataController.Controller.Environment.GetGlobalVariable(
                    WellKnown.Plugins.ActiveDirectory.ServiceAccountVariable.Id, WellKnown.Plugins.ActiveDirectory.Id);
                // Overridden at collection scope for this collection's id only, so other
                // collections keep the global value.
                site.OverriddenVariables.Add(new OverriddenVariable(variable)
                {
                    Scope = Scope.Collection,
                    ScopeElementId = site.Id,
                    Value = new Credentials { UserName = @"DOMAIN\deploy", Password = "s3cret" }
                });
            }
            manager.AddCollection(site);
            // Names must be distinct: ToDictionary throws on a duplicate.
            var computers = names.ToDictionary(name => name, name => new Computer { Name = name, CollectionId = site.Id });
            foreach (var computer in computers.Values)
            {
                manager.AddComputer(computer);
            }
            return computers;
        }

        /// <summary>
        /// Reads the environment in again (the toolbar's Refresh) and waits for the dashboard's grid.
        /// </summary>
        private static async Task<RadGridView> ShowDashboard()
        {
            // Reading the environment again first makes the dashboard see what the test wrote to
            // disk.
            await Shell.Controller.RefreshEnvironment();
            await Shell.Open("DashboardRootMenu");
            var grid = Shell.Find<RadGridView>().Single();
            // The grid is found before it is shown, so the wait is for it to become visible.
            await Shell.Until(() => grid.Visible);
            return grid;
        }

        /// <summary>
        /// Writes the tracking key of a package with one plugin key (the one the reset dialog reads)
        /// into this machine's registry, which the remote registry stand-in gives localhost; Dispose
        /// deletes it again, with the keys above it that were missing. Action items given go into an
        /// action set "steps"; then the plugin, set and items are Completed. Returns the package id.
        /// </summary>
        private string Track(string packageName, string pluginStatus, params string[] actionItems)
        {
            var machine = Microsoft.Win32.Registry.LocalMachine;
            // Only the first call looks for a missing parent, since later calls find the keys it
            // created.
            if (_tracked.Count == 0)
            {
                // Software\BraviDor is checked first: if it is missing, deleting it also covers
                // the tracking key; if it exists but the tracking key does not, the tracking key
                // is kept; with both present the result is null.
                _addedKey = new[] { @"Software\BraviDor", TrackingKey }.FirstOrDefault(key => machine.OpenSubKey(key) == null);
            }
            var id = Guid.NewGuid().ToString();
            _tracked.Add(id);
            // CreateSubKey also creates any missing keys between LocalMachine and the package.
            using (var package = machine.CreateSubKey(TrackingKey + "\\" + id))
            using (var plugin = package.CreateSubKey("2933a65d-1b32-4600-b288-325fa550f2f4"))
            {
                package.SetValue("Name", packageName);
                plugin.SetValue("Name", packageName + " plugin");
                plugin.SetValue("Status", pluginStatus);
                // With no action items, no set is made and no Completed values are written.
                if (actionItems.Length == 0) return id;
                using var set = plugin.CreateSubKey("steps");
                // Plugin, set and each new item key get Completed "True"; the item keys are
                // created as the sequence is enumerated.
                foreach (var key in new[] { plugin, set }.Concat(actionItems.Select(item => set.CreateSubKey(item))))
                {
                    key.SetValue("Completed", "True");
                }
            }
            return id;
        }

        /// <summary>
        /// Report writes the status and errors folders under this per-computer folder.
        /// </summary>
        private static string MonitoringFolder(Computer computer) =>
            Path.Combine(Shell.Environment.ShippedPath, "monitoring", "systems", computer.Id.ToString());

        /// <summary>
        /// Writes a status or error report of the computer's agent.
        /// </summary>
        private static void Report(Computer computer, string kind, string message, int minutesAgo = 0)
        {
            var folder = Path.Combine(MonitoringFolder(computer), kind);
            Directory.CreateDirectory(folder);
            // UTC with a trailing Z; minutesAgo moves the time back, for example 10 gives ten
            // minutes before now.
            var time = DateTime.UtcNow.AddMinutes(-minutesAgo).ToString("yyyy-MM-ddTHH:mm:ssZ");
            // A random file name lets several reports of one kind sit side by side.
            File.WriteAllText(Path.Combine(folder, Guid.NewGuid() + ".xml"), $"<Entry><Time>{time}</Time><Message>{message}</Message></Entry>");
        }

        private static void WriteMaintenance(Guid collectionId, string file, string status)
        {
            // collection.xml holds the collection's status; <computer id>.xml holds a computer's
            // status.
            var folder = Path.Combine(Shell.Environment.ShippedPath, "monitoring", "maintenance", collectionId.ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, file), $"<MaintenanceStatus><Status>{status}</Status><DateTime>2024-01-01T10:00:00Z</DateTime></MaintenanceStatus>");
        }

        /// <summary>
        /// Computer rows are child rows of the collection rows; Single throws if the name matches
        /// no row or several.
        /// </summary>
        private static GridViewRowInfo Row(RadGridView grid, string computerName) =>
            grid.Rows.SelectMany(r => r.ChildRows).Single(r => (string)r.Cells["ComputerName"].Value == computerName);

        private static object[] Values(GridViewRowInfo row, params string[] columns) => columns.Select(c => Text(row.Cells[c].Value)).ToArray();

        /// <summary>
        /// Ints stay boxed ints so assertions can compare them with int literals; any other value
        /// becomes its string, and null stays null.
        /// </summary>
        private static object Text(object value) => value is int ? value : value?.ToString();

        /// <summary>
        /// Ticks the check boxes of these computers.
        /// </summary>
        private static void Tick(RadGridView grid, params string[] computerNames)
        {
            foreach (var name in computerNames)
            {
                // Ticks are written to the cell directly, one computer at a time.
                Row(grid, name).Cells[CheckBoxColumn].Value = true;
            }
        }

        /// <summary>
        /// The finished notification (background task) with that title, as the notifications list
        /// keeps it, or null.
        /// </summary>
        private static INotificationAction Finished(string title) =>
            UIDataController.Controller.Manager.ReadNotificationFiles().SingleOrDefault(n => n.Title == title);

        /// <summary>
        /// A click on a cell, as the grid raises it.
        /// </summary>
        private static void Click(RadGridView grid, GridViewRowInfo row, string column)
        {
            // RaiseCellClick is not public, so it is called by reflection with a null sender and
            // the cell's row and column.
            typeof(RadGridView).GetMethod("RaiseCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { null, new GridViewCellEventArgs(row, row.Cells[column].ColumnInfo, null) });
        }

        /// <summary>
        /// Opens the settings pop-out (a click on the toolbar's settings button), clicks its entry
        /// with that text and closes it again (as a click outside does).
        /// </summary>
        private static void Settings(string text)
        {
            // OnClick raises Click as a user's click would; the same MethodInfo serves the button
            // and the menu entry.
            var click = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            click.Invoke(Shell.Form.SettingsControl, new object[] { EventArgs.Empty });
            // The visible pop-out is the one the click just opened.
            var menu = Application.OpenForms.OfType<PopOutMenuForm>().Single(f => f.Visible);
            click.Invoke(Shell.Find<PopOutMenuItem>(menu).Single(i => i.Text == text), new object[] { EventArgs.Empty });
            // Hiding the menu stands in for the click outside that would close it.
            menu.Hide();
        }

        /// <summary>
        /// The programs started so far, one line each: the stand-in's name and its arguments in
        /// brackets.
        /// </summary>
        private string[] Started()
        {
            var log = Path.Combine(_programs, "started.log");
            // Before the first start the log does not exist, so an empty array comes back.
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        /// <summary>
        /// Copies of the stand-ins of stubs/bin that add what they print to started.log.
        /// </summary>
        private void WriteRecordingPrograms()
        {
            // The search climbs from the test's base directory until an ancestor holds stubs/bin.
            var stubs = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(stubs.FullName, "stubs", "bin")))
            {
                stubs = stubs.Parent;
            }
            var bin = Path.Combine(stubs.FullName, "stubs", "bin");
            foreach (var program in Directory.GetFiles(bin, "*.exe", SearchOption.AllDirectories))
            {
                // The copy keeps the program's path relative to stubs/bin inside the folder.
                var copy = Path.Combine(_programs, program.Substring(bin.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                // A bash script that runs the original program with all arguments and appends its
                // standard output to started.log.
                File.WriteAllText(copy, $"#!/usr/bin/env bash\n\"{program}\" \"$@\" >> \"{Path.Combine(_programs, "started.log")}\"\n");
                // chmod +x makes the script runnable, and WaitForExit ensures that is done before
                // any test starts it.
                System.Diagnostics.Process.Start("chmod", $"+x \"{copy}\"").WaitForExit();
            }
        }
    }
}
