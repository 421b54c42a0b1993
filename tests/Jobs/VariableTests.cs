using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Xunit;
using File = BraviDor.Data.Types.File;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// Jobs 74-80: editing setting values, here in a package's custom settings.
    /// </summary>
    public class VariableTests
    {
        private static DataManager Manager => UIDataController.Controller.Manager;

        [Fact]
        public void EachTypeOfValueGetsItsEditorAndEditsAreStored()
        {
            Shell.Reset();
            var package = AddPackage();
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
            var i = 0;
            foreach (var value in values.Keys)
            {
                i++;
                Manager.SaveVariable(new Variable(package.Id, VariableScope.Private) { Name = "V" + i, FriendlyName = "V" + i, Type = value.GetType(), Value = value, DisplayOrderNumber = i });
            }
            Shell.Run(async () =>
            {
                var rows = await Rows(package);
                Assert.Equal(values.Values, rows.Select(r => r.VariableControl.GetType()));
                Shell.Find<RadTextBox>(rows[0]).First().Text = "changed";
                Named<RadRadioButton>(rows[1], "radioButtonFalse").IsChecked = true;
                Named<RadTextBox>(rows[5], "textBoxUserValue").Text = "LAB\\deploy";
                Shell.Find<RadTextBox>(rows[6]).First().Text = "other";
                Save();
            });
            Assert.Empty(Shell.Seen);
            var stored = Stored(package);
            Assert.Equal("changed", stored[0].Value);
            Assert.Equal(false, stored[1].Value);
            Assert.Equal(("LAB\\deploy", "secret"), (((Credentials)stored[5].Value).UserName, ((Credentials)stored[5].Value).Password));
            Assert.Equal("other", ((AMPassword)stored[6].Value).Password);
        }

        private static Package AddPackage()
        {
            var package = new Package { Id = Guid.NewGuid(), Name = "Editor" };
            Manager.AddPackage(package);
            return package;
        }

        /// <summary>
        /// Opens the package's Package ▸ Settings tab and returns its rows, in the order shown.
        /// </summary>
        private static async Task<List<PackageCustomSettingDecorator>> Rows(Package package)
        {
            await Shell.Controller.RefreshEnvironment();
            await Shell.Open(package.Id.ToString());
            var tabs = Shell.Find<RadPageView>().First();
            tabs.SelectedPage = tabs.Pages.Single(p => p.Text == "Package");
            await Shell.Until(() => Shell.Find<RadPageView>(tabs.SelectedPage).Any());
            var inner = Shell.Find<RadPageView>(tabs.SelectedPage).First();
            inner.SelectedPage = inner.Pages.Single(p => p.Text == "Settings");
            var view = Shell.Find<CustomPackageSettingsView>(inner.SelectedPage).Single();
            await Shell.Until(() => Shell.Find<PackageCustomSettingDecorator>(view).Any());
            return Shell.Find<PackageCustomSettingDecorator>(view).OrderBy(r => r.VariableControl.Value.DisplayOrderNumber).ToList();
        }

        /// <summary>
        /// The package's private variables as a fresh read of the store has them, in display order.
        /// </summary>
        private static List<Variable> Stored(Package package)
        {
            var manager = Shell.Environment.Read();
            manager.ReadPrivateVariables(package.Id);
            return manager.Environment.Packages.Single(p => p.Id == package.Id).PrivateVariables.OrderBy(v => v.DisplayOrderNumber).ToList();
        }

        private static T Named<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        private static void Click(Form dialog, string button) => Shell.Find<RadButton>(dialog).First(b => b.Text == button).PerformClick();

        private static void Save() => ((RadButton)Shell.Form.SaveControl).PerformClick();
    }
}
