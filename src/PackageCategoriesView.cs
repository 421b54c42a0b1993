/*
 * Shows the root package categories (those whose ParentId is Guid.Empty) in a grid. Each row holds
 * a name, a recursive count of descendant categories, a recursive count of the packages beneath
 * the category, and view and remove icon columns. The constructor raises the menu controller's
 * loading flag, and OnLoad clears it once LoadData has bound the rows and wired the grid handlers,
 * even if loading throws. Clicks on the Open or Delete column open or remove that category, while
 * clicks on the text columns report this view to the action menu. CommandViews builds its commands
 * from the last clicked category.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class PackageCategoriesView : BaseRootView, IAMMenuCommandViewsProvider, IDisposable
    {
        /// <summary>
        /// Row wrapper the grid is bound to; its counts are not stored but recomputed by scanning
        /// the environment's collections each time the grid reads them.
        /// </summary>
        private class PackageCategoryGridRowItem
        {
            private readonly PackageCategory _packageCategory;

            public PackageCategory GetPackageCategory()
            {
                return _packageCategory;
            }

            public PackageCategoryGridRowItem(PackageCategory packageCategory)
            {
                _packageCategory = packageCategory;
            }

            public string Name => _packageCategory.Name;
            public int Categories => CountPackageCategories(_packageCategory);
            public int Packages => CountPackages(_packageCategory);
            public Image View => Resources.magnify_view;
            public Image Remove => Resources.remove;

            /// <summary>
            /// Each direct child contributes 1 plus its own descendant count. A root with children
            /// A and B, where A has one child C, gives (1+1)+(1+0)=3. A category with no children
            /// yields 0 because Sum over an empty sequence is 0.
            /// </summary>
            private int CountPackageCategories(IAMObject inputCategory)
            {
                return UIDataController.Controller.Environment.PackageCategories
                    .Where(pack => pack.ParentId == inputCategory.Id).Sum(source => 1 + CountPackageCategories(source));
            }

            /// <summary>
            /// Packages assigned directly to this category are counted, then the same count is
            /// added for each child category recursively. Packages with a null category never
            /// match. Two direct packages plus one child holding three give 5.
            /// </summary>
            private int CountPackages(IAMObject inputCategory)
            {
                return UIDataController.Controller.Environment.Packages
                    .Count(pack => pack.PackageCategory != null && pack.PackageCategory.Id == inputCategory.Id) +
                    UIDataController.Controller.Environment.PackageCategories.Where(pack => pack.ParentId == inputCategory.Id)
                    .Sum(category => CountPackages(category));
            }
        }
        /// <summary>
        /// Category from the last row click, null until a row is clicked; CommandViews reads it.
        /// </summary>
        private PackageCategory _packageCategory;
        /// <summary>
        /// Cell seen on the last mouse move, kept so Dispose can unhook a MouseLeave handler still
        /// attached to it.
        /// </summary>
        private GridDataCellElement _cell;

        private bool _disposed = false;

        private System.ComponentModel.IContainer components;

        public PackageCategoriesView()
        {
            AMMenuController.Controller.IsLoading = true;
            InitializeComponent();
            Load += OnLoad;
        }

        private async void OnLoad(object sender, EventArgs eventArgs)
        {
            try
            {
                await LoadData();
            }
            finally
            {
                AMMenuController.Controller.IsLoading = false;
            }
        }


        private async Task LoadData()
        {

            // The root filter runs and is copied into a list on a thread-pool thread, so the query
            // is not evaluated later on the UI thread.
            var originalCategoryList = await Task<List<PackageCategory>>.Run(() => new List<PackageCategory>(UIDataController.Controller.Environment.PackageCategories.Where(p => p.ParentId == Guid.Empty)));

            // Wrappers are built off the UI thread, but their count properties still run whenever
            // the grid reads them.
            var items = await Task.Run(() => originalCategoryList.Select(cat => new PackageCategoryGridRowItem(cat)).ToList());

            // After the awaits the continuation is back on the UI thread, so the grid can be bound
            // here.
            GridControl.DataSource = items;

            GridControl.Columns[0].HeaderText = "Root Category Name";
            // These handlers are detached again in Dispose.
            GridControl.CellClick += PackageCategoriesViewCellClick;
            GridControl.CellDoubleClick += PackageCategoriesViewDoubleClick;
            GridControl.CellMouseMove += RootViewCellMouseMove;
            MasterTemplate.Columns[1].TextAlignment = ContentAlignment.MiddleCenter;
            MasterTemplate.Columns[2].TextAlignment = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// The MouseLeave hook is added only when the cursor is not already a hand, so repeated
        /// moves inside an Open cell do not stack handlers.
        /// </summary>
        private void RootViewCellMouseMove(object sender, MouseEventArgs e)
        {
            _cell = sender as GridDataCellElement;
            if (_cell == null || _cell.ColumnIndex != (int)AMRootHeaderIndex.Open)
            {
                return;
            }

            if (Cursor == Cursors.Hand)
            {
                return;
            }

            Cursor = Cursors.Hand;
            _cell.MouseLeave += CellMouseLeave;
        }

        /// <summary>
        /// Unhooking itself keeps each hover to a single MouseLeave subscription.
        /// </summary>
        private void CellMouseLeave(object sender, EventArgs e)
        {
            if (!(sender is GridDataCellElement gridCell))
            {
                return;
            }

            Cursor = Cursors.Arrow;
            gridCell.MouseLeave -= CellMouseLeave;
        }

        /// <summary>
        /// A row index of -1 is not a data row and is skipped; otherwise a double-click in any
        /// column opens the category.
        /// </summary>
        private async void PackageCategoriesViewDoubleClick(object sender, GridViewCellEventArgs e)
        {
            GridCellElement gridCellElement = sender as GridCellElement;
            if (gridCellElement == null || e.RowIndex == -1)
            {
                return;
            }
            PackageCategoryGridRowItem item = gridCellElement.RowElement.Data.DataBoundItem as PackageCategoryGridRowItem;
            PackageCategory category = item.GetPackageCategory();
            await AMMenuController.Controller.ShowContents(category.Id);
        }

        /// <summary>
        /// The clicked category is stored before any action, so CommandViews reflects it even when
        /// the click only notifies the action menu.
        /// </summary>
        private async void PackageCategoriesViewCellClick(object sender, GridViewCellEventArgs e)
        {
            if (!(sender is GridCellElement clickedCell) || e.RowIndex == -1)
            {
                return;
            }
            PackageCategoryGridRowItem item = clickedCell.RowElement.Data.DataBoundItem as PackageCategoryGridRowItem;


            PackageCategory selectedPackageCategory = item.GetPackageCategory();
            _packageCategory = selectedPackageCategory;

            if (clickedCell.ColumnIndex == (int)AMRootHeaderIndex.Delete)
            {
                await Delete(selectedPackageCategory);
            }
            if (clickedCell.ColumnIndex == (int)AMRootHeaderIndex.Open)
            {
                await AMMenuController.Controller.ShowContents(selectedPackageCategory.Id);
            }

            if (clickedCell.ColumnIndex == (int)AMRootHeaderIndex.RowHeaderText ||
                clickedCell.ColumnIndex == (int)AMRootHeaderIndex.Categories ||
                clickedCell.ColumnIndex == (int)AMRootHeaderIndex.Packages)
            {
                AMActionMenuController.Controller.Selected(this);
            }
        }

        /// <summary>
        /// The Delete key follows the same removal path as the remove column.
        /// </summary>
        protected override async Task OnDeleteKeyDown(GridViewRowInfo rowInfo)
        {
            PackageCategoryGridRowItem item = rowInfo.DataBoundItem as PackageCategoryGridRowItem;
            if (item == null)
            {
                return;
            }

            await Delete(item.GetPackageCategory());
        }

        /// <summary>
        /// Null input is ignored; otherwise the view is reported as selected and the removal itself
        /// is left to the remove command.
        /// </summary>
        private async Task Delete(PackageCategory category)
        {
            if (category == null)
            {
                return;
            }
            AMActionMenuController.Controller.Selected(this);

            AMMenuRemovePackageCategoryCommand removeMenuItem = new AMMenuRemovePackageCategoryCommand(category);
            await removeMenuItem.Execute();
        }

        /// <summary>
        /// Passes the last clicked category, which is null if no row has been clicked.
        /// </summary>
        public IList<AMMenuCommandView> CommandViews()
        {
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem, _packageCategory);
        }

        /// <summary>
        /// The explicit interface entry runs the managed cleanup and suppresses the finalizer.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false, so handler detaching and child disposal are skipped.
        /// </summary>
        ~PackageCategoriesView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Detaching handlers and disposing child controls run only when disposing is true, as does
        /// disposing the component container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The _disposed guard turns later calls into no-ops, so base.Dispose runs only once.
            if (!_disposed)
            {
                if (disposing)
                {
                    GridControl.CellClick -= PackageCategoriesViewCellClick;
                    GridControl.CellDoubleClick -= PackageCategoriesViewDoubleClick;
                    GridControl.CellMouseMove -= RootViewCellMouseMove;

                    // The last hovered cell may still hold a MouseLeave subscription if the
                    // pointer never left it.
                    if (_cell != null)
                    {
                        _cell.MouseLeave -= CellMouseLeave;
                        _cell = null;
                    }

                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);

                    components?.Dispose();
                }
                base.Dispose(disposing);
            }
            _disposed = true;
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            // 
            // PackageCategoriesView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            BackColor = Color.White;
            Caption = "Package categories";
            CaptionImage = Resources.package_categories;
            Name = "PackageCategoriesView";
            Size = new Size(670, 580);

            ResumeLayout(false);
        }
    }
}
