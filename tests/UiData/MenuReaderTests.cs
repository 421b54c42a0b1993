/*
 * Builds a category tree (Apps holding Office) and three packages: one in each category and one
 * without a category. It also builds two nested collections, then creates the root menu and walks
 * it. Items are found by the string form of an object's Guid, or by the reader's fixed keys for
 * the root and no-category nodes. Find demands exactly one match, and AssertItem also checks the
 * content type and that Tag is the same object the manager was given.
 */
using BraviDor.Data;
using BraviDor.Data.Reportables;
using BraviDor.UI.Data;
using Xunit;

namespace BraviDor.UI.Controls.Tests.UiData
{
    public class MenuReaderTests : IDisposable
    {
        private readonly TestEnvironment _env = new TestEnvironment();

        public void Dispose() => _env.Dispose();

        [Fact]
        public void RootMenuHoldsCollectionsUnderTheirParentsAndPackagesUnderTheirCategories()
        {
            var manager = _env.Controller().Manager;
            var apps = new PackageCategory { Name = "Apps" };
            manager.AddPackageCategory(apps);
            var office = new PackageCategory { Name = "Office", Parent = apps };
            manager.AddPackageCategory(office);
            var writer = new Package { Name = "Writer", PackageCategory = office };
            var zip = new Package { Name = "Zip", PackageCategory = apps };
            var loose = new Package { Name = "Loose" };
            // Packages are added in the order Writer, Zip, Loose.
            new[] { writer, zip, loose }.ToList().ForEach(manager.AddPackage);
            var site = new Collection { Name = "Site" };
            manager.AddCollection(site);
            var desktops = new Collection { Name = "Desktops", Parent = site };
            manager.AddCollection(desktops);

            var menu = new AMMenuReader().CreateRootMenu();

            var siteItem = AssertItem(Find(menu.Items, AMMenuReader.CollectionsRootKey).SubItems, site.Id, ReportableTypes.Collection, site);
            AssertItem(siteItem.SubItems, desktops.Id, ReportableTypes.Collection, desktops);
            var packages = Find(menu.Items, AMMenuReader.PackagesRootKey).SubItems;
            var appsItem = AssertItem(packages, apps.Id, ReportableTypes.PackageCategory, apps);
            // Apps must hold exactly the sub-category Office and then the package Zip, in that
            // order; Writer appears only under Office.
            Assert.Equal(new[] { office.Id.ToString(), zip.Id.ToString() }, appsItem.SubItems.Select(i => i.IdentificationKey));
            var officeItem = AssertItem(appsItem.SubItems, office.Id, ReportableTypes.PackageCategory, office);
            AssertItem(officeItem.SubItems, writer.Id, ReportableTypes.Package, writer);
            AssertItem(appsItem.SubItems, zip.Id, ReportableTypes.Package, zip);
            // The uncategorised package sits under a fixed-key node in the packages root, typed as
            // a category.
            var lostAndFound = Find(packages, AMMenuReader.PackagesWithoutCategoryKey);
            Assert.Equal(ReportableTypes.PackageCategory, lostAndFound.ContentType);
            AssertItem(lostAndFound.SubItems, loose.Id, ReportableTypes.Package, loose);
        }

        /// <summary>
        /// Assert.Single fails on no match and on duplicate keys alike.
        /// </summary>
        private static AMMenuItem Find(List<AMMenuItem> items, string key) => Assert.Single(items, i => i.IdentificationKey == key);

        /// <summary>
        /// The only item of <paramref name="items"/> for the object: its view and the object it shows.
        /// </summary>
        private static AMMenuItem AssertItem(List<AMMenuItem> items, Guid id, string contentType, object tag)
        {
            var item = Find(items, id.ToString());
            Assert.Equal(contentType, item.ContentType);
            // Same checks reference identity, so an item showing a copy of the object fails.
            Assert.Same(tag, item.Tag);
            return item;
        }
    }
}
