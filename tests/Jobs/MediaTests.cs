/*
 * Exercises the media browser and its dialogs end to end against the store in the central folder's
 * Media folder. In that store each media has a folder named by its Id, with one subfolder per
 * revision number. Tests seed media with AddMedia and register dialog and message answers before
 * the action that shows them. They trigger actions by their menu text and wait until the browser's
 * MediaList reflects the change. Results are then checked through the manager's ReadMedia and on
 * disk. Every test that runs the shell calls OpenMedia first, which waits for the list to load the
 * expected count before anything is selected.
 */
using System.IO;
using BraviDor.Data;
using BraviDor.Data.Threading;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// The media library under the central folder's Media folder, its view and the
    /// dialogs that import, edit and remove media and their revisions.
    /// </summary>
    public class MediaTests
    {
        /// <summary>
        /// The path layout the assertions rely on is this folder, then the media Id folder, then
        /// the revision number folder.
        /// </summary>
        private static string MediaRoot => Path.Combine(Shell.Environment.CentralPath, "Media");

        [Fact]
        public void BrowseListsMediaWithTheirRevisionsAndFilters()
        {
            Shell.Reset();
            // Two revisions for the first media and one for the second, so OpenMedia waits for two
            // entries and the first media's revision list shows 1 and 2.
            var office = AddMedia("Contoso", "Office", "16", "EN", 2);
            AddMedia("Fabrikam", "Reader", "11", "NL", 1);
            Shell.Run(async () =>
            {
                await OpenMedia(2);
                Assert.Equal(new[] { "Contoso", "Fabrikam" }, MediaList.Items.Select(i => ((MediaInfo)i.DataBoundItem).Vendor));

                Select(office.Id);
                Assert.Equal(new[] { 1, 2 }, RevisionList.Items.Select(i => (int)i.DataBoundItem));
                Assert.Contains("Remove revision", Shell.Form.ActionMenu.Items.Select(i => i.Text));

                // The lower-case text matches the second media's software name and then its
                // language, so the filter is expected to search several fields and ignore case.
                Find<RadTextBox>("filterTextBox").Text = "read";
                Assert.Equal(new[] { "Fabrikam" }, Shown(MediaList).Select(m => m.Vendor));
                Find<RadTextBox>("filterTextBox").Text = "nl";
                Assert.Equal(new[] { "Fabrikam" }, Shown(MediaList).Select(m => m.Vendor));
            });
        }

        [Fact]
        public void ImportCopiesTheSourceIntoTheFirstRevisionOfANewMedia()
        {
            Shell.Reset();
            // The nested data/payload.bin checks that subfolders keep their layout inside revision
            // 1.
            var source = Source("setup.exe", "data/payload.bin");
            // Registered before Run so the dialog that Import new media opens is filled in and
            // confirmed.
            Shell.Answer<AMImportMediaDialog>(dialog =>
            {
                Find<RadTextBox>("textboxSourcePath", dialog).Text = source;
                Find<RadDropDownList>("dropDownListVendor", dialog).Text = "Contoso";
                Find<RadDropDownList>("dropDownListSoftware", dialog).Text = "Office";
                Find<RadDropDownList>("dropDownListVersion", dialog).Text = "16";
                Find<RadDropDownList>("dropDownListLanguage", dialog).Text = "EN";
                Find<RadButton>("buttonOk", dialog).PerformClick();
            });
            Shell.Run(async () =>
            {
                await OpenMedia(0);
                Shell.Action("Import new media");
                await Shell.Until(() => Browser.MediaList.Count == 1 && MediaList.Items.Count == 1);
            });

            Assert.Empty(Shell.Seen);
            var media = Manager.ReadMedia().Single();
            // The expected text joins vendor, software, language and version in that order.
            Assert.Equal("Contoso Office EN 16", media.ToString());
            Assert.Equal(new[] { 1 }, media.Revisions);
            Assert.True(File.Exists(Path.Combine(MediaRoot, media.Id.ToString(), "1", "data", "payload.bin")));
            // The source file must still exist afterwards, so importing is expected to copy and
            // not move.
            Assert.True(File.Exists(Path.Combine(source, "setup.exe")));
        }

        [Fact]
        public void AddRevisionCopiesTheSourceIntoTheNextRevision()
        {
            Shell.Reset();
            var office = AddMedia("Contoso", "Office", "16", "EN", 1);
            var source = Source("patch.msp");
            Shell.Answer<AMAddMediaRevisionDialog>(dialog =>
            {
                Find<RadTextBox>("textboxSourcePath", dialog).Text = source;
                Find<RadButton>("buttonOk", dialog).PerformClick();
            });
            Shell.Run(async () =>
            {
                await OpenMedia(1);
                Select(office.Id);
                Shell.Action("Add new revision");
                // Revision 2 is the next number after the single seeded revision 1.
                await Shell.Until(() => Browser.MediaList.SingleOrDefault()?.Revisions.Count == 2);
            });

            Assert.Empty(Shell.Seen);
            Assert.True(File.Exists(Path.Combine(MediaRoot, office.Id.ToString(), "2", "patch.msp")));
        }

        [Fact]
        public void EditStoresTheNewDetailsAndKeepsTheRevisions()
        {
            Shell.Reset();
            var office = AddMedia("Contoso", "Office", "16", "EN", 2);
            Shell.Answer<AMEditMediaDialog>(dialog =>
            {
                Find<RadDropDownList>("dropDownListVersion", dialog).Text = "17";
                Find<RadButton>("buttonOk", dialog).PerformClick();
            });
            Shell.Run(async () =>
            {
                await OpenMedia(1);
                Select(office.Id);
                Shell.Action("Edit media");
                // Waits on the browser's copy first; the store is then read to check that the Id
                // and both revisions survived the edit.
                await Shell.Until(() => Browser.MediaList.SingleOrDefault()?.Version == "17");
            });

            var stored = Manager.ReadMedia().Single();
            Assert.Equal(office.Id, stored.Id);
            Assert.Equal("17", stored.Version);
            Assert.Equal(new[] { 1, 2 }, stored.Revisions);
        }

        [Fact]
        public void RemoveMediaDeletesItWithAllItsRevisionsAfterConfirmation()
        {
            Shell.Reset();
            var office = AddMedia("Contoso", "Office", "16", "EN", 2);
            var reader = AddMedia("Fabrikam", "Reader", "11", "NL", 1);
            // Answers are used in the order they are registered: the first Remove media prompt
            // gets No and the second gets Yes.
            Shell.AnswerMessage(DialogResult.No);
            Shell.AnswerMessage(DialogResult.Yes);
            Shell.Run(async () =>
            {
                await OpenMedia(2);
                Select(office.Id);
                Shell.Action("Remove media");
                // After the No, exactly one message has been seen and both media are still listed.
                await Shell.Until(() => Shell.Seen.Count == 1);
                Assert.Equal(2, Browser.MediaList.Count);

                Shell.Action("Remove media");
                await Shell.Until(() => Browser.MediaList.Count == 1);
            });

            // Seen[1] is the second confirmation, which must warn that the revisions go too.
            Assert.Contains("All its revisions will be deleted", Shell.Seen[1]);
            Assert.False(Directory.Exists(Path.Combine(MediaRoot, office.Id.ToString())));
            Assert.Equal(reader.Id, Manager.ReadMedia().Single().Id);
        }

        [Fact]
        public void RemoveRevisionDeletesOnlyTheSelectedRevision()
        {
            Shell.Reset();
            var office = AddMedia("Contoso", "Office", "16", "EN", 2);
            Shell.AnswerMessage(DialogResult.Yes);
            Shell.Run(async () =>
            {
                await OpenMedia(1);
                // Selecting revision 2 targets only that folder; revision 1's folder must remain.
                Select(office.Id, 2);
                Shell.Action("Remove revision");
                await Shell.Until(() => Browser.MediaList.SingleOrDefault()?.Revisions.Count == 1);
            });

            Assert.Equal(new[] { 1 }, Manager.ReadMedia().Single().Revisions);
            Assert.False(Directory.Exists(Path.Combine(MediaRoot, office.Id.ToString(), "2")));
            Assert.True(Directory.Exists(Path.Combine(MediaRoot, office.Id.ToString(), "1")));
        }

        [Fact]
        public void OpenRevisionFolderShowsItInExplorer()
        {
            Shell.Reset();
            var office = AddMedia("Contoso", "Office", "16", "EN", 1);
            var started = Path.Combine(Shell.Environment.CentralPath, "explorer.log");
            // Puts a script named explorer.exe first on PATH, so starting that program by name
            // runs the script, which logs its arguments. Disposing restores PATH.
            using (Program("explorer.exe", started))
            {
                Shell.Run(async () =>
                {
                    await OpenMedia(1);
                    Select(office.Id, 1);
                    Shell.Action("Open revision folder");
                    await Shell.Until(() => File.Exists(started));
                });
            }

            // The only argument is expected to be the revision folder; Trim drops the newline that
            // echo adds.
            Assert.Equal(Path.Combine(MediaRoot, office.Id.ToString(), "1"), File.ReadAllText(started).Trim());
        }

        [Fact]
        public void FindUnusedMediaListsRevisionsNoEnvironmentUsesAndDeletesThem()
        {
            Shell.Reset();
            var office = AddMedia("Contoso", "Office", "16", "EN", 2);
            var reader = AddMedia("Fabrikam", "Reader", "11", "NL", 1);
            // One environment uses revision 1 and another uses revision 2 of the first media, so
            // only the second media's single revision is unused.
            Shell.Environment.Read().AddPackage(new Package { Name = "Office", MediaRevision = new MediaRevision(office.Id, 1) });
            Shell.Environment.Read(Shell.Environment.AddEnvironment("Test")).AddPackage(new Package { Name = "Office", MediaRevision = new MediaRevision(office.Id, 2) });
            var rows = new List<string>();
            Shell.Answer<AMScanMediaDialog>(dialog =>
            {
                var grid = Find<RadGridView>("radDashboardGrid", dialog);
                Find<RadButton>("scanButton", dialog).PerformClick();
                // The answer runs while the dialog is up, so it pumps the message loop itself, for
                // at most ten seconds, until the scan fills the grid.
                for (var end = DateTime.Now.AddSeconds(10); grid.Rows.Count == 0 && DateTime.Now < end;) Application.DoEvents();
                rows.AddRange(grid.Rows.Select(r => r.Cells["Vendor"].Value + " " + r.Cells["Revision"].Value));
                // Every listed row is ticked, and Remove is clicked only once it becomes enabled,
                // again waiting at most ten seconds.
                foreach (var row in grid.Rows) row.Cells["CheckBoxColumn"].Value = true;
                var remove = Find<RadButton>("removeButton", dialog);
                for (var end = DateTime.Now.AddSeconds(10); !remove.Enabled && DateTime.Now < end;) Application.DoEvents();
                remove.PerformClick();
                dialog.Close();
            });
            Shell.Run(async () =>
            {
                await OpenMedia(2);
                Shell.Action("Find unused media");
                await Shell.Until(() => Browser.MediaList.Count == 1);
            });

            // Only the second media's revision is listed. Removing it deletes that media's folder,
            // while both revisions of the first media stay.
            Assert.Equal(new[] { "Fabrikam Revision 1" }, rows);
            Assert.False(Directory.Exists(Path.Combine(MediaRoot, reader.Id.ToString())));
            Assert.Equal(new[] { 1, 2 }, Manager.ReadMedia().Single().Revisions);
        }

        [Fact]
        public void ProgressIsUnderWayUntilTheReportThatCompletes()
        {
            // The import dialogs ask "cancel?" on closing only while an import is under way.
            var progress = new AMProgressControl();
            // A report at 40 percent without Completed leaves InProgress true; the later report
            // marked Completed turns it false.
            progress.ReportProgress(new ProgressInfo { Progress = 40, Text = "setup.exe" });
            Assert.True(progress.InProgress);
            progress.ReportProgress(new ProgressInfo { Progress = 100, Text = "Done", Completed = true });
            Assert.False(progress.InProgress);
        }

        private static DataManager Manager => UIDataController.Controller.Manager;

        private static MediaBrowserControl Browser => Shell.Find<MediaBrowserControl>().Single();

        private static RadListView MediaList => Find<RadListView>("mediaListView");

        private static RadListView RevisionList => Find<RadListView>("revisionsListView");

        /// <summary>
        /// Single throws unless exactly one control with that name is found under root.
        /// </summary>
        private static T Find<T>(string name, Control root = null) where T : Control =>
            Shell.Find<T>(root).Single(c => c.Name == name);

        /// <summary>
        /// A media in the store with <paramref name="revisions"/> revisions, each holding one file.
        /// </summary>
        private static MediaInfo AddMedia(string vendor, string software, string version, string language, int revisions)
        {
            var media = new MediaInfo { Vendor = vendor, SoftwareName = software, Version = version, Language = language };
            for (var i = 0; i < revisions; i++)
            {
                // Asked once per revision, each pass is expected to get the next revision folder,
                // giving revisions 1 to n. A fresh source holding setup.exe is moved into it, and
                // Wait blocks until the move finishes.
                var folder = Manager.GetMediaFolder(media, null);
                Manager.MoveFilesTask(Source("setup.exe"), folder, null, CancellationToken.None).Wait();
            }

            return media;
        }

        /// <summary>
        /// A new folder holding the given files (in the central folder, so it goes with it).
        /// </summary>
        private static string Source(params string[] files)
        {
            // A new Guid folder per call, written without hyphens, keeps sources apart. Each
            // file's content is its own relative path.
            var folder = Path.Combine(Shell.Environment.CentralPath, "Sources", Guid.NewGuid().ToString("N"));
            foreach (var file in files)
            {
                var path = Path.Combine(folder, file);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, file);
            }

            return folder;
        }

        /// <summary>
        /// Puts a stand-in for the Windows program <paramref name="name"/> first on PATH until
        /// disposed; it writes the arguments it was started with to <paramref name="log"/>.
        /// </summary>
        private static IDisposable Program(string name, string log)
        {
            var folder = Path.Combine(Shell.Environment.CentralPath, "bin");
            Directory.CreateDirectory(folder);
            var script = Path.Combine(folder, name);
            // The script echoes all its arguments into the log, and chmod makes it executable.
            // This relies on sh and chmod being present.
            File.WriteAllText(script, $"#!/bin/sh\necho \"$@\" > \"{log}\"\n");
            System.Diagnostics.Process.Start("chmod", $"+x \"{script}\"").WaitForExit();
            // The old PATH is captured here so Restore can put it back exactly when disposed.
            var path = System.Environment.GetEnvironmentVariable("PATH");
            System.Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            return new Restore(() => System.Environment.SetEnvironmentVariable("PATH", path));
        }

        /// <summary>
        /// Runs the undo action each time Dispose is called.
        /// </summary>
        private sealed class Restore : IDisposable
        {
            private readonly Action _undo;

            public Restore(Action undo) => _undo = undo;

            public void Dispose() => _undo();
        }

        private static async Task OpenMedia(int count)
        {
            await Shell.Open("MediaRootMenu");
            // Waits for the action menu to enable and for both the browser's data list and the
            // visible list to reach count, so later selections find their items.
            await Shell.Until(() => Shell.Form.ActionMenu.Enabled && Browser.MediaList.Count == count && MediaList.Items.Count == count);
        }

        private static void Select(Guid mediaId, int revision = 0)
        {
            // The media must appear exactly once. A revision of 0, the default, leaves the
            // revision list untouched.
            MediaList.SelectedItem = MediaList.Items.Single(i => ((MediaInfo)i.DataBoundItem).Id == mediaId);
            if (revision > 0)
            {
                RevisionList.SelectedItem = RevisionList.Items.Single(i => (int)i.DataBoundItem == revision);
            }
        }

        /// <summary>
        /// The bound media the list shows through its filter, as the list evaluates it.
        /// </summary>
        private static IEnumerable<MediaInfo> Shown(RadListView list) =>
            list.Items.Where(i => list.FilterDescriptors.Evaluate(name => i[name])).Select(i => (MediaInfo)i.DataBoundItem);
    }
}
