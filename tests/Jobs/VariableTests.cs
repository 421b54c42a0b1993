/*
 * Exercises the setting-value editors shown in a package's custom settings rows, and in one test a
 * collection's override row. Each test resets the shell, creates a package and its private
 * variables straight through the data manager, then edits them on the UI thread inside Shell.Run.
 * Rows opens the package's settings tab, controls are found by name or type, dialogs are answered,
 * and the edits are saved. Results are checked against Stored, a fresh read of the store, and
 * against Shell.Seen. Rows and Stored both sort by DisplayOrderNumber, so a row index and a stored
 * index point at the same variable.
 */
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;
using static BraviDor.UI.Controls.Tests.Jobs.PackageTests;
using File = BraviDor.Data.Types.File;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// Editing setting values, here in a package's custom settings.
    /// </summary>
    public class VariableTests
    {
        /// <summary>
        /// Read on every access rather than cached, so it is the manager current at the time of the
        /// call.
        /// </summary>
        private static DataManager Manager => UIDataController.Controller.Manager;

        [Fact]
        public void EachTypeOfValueGetsItsEditorAndEditsAreStored()
        {
            Shell.Reset();
            var package = AddPackage();
            // Each key is a sample value of one setting type, mapped to the editor control
            // expected for it. A Dictionary enumerates Keys and Values in the same paired order,
            // which the row-by-row comparison below relies on.
            var values = new Dictionary<object, Type>
            {
                ["text"] = typeof(StringVariableControl),
                [true] = typeof(BoolVariableControl),
                [new File { Path = "/tmp/a.txt" }] = typeof(FileVariableControl),
                [new Folder { Path = "/tmp" }] = typeof(FolderVariableControl),
                [new BraviDor.Data.Types.List { Value = "a", PossibleValues = { "a", "b" } }] = typeof(ListVariableControl),
                [new Credentials { UserName = "LAB\\admin", Password = "secret" }] = typeof(CredentialsVariableControl),
                [new AMPassword { Password = "secret" }] = typeof(PasswordVariableControl),
                [new ImportedFile()] = typeof(ImportedFileVariableControl),
                [new ImportedFolder()] = typeof(ImportedFolderVariableControl),
                [new Group { Name = "Users" }] = typeof(GroupVariableControl),
                [new EditableList<string> { Items = { "a" } }] = typeof(EditableListVariableControl),
                [new ActiveDirectoryObject { Path = "LAB\\pc1" }] = typeof(ActiveDirectoryObjectVariableControl),
                [new Table()] = typeof(TableVariableControl),
            };
            // The counter starts at 1, so the variables are V1 to V13 with display orders 1 to 13,
            // and row n holds the (n+1)th value. For example, rows[4] is the list with options a
            // and b, rows[5] the credentials and rows[6] the password.
            var i = 0;
            foreach (var value in values.Keys)
            {
                i++;
                // The variable's Type comes from the value's runtime type, such as typeof(bool)
                // for true, which is what the expected editor is keyed on.
                Manager.SaveVariable(new Variable(package.Id, VariableScope.Private) { Name = "V" + i, FriendlyName = "V" + i, Type = value.GetType(), Value = value, DisplayOrderNumber = i });
            }
            Shell.Run(async () =>
            {
                var rows = await Rows(package);
                // Compares the editor types in display order against the dictionary's values in
                // the same order.
                Assert.Equal(values.Values, rows.Select(r => r.VariableControl.GetType()));
                Shell.Find<RadTextBox>(rows[0]).First().Text = "changed";
                Named<RadRadioButton>(rows[1], "radioButtonFalse").IsChecked = true;
                // Only the user name is changed; the tuple assertion below shows the stored
                // password must still be "secret".
                Named<RadTextBox>(rows[5], "textBoxUserValue").Text = "LAB\\deploy";
                Shell.Find<RadTextBox>(rows[6]).First().Text = "other";
                // Index 1 of the possible values a and b selects "b".
                Shell.Find<RadDropDownList>(rows[4]).Single().SelectedIndex = 1;
                Save();
            });
            Assert.Empty(Shell.Seen);
            // These checks run after Run has returned, so they read what the UI thread left in the
            // store.
            var stored = Stored(package);
            Assert.Equal("changed", stored[0].Value);
            Assert.Equal(false, stored[1].Value);
            Assert.Equal(("LAB\\deploy", "secret"), (((Credentials)stored[5].Value).UserName, ((Credentials)stored[5].Value).Password));
            Assert.Equal("other", ((AMPassword)stored[6].Value).Password);
            Assert.Equal("b", ((BraviDor.Data.Types.List)stored[4].Value).Value);
        }

        [Fact]
        public void TypingTwoPercentSignsInsertsAPickedVariable()
        {
            Shell.Reset();
            var package = AddPackage();
            AddVariable(package, "Setup", "run ");
            AddVariable(package, "Port", "80");
            // Captured inside the browser's answer and checked after Run. If the browser never
            // opens it stays null and the assertion fails.
            List<string> offered = null;
            Shell.Run(async () =>
            {
                var box = Shell.Find<RadTextBox>((await Rows(package))[0]).First();
                Shell.Answer<AMDialogs.VariableBrowserDialog>(d =>
                {
                    // The browser's items are keyed by variable name. The check after Run expects
                    // only "Port", so the variable being edited is not offered.
                    var list = Shell.Find<RadListView>(d).Single();
                    offered = list.Items.Select(i => (string)i.Key).ToList();
                    list.SelectedItem = list.Items.Single(i => (string)i.Key == "Port");
                    Click(d, "Select");
                });
                // With the caret at the end, the typed %% follows "run ". The picked name then
                // appears wrapped in percent signs, giving "run %Port%".
                box.SelectionStart = box.Text.Length;
                box.AppendText("%%");
                Assert.Equal("run %Port%", box.Text);
                Save();
            });
            Assert.Equal(new[] { "Port" }, offered);
            Assert.Equal("run %Port%", Stored(package)[0].Value);
        }

        [Fact]
        public void FileBrowsedInThePackagesMediaIsStoredRelativeToIt()
        {
            Shell.Reset();
            var package = AddPackage();
            AddVariable(package, "Setup", new File());
            string shownFrom = null;
            string revision = null;
            Shell.Run(async () =>
            {
                // The media revision is set inside Run, and the package edited, so the row's
                // browse button can start in that revision's folder. The revision path is kept for
                // the checks after Run.
                var media = await AddMedia(1);
                package.MediaRevision = new MediaRevision(media.Id, 1);
                Manager.EditPackage(package);
                revision = Manager.GetPackageMediaRevisionPath(package.MediaRevision);
                var row = (await Rows(package))[0];
                // Answers the file dialog with setup.iso inside the revision folder and records
                // the dialog's initial directory. The value shown and stored is then just
                // "setup.iso", relative to the media.
                Shell.AnswerFile(Path.Combine(revision, "setup.iso"), dialog => shownFrom = dialog.InitialDirectory);
                Named<RadButton>(row, "buttonBrowse").PerformClick();
                Assert.Equal("setup.iso", Named<RadTextBox>(row, "textBoxValue").Text);
                Save();
                // Clicked after the save; with Seen checked empty, this button must neither leave
                // an unanswered window nor throw.
                Named<RadButton>(row, "buttonFile").PerformClick();
            });
            Assert.Equal(revision, shownFrom);
            Assert.Equal("setup.iso", ((File)Stored(package)[0].Value).Path);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void FolderValueOpensInExplorer()
        {
            Shell.Reset();
            var package = AddPackage();
            // The central path is an existing folder, so the button has a real folder to open.
            AddVariable(package, "Tools", new Folder { Path = Shell.Environment.CentralPath });
            var path = System.Environment.GetEnvironmentVariable("PATH");
            // The stubs/bin folder that StandIns finds is put first on PATH, so any program the
            // button starts is looked up there first. The finally block restores the old value
            // even if Run throws.
            System.Environment.SetEnvironmentVariable("PATH", StandIns() + Path.PathSeparator + path);
            try
            {
                // The only check is that Seen stays empty: the click must not show an unanswered
                // window or raise an exception.
                Shell.Run(async () => Named<RadButton>((await Rows(package))[0], "buttonFolder").PerformClick());
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void FileImportedIntoThePackageIsStoredAndRemovedWithIt()
        {
            Shell.Reset();
            var package = AddPackage();
            AddVariable(package, "Installer", new ImportedFile());
            var source = Path.Combine(Shell.Environment.CentralPath, "setup.msi");
            // Writing "msi" into the source lets the imported copy be recognised by its content.
            System.IO.File.WriteAllText(source, "msi");
            string imported = null;
            Shell.Run(async () =>
            {
                var row = (await Rows(package))[0];
                Shell.AnswerFile(source);
                Named<RadButton>(row, "buttonBrowse").PerformClick();
                Save();
                // The copy's path is resolved from the value the row holds after the first save.
                imported = UIDataController.Controller.Environment.GetImportedFilePath((ImportedFile)row.VariableControl.Value.Value);
                Assert.Equal("msi", System.IO.File.ReadAllText(imported));
                // Removing asks for confirmation; that box's text is the single entry expected in
                // Seen at the end.
                Shell.AnswerMessage(DialogResult.Yes);
                Named<RadButton>(row, "buttonRemove").PerformClick();
                Save();
            });
            // After the second save the imported copy must be deleted, and the stored value's Id
            // must be back to Guid.Empty.
            Assert.False(System.IO.File.Exists(imported));
            Assert.Equal(Guid.Empty, ((ImportedFile)Stored(package)[0].Value).Id);
            Assert.Single(Shell.Seen);
        }

        [Fact]
        public void ImportedFolderOverriddenForACollectionGetsItsOwnCopyWhichGoesWithAnUnsavedOverride()
        {
            Shell.Reset();
            var package = AddPackage();
            var source = Directory.CreateDirectory(Path.Combine(Shell.Environment.CentralPath, "tools")).FullName;
            System.IO.File.WriteAllText(Path.Combine(source, "tool.cmd"), "tool");
            // A global variable whose value is the imported tools folder, with an override rule
            // allowing a collection to override it.
            Manager.SaveVariable(new Variable(package.Id, VariableScope.Global)
            {
                Name = "Tools", FriendlyName = "Tools", Type = typeof(ImportedFolder), Value = Manager.ImportFolder(source, package.Id), OverrideRules = { Scope.Collection }
            });
            // The collection is given the environment's first event map and the package at
            // position 1, then stored without the UI.
            var collection = new Collection { Id = Guid.NewGuid(), Name = "Office", EventMapId = UIDataController.Controller.Environment.EventMap.First().Id };
            collection.Packages.Add(new CollectionPackage(package, 1));
            Manager.AddCollection(collection);
            string copy = null;
            Shell.Run(async () =>
            {
                // The refresh reads the collection and the global variable into the console before
                // the collection is opened.
                await Shell.Controller.RefreshEnvironment();
                await Shell.Open(collection.Id.ToString());
                var tabs = Shell.Find<RadPageView>().First();
                tabs.SelectedPage = tabs.Pages.Single(p => p.Text == "Package Settings");
                var packages = Named<RadListView>(tabs.SelectedPage, "listViewPackages");
                // The package list fills asynchronously, so the test waits for its single item
                // before selecting it.
                await Shell.Until(() => packages.Items.Count == 1);
                packages.SelectedItem = packages.Items.Single();
                await Shell.Until(() => Shell.Find<CollectionComponentSettingDecorator>(tabs.SelectedPage).Any());
                var row = Shell.Find<CollectionComponentSettingDecorator>(tabs.SelectedPage).Single();
                var configured = Named<RadCheckBox>(row, "checkBoxConfigured");
                // Checking Configured creates the override, which must get its own copy of the
                // folder, including tool.cmd.
                configured.Checked = true;
                copy = UIDataController.Controller.Environment.GetImportedFolderPath((ImportedFolder)row.VariableControl.Value.Value);
                Assert.True(System.IO.File.Exists(Path.Combine(copy, "tool.cmd")));
                // The message raised by unchecking is answered No. The unsaved override's copy
                // must still be gone afterwards.
                Shell.AnswerMessage(DialogResult.No);
                configured.Checked = false;
                Assert.False(Directory.Exists(copy));
                configured.Checked = true;
                Save();
                // Read again from the value the row holds after re-checking and saving, since the
                // first copy was removed.
                copy = UIDataController.Controller.Environment.GetImportedFolderPath((ImportedFolder)row.VariableControl.Value.Value);
            });
            Assert.Single(Shell.Seen);
            var overridden = Shell.Environment.Read().Environment.Collections.Single().OverriddenVariables.Single();
            // The override read back from the store must resolve to that same folder, and its file
            // must still be there.
            Assert.Equal(copy, UIDataController.Controller.Environment.GetImportedFolderPath((ImportedFolder)overridden.Value));
            Assert.True(System.IO.File.Exists(Path.Combine(copy, "tool.cmd")));
        }

        [Fact]
        public void DirectoryObjectPickedIsStored()
        {
            Shell.Reset();
            var package = AddPackage();
            // Restricting Types to computers is what gives the picker the title "Select Computers"
            // checked after Run.
            AddVariable(package, "Server", new ActiveDirectoryObject { Types = BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Computers });
            string title = null;
            Shell.Run(async () =>
            {
                var row = (await Rows(package))[0];
                // The picker is matched as a plain Form; it is the only answer queued, so it takes
                // the first modal window that opens.
                Shell.Answer<Form>(picker =>
                {
                    title = picker.Text;
                    Shell.Find<TextBox>(picker).Single().Text = "LAB\\pc2";
                    Shell.Find<Button>(picker).Single(b => b.Text == "OK").PerformClick();
                });
                Named<RadButton>(row, "buttonBrowse").PerformClick();
                Assert.Equal("LAB\\pc2", Named<RadTextBox>(row, "textBoxValue").Text);
                Save();
            });
            Assert.Equal("Select Computers", title);
            Assert.Equal("LAB\\pc2", ((ActiveDirectoryObject)Stored(package)[0].Value).GetName());
        }

        [Fact]
        public void FilteredValuesAreRefusedWithoutALicence()
        {
            Shell.Reset();
            var package = AddPackage();
            AddVariable(package, "Port", "80");
            // Without a licence, the filters button only shows the refusal text. That text is all
            // of Seen, and no filters are stored.
            Shell.Run(async () => Named<RadButton>((await Rows(package))[0], "buttonFilters").PerformClick());
            Assert.Equal(new[] { "You are not licensed to use this feature." }, Shell.Seen);
            Assert.Empty(Stored(package)[0].VariableFilters);
        }

        [Fact]
        public void ItemsAddedToAndRemovedFromAnEditableListAreStored()
        {
            Shell.Reset();
            var package = AddPackage();
            AddVariable(package, "Servers", new EditableList<string> { Items = { "a" } });
            Shell.Run(async () =>
            {
                var row = (await Rows(package))[0];
                // Adds "b" through the input dialog. "a" is then selected and removed after a Yes
                // confirmation, so only "b" is stored.
                Shell.Answer<AMTextInputDialog>(d => { Shell.Find<RadTextBox>(d).Single().Text = "b"; Click(d, "OK"); });
                Named<RadButton>(row, "addButton").PerformClick();
                var list = Named<RadListView>(row, "radListView");
                list.SelectedItem = list.Items.Single(i => (string)i.DataBoundItem == "a");
                Shell.AnswerMessage(DialogResult.Yes);
                Named<RadButton>(row, "removeButton").PerformClick();
                Save();
            });
            Assert.Equal(new[] { "b" }, ((EditableList<string>)Stored(package)[0].Value).Items);
        }

        [Fact]
        public void TargetAddedInTheTargetDialogJoinsTheTargetList()
        {
            // A target list has no editor of its own in a settings row (nor a save): it is edited
            // in the setting's edit dialog.
            Shell.Reset();
            var package = AddPackage();
            AddVariable(package, "Shortcuts", new EditableList<Target>());
            Target target = null;
            Shell.Run(async () =>
            {
                var row = (await Rows(package))[0];
                Shell.Answer<CustomPackageSettingsDialog>(edit =>
                {
                    Shell.Answer<AMTargetDialog>(d =>
                    {
                        Named<RadTextBox>(d, "nameTextBox").Text = "Editor";
                        Named<RadTextBox>(Named<Control>(d, "targetFileSettingValueControl1"), "textBoxValue").Text = "/opt/editor/editor.exe";
                        Click(d, "OK");
                    });
                    // The target dialog opens after this answer returns, so that it is answered too.
                    edit.BeginInvoke(new Action(() =>
                    {
                        Named<RadButton>(edit, "addButton").PerformClick();
                        Click(edit, "Save");
                    }));
                });
                Named<RadButton>(row, "buttonEdit").PerformClick();
                // Read from the row's value after the edit dialog has closed, then checked once
                // Run has returned.
                target = ((EditableList<Target>)row.VariableControl.Value.Value).Items.Single();
            });
            Assert.Empty(Shell.Seen);
            Assert.Equal(("Editor", "/opt/editor/editor.exe"), (target.Name, target.TargetFile.Path));
        }

        [Fact]
        public void TableRowsAreAddedButNotUnderAPropertyNameItHasAlready()
        {
            Shell.Reset();
            var package = AddPackage();
            // Starts with Port=80, so adding "port", which differs only in case, must be refused.
            AddVariable(package, "Properties", new Table { Items = { { "Port", "80" } } });
            Shell.Run(async () =>
            {
                var grid = Named<RadGridView>((await Rows(package))[0], "radGridViewItems");
                // The same add-new row is used twice: first the refused "port", then Host=lab. The
                // stored table keeps insertion order, Port then Host.
                var newRow = grid.MasterView.TableAddNewRow;
                newRow.Cells[0].Value = "port";
                newRow.EndAddNewRow();
                newRow.Cells[0].Value = "Host";
                newRow.Cells[1].Value = "lab";
                newRow.EndAddNewRow();
                Save();
            });
            // Distinct allows the same refusal text to have been recorded more than once.
            Assert.Equal(new[] { "Table already contains property \"port\"." }, Shell.Seen.Distinct());
            var stored = ((Table)Stored(package)[0].Value).Items;
            Assert.Equal(new[] { "Port=80", "Host=lab" }, stored.Select(i => i.Key + "=" + i.Value));
        }

        private static Package AddPackage()
        {
            // A new Guid is set here so Rows and Stored can find this package by Id.
            var package = new Package { Id = Guid.NewGuid(), Name = "Editor" };
            Manager.AddPackage(package);
            return package;
        }

        /// <summary>
        /// The folder of the Windows programs' stand-ins (stubs/bin), which the start command puts
        /// first on PATH.
        /// </summary>
        private static string StandIns()
        {
            // Walks up from the test's base directory to the first folder that contains stubs/bin.
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs", "bin"))) folder = folder.Parent;
            return Path.Combine(folder.FullName, "stubs", "bin");
        }

        private static Variable AddVariable(Package package, string name, object value)
        {
            // The display order is the package's private variable count at the time of the call
            // plus one, so the variables a test adds sort in the order they were added.
            var variable = new Variable(package.Id, VariableScope.Private) { Name = name, FriendlyName = name, Type = value.GetType(), Value = value, DisplayOrderNumber = package.PrivateVariables.Count + 1 };
            Manager.SaveVariable(variable);
            return variable;
        }

        /// <summary>
        /// Opens the package's Package ▸ Settings tab and returns its rows, in the order shown.
        /// </summary>
        private static async Task<List<PackageCustomSettingDecorator>> Rows(Package package)
        {
            // The environment is refreshed so variables saved straight to the manager are read in
            // before the package is opened.
            await Shell.Controller.RefreshEnvironment();
            await Shell.Open(package.Id.ToString());
            var view = await Tab<CustomPackageSettingsView>("Package", "Settings");
            await Shell.Until(() => Shell.Find<PackageCustomSettingDecorator>(view).Any());
            // Find returns controls in control-tree order, so the rows are sorted by their
            // variable's display order to match Stored.
            return Shell.Find<PackageCustomSettingDecorator>(view).OrderBy(r => r.VariableControl.Value.DisplayOrderNumber).ToList();
        }

        /// <summary>
        /// The package's private variables as a fresh read of the store has them, in display order.
        /// </summary>
        private static List<Variable> Stored(Package package)
        {
            // Read gives a fresh manager. Its private variables are loaded explicitly before being
            // taken from the package.
            var manager = Shell.Environment.Read();
            manager.ReadPrivateVariables(package.Id);
            return manager.Environment.Packages.Single(p => p.Id == package.Id).PrivateVariables.OrderBy(v => v.DisplayOrderNumber).ToList();
        }

    }
}
