/*
 * Drives the console's main window end to end. Each test resets the shared Shell harness, seeds
 * the environment through the data manager or files on disk, runs UI steps inside Shell.Run, and
 * then checks controls, files and the message texts collected in Shell.Seen. Answers for dialogs
 * and message boxes are queued before the step that opens them. Private helpers add user targeted
 * layers, find the security group box, build lock file paths, check the saved user settings, and
 * click pop-out menu entries by raising their protected OnClick.
 */
using System.IO;
using System.Reflection;
using BraviDor.Data;
using BraviDor.Licensing.AMLicenseReader.Exceptions;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// The console starts on the environment, its tree's roots open their
    /// views, the toolbar refreshes, saves and undoes, locks, the settings and help pop-outs, the
    /// metadata panel, the preferences and the licence.
    /// </summary>
    public class ShellTests
    {
        /// <summary>
        /// Tests add items through the same data manager the UI's static controller holds, so those
        /// items can be opened by id after RefreshMenu.
        /// </summary>
        private static DataManager Manager => UIDataController.Controller.Manager;

        [Fact]
        public void RootsOfTheTreeOpenTheirViews()
        {
            // Every test calls Reset first, because the harness, its environment and Seen are
            // static and shared between tests.
            Shell.Reset();
            // Keys are the identification keys of the tree's root nodes, listed in the order the
            // tree must show them; the Filters root opens a plain Panel rather than a view of its
            // own.
            var expected = new Dictionary<string, Type>
            {
                ["DashboardRootMenu"] = typeof(DashboardControl),
                ["CollectionsRootMenu"] = typeof(CollectionsView),
                ["LayersRootMenu"] = typeof(LayersView),
                ["PackagesRootMenu"] = typeof(PackageCategoriesView),
                ["MediaRootMenu"] = typeof(MediaView),
                ["UTLRootMenu"] = typeof(UserTargetedLayer_controls.UserTargetedLayersRootView),
                ["FiltersRootMenu"] = typeof(Panel),
            };
            Shell.Run(async () =>
            {
                Assert.StartsWith("Development - ", Shell.Form.Text);
                var tree = Shell.Find<RadTreeView>(Shell.Form.MenuControl).First();
                // Each root node carries its AMMenuItem in Tag, so comparing the keys checks both
                // which roots exist and their order.
                Assert.Equal(expected.Keys, tree.Nodes.Select(n => ((BraviDor.UI.Data.AMMenuItem)n.Tag).IdentificationKey));
                foreach (var root in expected)
                {
                    await Shell.Open(root.Key);
                    // Single fails unless opening the root leaves exactly one control in the
                    // content area, which also shows that the previous view was removed.
                    Assert.IsType(root.Value, Shell.Form.ContentControl.Controls.Cast<Control>().Single());
                }

                // A row per filter, in the file's order; a row holds the expression box, its label,
                // the name box and its label.
                var rows = Shell.Form.ContentControl.Controls[0].Controls.Cast<Control>()
                    .Select(row => row.Controls[2].Text + ": " + row.Controls[0].Text).ToList();
                // The loop opens Filters last, so Controls[0] is the filters panel here; each
                // entry is the name box text, a colon and the expression box text, for example
                // "Domain: Domain = ''".
                Assert.Equal(new[] { "Computer name: ComputerName = ''", "Domain: Domain = ''", "Operating system: OperatingSystem = ''" }, rows);
            });
            // Seen is checked after Run: opening the roots must not show any message box.
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void StartWarnsThatNoLicenceIsValid()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                // WindowShown is private, so it is invoked by reflection with the form as sender,
                // as the shown event would call it.
                typeof(AMMenuController).GetMethod("WindowShown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Shell.Controller, new object[] { Shell.Form, EventArgs.Empty });
                // Yielding once gives work queued by WindowShown a chance to run before the step
                // ends.
                await Task.Yield();
            });
            // Only a message containing the lowercase word "license" is required; other messages
            // may also be present.
            Assert.Contains(Shell.Seen, text => text.Contains("license"));
        }

        [Fact]
        public void RefreshShowsWhatAnotherConsoleWroteKeepsTheCurrentItemAndListsUnreadableFiles()
        {
            Shell.Reset();
            // The UTL exists before the menu is built, so it can be opened and then has to survive
            // the refresh as the current item.
            var utl = AddUtl("Users");
            // A random file name under config/layers of the shipped path, so it cannot collide
            // with a real layer file.
            var broken = Path.Combine(Shell.Environment.ShippedPath, "config", "layers", Guid.NewGuid() + ".xml");
            string listed = null;
            // Registered before Run: when the error form is shown, the answer records the single
            // path its grid lists and closes the form.
            Shell.Answer<DataLoadErrorForm>(form =>
            {
                listed = (string)Shell.Find<RadGridView>(form).Single().Rows.Single().Cells["Path"].Value;
                form.Close();
            });
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(utl.Id.ToString());
                var layer = new Layer { Name = "FromElsewhere" };
                // Written through a fresh read of the environment, not the console's manager, so
                // the console only sees it after a refresh.
                Shell.Environment.Read().AddLayer(layer);
                // Truncated XML that cannot be parsed, so the refresh has an unreadable file to
                // list.
                System.IO.File.WriteAllText(broken, "<layer");

                ((RadButton)Shell.Form.RefreshEnvironmentControl).PerformClick();
                // Both the new layer's tree item and the recorded path are awaited before the view
                // is checked.
                await Shell.Until(() => Shell.Item(layer.Id.ToString()) != null && listed != null);
                await Shell.Until(() => Manager.GetCorruptedXmlFileList().Count == 0);
                // The breadcrumb still names the UTL opened before the refresh, so the current
                // item was kept.
                Assert.Equal("User Targeted Layers > Users", Shell.Form.DestinationControl.Text);
                Assert.IsType<UserTargetedLayer_controls.UserTargetedLayerView>(Shell.Form.ContentControl.Controls.Cast<Control>().Single());
                // The current item is deleted elsewhere: the refresh shows no view, and ends.
                System.IO.File.Delete(broken);
                // The broken file is gone before the second refresh, so no error form is expected;
                // the current UTL is then deleted outside the console.
                Shell.Environment.Read().DeleteUserTargetedLayer(utl.Id);
                ((RadButton)Shell.Form.RefreshEnvironmentControl).PerformClick();
                // The refresh button becoming enabled again is taken as the sign that the refresh
                // has ended.
                await Shell.Until(() => Shell.Form.RefreshEnvironmentControl.Enabled);
                Assert.Null(Shell.Item(utl.Id.ToString()));
                Assert.Empty(Shell.Form.ContentControl.Controls);
            });
            // Checked after Run, since the answer that sets the path runs during it.
            Assert.Equal(broken, listed);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ObsoleteVariableOverridesAreReportedAndRemoved()
        {
            Shell.Reset();
            // A well-known event map is used, so the override below is the only thing that is
            // obsolete.
            var collection = new Collection { Name = "Servers", EventMapId = AM.Data.WellKnown.WellKnown.EventMaps.RdsSessionHostEventMap.Id };
            // ParentId is a fresh Guid that matches no variable, which is what makes this override
            // obsolete.
            collection.OverriddenVariables.Add(new OverriddenVariable { Id = Guid.NewGuid(), ParentId = Guid.NewGuid(), Name = "Gone", Value = "x" });
            Shell.Environment.Read().AddCollection(collection);
            // RefreshEnvironment alone, without building the menu, is enough to produce the
            // report.
            Shell.Run(() => Shell.Controller.RefreshEnvironment());

            // Exactly one message box was shown, and it carries this text.
            Assert.Equal("Obsolete variable overrides were found. These will automatically be removed.", Shell.Seen.Single());
            // The removal is written back: the stored collection keeps neither the override nor an
            // obsolete copy of it.
            var stored = Shell.Environment.Read().Environment.Collections.Single();
            Assert.Empty(stored.OverriddenVariables);
            Assert.Empty(stored.ObsoleteOverriddenVariables);
        }

        [Fact]
        public void SaveWritesTheEditsOfTheViewAndUndoRevertsThem()
        {
            Shell.Reset();
            var utl = AddUtl("Users");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(utl.Id.ToString());
                // Looked up after the open, since the box belongs to the UTL view that is now in
                // the content area.
                var group = SecurityGroupBox();
                group.Text = @"DOM\Saved";
                // The edit enables Save; after the click, Save is disabled again because nothing
                // is left unsaved.
                Assert.True(Shell.Form.SaveControl.Enabled);
                ((RadButton)Shell.Form.SaveControl).PerformClick();
                Assert.False(Shell.Form.SaveControl.Enabled);

                group.Text = @"DOM\Dropped";
                ((RadButton)Shell.Form.UndoControl).PerformClick();
                // Undo brings back the last saved text, not the seeded DOM\Users; Until is used
                // because the text may change only after the click returns.
                await Shell.Until(() => group.Text == @"DOM\Saved");
                Assert.False(Shell.Form.UndoControl.Enabled);
            });
            Assert.Empty(Shell.Seen);
            // Storage holds the saved edit, so the later edit that was undone never reached it.
            Assert.Equal(@"DOM\Saved", Shell.Environment.Read().Environment.UserTargetedLayers.Single().SecurityGroup);
        }

        [Fact]
        public void LeavingEditsAsksToSaveAndTheLicenceRefusesTheSave()
        {
            Shell.Reset();
            var utl = AddUtl("Users");
            var other = AddUtl("Others");
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(utl.Id.ToString());
                SecurityGroupBox().Text = @"DOM\Edited";

                // Answering Yes makes the console try to save, the licence refuses the save, and
                // navigation stays on Users with the edit still shown.
                Shell.AnswerMessage(DialogResult.Yes);
                await Shell.Open(other.Id.ToString());
                Assert.Equal("Users", Shell.Controller.CurrentMenuItem.Title);
                Assert.Equal(@"DOM\Edited", SecurityGroupBox().Text);

                // Answering No drops the edit and lets navigation go on to Others.
                Shell.AnswerMessage(DialogResult.No);
                await Shell.Open(other.Id.ToString());
                Assert.Equal("Others", Shell.Controller.CurrentMenuItem.Title);
            });
            // The messages appear in this order: the first question, the licence refusal of the
            // save, and the second question.
            Assert.Equal(
                new[] { "Do you want to save changes?", "No valid license was found. This build accepts no license.", "Do you want to save changes?" },
                Shell.Seen);
            // Users keeps its seeded group DOM\Users, because neither answer stored the edit.
            Assert.Equal(@"DOM\Users", Shell.Environment.Read().Environment.UserTargetedLayers.Single(u => u.Name == "Users").SecurityGroup);
        }

        [Fact]
        public void OpeningAnItemLocksItUntilLeftAndAForeignLockMakesItReadOnly()
        {
            Shell.Reset();
            var layer = new Layer { Name = "Base" };
            var held = new Layer { Name = "Held" };
            Manager.AddLayer(layer);
            Manager.AddLayer(held);
            // Held gets a lock file written by another user and machine before the console starts.
            NavigationTests.WriteForeignLock(held.Id);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(layer.Id.ToString());
                // Opening Base writes its own lock file into the locks folder of the shipped path.
                Assert.True(File.Exists(LockFile(layer.Id)));
                Assert.StartsWith("Locked for editing by you.", Shell.Form.BottomStatusStrip.Text);
                Assert.True(Shell.Form.ContentControl.Enabled);

                await Shell.Open(held.Id.ToString());
                // Leaving Base deletes its lock, while opening Held shows the foreign owner and
                // disables the content.
                Assert.False(File.Exists(LockFile(layer.Id)));
                Assert.StartsWith(@"Read only: locked by OTHER\someone on OTHER-PC.", Shell.Form.BottomStatusStrip.Text);
                Assert.False(Shell.Form.ContentControl.Enabled);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ResetMyLocksKeepsOthersLocksAndResetAllLocksRemovesThem()
        {
            Shell.Reset();
            var held = new Layer { Name = "Held" };
            Manager.AddLayer(held);
            NavigationTests.WriteForeignLock(held.Id);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(held.Id.ToString());

                // Reset My Locks leaves the foreign lock file in place, so the view stays read
                // only.
                ClickPopOut(Shell.Form.SettingsControl, "Reset My Locks");
                Assert.True(File.Exists(LockFile(held.Id)));
                Assert.False(Shell.Form.ContentControl.Enabled);

                // Reset All Locks deletes the foreign lock, makes the view editable and clears the
                // status text.
                ClickPopOut(Shell.Form.SettingsControl, "Reset All Locks");
                Assert.False(File.Exists(LockFile(held.Id)));
                Assert.True(Shell.Form.ContentControl.Enabled);
                Assert.Equal(string.Empty, Shell.Form.BottomStatusStrip.Text);
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void HelpShowsTheAboutDialog()
        {
            Shell.Reset();
            string shown = null;
            // The answer joins the texts of all the dialog's labels before closing it with its
            // Close button.
            Shell.Answer<AMAboutDialog>(dialog =>
            {
                shown = string.Join(" ", Shell.Find<RadLabel>(dialog).Select(l => l.Text));
                Shell.Find<RadButton>(dialog).Single(b => b.Text == "Close").PerformClick();
            });
            Shell.Run(() =>
            {
                ClickPopOut(Shell.Form.HelpControl, "About");
                return Task.CompletedTask;
            });
            Assert.Contains("Program version", shown);
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void MetadataShowsTheItemAndItsLinkOpensTheCollectionThatUsesIt()
        {
            Shell.Reset();
            var layer = new Layer { Name = "Base" };
            Manager.AddLayer(layer);
            var collection = new Collection { Name = "Servers", EventMapId = AM.Data.WellKnown.WellKnown.EventMaps.RdsSessionHostEventMap.Id };
            // The collection uses the layer at position 0, so the layer's metadata lists the
            // collection among its usages.
            collection.Layers.Add(new CollectionLayer(layer, 0));
            Manager.AddCollection(collection);
            Shell.Run(async () =>
            {
                await Shell.Controller.RefreshMenu();
                await Shell.Open(layer.Id.ToString());
                var meta = Shell.Find<MetaControl>(Shell.Form.MetaSplitter).Single();
                var text = Shell.Find<AMRichTextBox>(meta).Single();
                Assert.Contains("LayerID:\n" + layer.Id, text.Text);
                Assert.Contains("Usages in collections:\nServers", text.Text);

                // The metadata panel's own button collapses it, and the single button left in
                // Panel1 expands it again.
                Shell.Find<RadButton>(meta).Single().PerformClick();
                Assert.True(Shell.Form.MetaSplitter.Panel2Collapsed);
                Shell.Find<RadButton>(Shell.Form.MetaSplitter.Panel1).Single().PerformClick();
                Assert.False(Shell.Form.MetaSplitter.Panel2Collapsed);

                // Takes the screen position of the third character of the last "Servers", which is
                // the link in the usages list; the click is offset a little right and down so that
                // it lands on the text.
                var link = text.GetPositionFromCharIndex(text.Text.LastIndexOf("Servers", StringComparison.Ordinal) + 2);
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(text, new object[] { new MouseEventArgs(MouseButtons.Left, 1, link.X + 1, link.Y + 4, 0) });
                // The link first makes the collection the current item, and its CollectionView is
                // then awaited separately.
                await Shell.Until(() => Shell.Controller.CurrentMenuItem.IdentificationKey == collection.Id.ToString());
                await Shell.Until(() => Shell.Find<CollectionView>().Any());
                await Shell.Shown();
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void ClosingTheWindowSavesThePreferences()
        {
            Shell.Reset();
            // The test changes a persisted setting, so the finally block restores the original
            // value and saves it.
            var settings = BraviDor.UI.Data.Properties.Settings.Default;
            var before = settings.AutoDashboardRefresh;
            try
            {
                Shell.Run(() =>
                {
                    // The value is flipped, so a settings file left by an earlier run cannot
                    // satisfy the check.
                    settings.AutoDashboardRefresh = !before;
                    typeof(AMMenuController).GetMethod("WindowClosing", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(Shell.Controller, new object[] { Shell.Form, new FormClosingEventArgs(CloseReason.UserClosing, false) });
                    // Written before the close goes on, as the process may end right after it.
                    Assert.True(Saved(!before));
                    return Task.CompletedTask;
                });
            }
            finally
            {
                settings.AutoDashboardRefresh = before;
                settings.Save();
            }
        }

        /// <summary>
        /// Whether the user settings file (local application data, in a folder named after this
        /// program) holds that dashboard preference.
        /// </summary>
        private static bool Saved(bool autoRefresh)
        {
            // Each folder of local application data is searched for subfolders named after the
            // test assembly plus an underscore, and the user.config in each is read.
            var local = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            try
            {
                // Matches a setting element named AutoDashboardRefresh whose value text equals
                // bool.ToString, that is "True" or "False".
                return Directory.GetDirectories(local).SelectMany(d => Directory.GetDirectories(d, typeof(ShellTests).Assembly.GetName().Name + "_*"))
                    .Select(d => System.Xml.Linq.XDocument.Load(Path.Combine(d, "user.config")))
                    .Any(file => file.Descendants("setting").Any(s => (string)s.Attribute("name") == "AutoDashboardRefresh" && s.Element("value")?.Value == autoRefresh.ToString()));
            }
            catch (Exception e) when (e is IOException || e is System.Xml.XmlException)
            {
                // A missing folder or file, or XML that cannot be parsed, counts as not saved.
                return false;
            }
        }

        [Fact]
        public void LicenceFileIsRefusedAndNothingIsApplied()
        {
            Shell.Reset();
            // A file in the central path whose content is not a licence; it is handed to the file
            // dialog answer.
            var file = Path.Combine(Shell.Environment.CentralPath, "customer.lic");
            System.IO.File.WriteAllText(file, "licence");
            Exception refusal = null;
            var applyEnabled = true;
            // The form's buttons are pressed from its own message loop, where the file dialog
            // they open can be answered in turn.
            Shell.Answer<LicenseManagerForm>(form => form.BeginInvoke(new Action(() =>
            {
                // The file answer is queued right before the click that opens the file dialog.
                Shell.AnswerFile(file);
                try
                {
                    Shell.Find<RadButton>(form).Single(b => b.Name == "buttonLoadLicense").PerformClick();
                }
                catch (Exception exception)
                {
                    // The exception is kept for the assertion after Run instead of being thrown
                    // from the form's message loop.
                    refusal = exception;
                }

                // Apply has to stay disabled after a refused load.
                applyEnabled = Shell.Find<RadButton>(form).Single(b => b.Name == "buttonApplyLicense").Enabled;
                form.Close();
            })));
            Shell.Run(() =>
            {
                Shell.Find<RadButton>(Shell.Form).Single(b => b.Text == "License").PerformClick();
                return Task.CompletedTask;
            });

            Assert.IsType<NotLicensedException>(refusal);
            Assert.False(applyEnabled);
            // No license.amlic was written to the central path, so nothing was applied.
            Assert.False(System.IO.File.Exists(Path.Combine(Shell.Environment.CentralPath, "license.amlic")));
        }

        private static UserTargetedLayer AddUtl(string name)
        {
            // The security group is DOM\ plus the name, so "Users" gives DOM\Users, which the
            // licence test compares against.
            var utl = new UserTargetedLayer { Name = name, SecurityGroup = @"DOM\" + name };
            Manager.AddUserTargetedLayer(utl);
            return utl;
        }

        private static RadTextBox SecurityGroupBox() =>
            Shell.Find<RadTextBox>().Single(b => b.Name == "securityGroupValueTextBox");

        /// <summary>
        /// A lock file is named after the item id with a .lock extension, inside the locks folder
        /// of the shipped path.
        /// </summary>
        private static string LockFile(Guid id) => Path.Combine(Shell.Environment.ShippedPath, "locks", id + ".lock");

        /// <summary>
        /// Opens the pop-out menu of a toolbar button and clicks its entry with that text (the
        /// entries take no focus, so they are clicked as the mouse does, not through PerformClick).
        /// </summary>
        private static void ClickPopOut(Control owner, string text)
        {
            ((RadButton)owner).PerformClick();
            // Single requires exactly one entry with that text across all open pop-out forms.
            var item = Application.OpenForms.OfType<PopOutMenuForm>().SelectMany(f => f.Items).Single(i => i.Text == text);
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { EventArgs.Empty });
        }
    }
}
