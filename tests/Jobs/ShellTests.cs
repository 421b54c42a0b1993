using System.Reflection;
using BraviDor.UI.Controls.AMControllers;
using Telerik.WinControls.UI;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// Jobs 1 and 121: the console starts on the environment, its tree's roots open their views,
    /// and the licence reader's refusal is shown as a warning.
    /// </summary>
    public class ShellTests
    {
        [Fact]
        public void RootsOfTheTreeOpenTheirViews()
        {
            Shell.Reset();
            var expected = new Dictionary<string, Type>
            {
                ["DashboardRootMenu"] = typeof(DashboardControl),
                ["CollectionsRootMenu"] = typeof(CollectionsView),
                ["LayersRootMenu"] = typeof(LayersView),
                ["PackagesRootMenu"] = typeof(PackageCategoriesView),
                ["MediaRootMenu"] = typeof(MediaView),
                ["UTLRootMenu"] = typeof(UserTargetedLayer_controls.UserTargetedLayersRootView),
            };
            Shell.Run(async () =>
            {
                Assert.StartsWith("Development - ", Shell.Form.Text);
                var tree = Shell.Find<RadTreeView>(Shell.Form.MenuControl).First();
                Assert.Equal(expected.Keys, tree.Nodes.Select(n => ((BraviDor.UI.Data.AMMenuItem)n.Tag).IdentificationKey));
                foreach (var root in expected)
                {
                    await Shell.Open(root.Key);
                    Assert.IsType(root.Value, Shell.Form.ContentControl.Controls.Cast<Control>().Single());
                }
            });
            Assert.Empty(Shell.Seen);
        }

        [Fact]
        public void StartWarnsThatNoLicenceIsValid()
        {
            Shell.Reset();
            Shell.Run(async () =>
            {
                typeof(AMMenuController).GetMethod("WindowShown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Shell.Controller, new object[] { Shell.Form, EventArgs.Empty });
                await Task.Yield();
            });
            Assert.Contains(Shell.Seen, text => text.Contains("license"));
        }
    }
}
