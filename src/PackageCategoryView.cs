/*
 * Lists the packages of one category in a grid, or, when the category is null or has an empty Id,
 * the packages that have no category at all. The private constructor raises the loading flag and
 * adds a Load handler that wires the grid events. The public constructor then adds OnLoad, which
 * fills the grid through UpdateData and clears the flag. Rows are sorted by name and carry a
 * Select checkbox. CommandViews builds commands from the checked rows, and clicks open, remove or
 * toggle a package depending on the column. A label shows the recursive count of descendant
 * categories and is hidden in the no-category case.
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
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class PackageCategoryView : BaseRootView, IAMMenuCommandViewsProvider, IDisposable
    {

        /// <summary>
        /// Row wrapper bound to the grid. Select is its only writable property and holds the
        /// checkbox state that SelectedPackageList reads back from the cells.
        /// </summary>
        private class PackageGridViewRowItem
        {
            private readonly Package _package;

            public PackageGridViewRowItem(Package package)
            {
                _package = package;
            }

            public string Name => _package.Name;
            public Image View => Resources.magnify_view;
            public Image Remove => Resources.remove;
            public bool Select { get; set; }

            public Package GetPackage()
            {
                return _package;
            }
        }

        private PackageCategory _packageCategory;
        private GridDataCellElement _cell;

        private const string GridViewNameColumnHeaderText = "Package Name";
        
        private bool _disposed = false;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// True for a null category or one whose Id is Guid.Empty. It switches the grid to
        /// uncategorised packages and hides the count label.
        /// </summary>
        private bool DisplayingLostAndFound => _packageCategory == null || _packageCategory.Id == Guid.Empty;

        /// <summary>
        /// Unboxes each row's Select cell to bool and returns the packages of checked rows in grid
        /// row order, or an empty list when none are checked.
        /// </summary>
        private List<Package> SelectedPackageList => GridView.Rows.Where(r => (bool)r.Cells["Select"].Value).Select(r => ((PackageGridViewRowItem) r.DataBoundItem).GetPackage()).ToList();

        public PackageCategory Value
        {
            get => _packageCategory;
            private set => _packageCategory = value;
        }

        private RadGridView GridView => GridControl;

        /// <summary>
        /// Only reachable through the public constructor. Its Load handler is subscribed first, so
        /// grid events are wired before OnLoad fills the grid.
        /// </summary>
        private PackageCategoryView()
        {
            AMMenuController.Controller.IsLoading = true;
            InitializeComponent();
            Load += PackageCategoryViewLoad;
        }

        /// <summary>
        /// Value is set before any Load event fires, so UpdateData sees the category.
        /// </summary>
        public PackageCategoryView(PackageCategory packageCategory) : this()
        {
            Value = packageCategory;
            Load += OnLoad;
        }

        /// <summary>
        /// The finally block clears the loading flag even if UpdateData throws.
        /// </summary>
        private async void OnLoad(object sender, EventArgs eventArgs)
        {
            try
            {
                await UpdateData();
            }
            finally
            {
                AMMenuController.Controller.IsLoading = false;
            }
        }

        public IList<AMMenuCommandView> CommandViews()
        {
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem, SelectedPackageList);
        }

        private void PackageCategoryViewLoad(object sender, EventArgs e)
        {
            GridView.CellClick += GridControlOnCellClick;
            GridView.CellDoubleClick += GridControlOnCellDoubleClick;
            GridView.CellMouseMove += RootViewCellMouseMove;
        }
        
        /// <summary>
        /// Same hover handling as the root view, keyed to the Open column of
        /// AMPackageCategoryIndex.
        /// </summary>
        private void RootViewCellMouseMove(object sender, MouseEventArgs e)
        {
            _cell = sender as GridDataCellElement;
            if (_cell == null || _cell.ColumnIndex != (int)AMPackageCategoryIndex.Open)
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
        /// Rows with no bound item are ignored. The column index is cast to AMPackageCategoryIndex,
        /// and columns other than Open, Delete and Select do nothing.
        /// </summary>
        private async void GridControlOnCellClick(object sender, GridViewCellEventArgs gridViewCellEventArgs)
        {
            GridViewRowElement rowClicked = (sender as GridCellElement)?.RowElement;

            if (rowClicked?.Data.DataBoundItem == null)
            {
                return;
            }

            Package package = ((PackageGridViewRowItem) rowClicked.Data.DataBoundItem).GetPackage();
            switch ((AMPackageCategoryIndex) gridViewCellEventArgs.ColumnIndex)
            {
                case AMPackageCategoryIndex.Open:
                    await GoToPackage(package);
                    break;
                case AMPackageCategoryIndex.Delete:
                    await RemovePackage(package);
                    break;
                case AMPackageCategoryIndex.Select:
                    // Flips the checkbox value in the cell, then reports this view as selected to
                    // the action menu controller.
                    rowClicked.Data.Cells["Select"].Value = !(bool) rowClicked.Data.Cells["Select"].Value;
                    AMActionMenuController.Controller.Selected(this);
                    break;
            }
        }

        /// <summary>
        /// Static because it only calls the static GoToPackage; a double-click in any column opens
        /// the package.
        /// </summary>
        private static async void GridControlOnCellDoubleClick(object sender, GridViewCellEventArgs gridViewCellEventArgs)
        {
            GridViewRowElement rowClicked = (sender as GridCellElement)?.RowElement;

            if (rowClicked?.Data.DataBoundItem == null)
            {
                return;
            }

            await GoToPackage(((PackageGridViewRowItem) rowClicked.Data.DataBoundItem).GetPackage());
        }

        /// <summary>
        /// The Delete key goes through RemovePackage, so it asks for the same confirmation.
        /// </summary>
        protected override async Task OnDeleteKeyDown(GridViewRowInfo rowInfo)
        {
            PackageGridViewRowItem item = rowInfo.DataBoundItem as PackageGridViewRowItem;
            if (item == null)
            {
                return;
            }

            await RemovePackage(item.GetPackage());
        }

        private async Task UpdateData()
        {
            BeginSetup();

            if (!DisplayingLostAndFound)
            {
                // The recursive count runs off the UI thread and is written into HTML-style label
                // text.
                int countSubCategories = await Task.Run(() => CountPackageCategories(_packageCategory));
                labelCount.Text = $"<html>Categories count: <span style='color: darkblue;'>{countSubCategories}</span></html>";
            }
            else
            {
                labelCount.Hide();
            }

            // The selected-category predicate reads _packageCategory when it is invoked and
            // matches only direct members. A category with Id g lists packages whose
            // PackageCategory.Id is g, not those of its subcategories.
            Predicate<Package> displayingLostAndFoundPredicate = x => x.PackageCategory == null;
            Predicate<Package> displayingSelectedPackageCategoryPredicate = x => x.PackageCategory != null && x.PackageCategory.Id == _packageCategory.Id;
            Predicate<Package> predicateToUse = DisplayingLostAndFound ? displayingLostAndFoundPredicate : displayingSelectedPackageCategoryPredicate;
            // Filtering, wrapping and the name sort all happen on the thread pool; ToList forces
            // them there before binding.
            var packages = await Task.Run(() => UIDataController.Controller.Environment.Packages.Where(p => predicateToUse(p)).Select(package => new PackageGridViewRowItem(package)).OrderBy(package => package.Name).ToList());
            SetUpGridDisplay(packages);

            EndSetup();
        }

        /// <summary>
        /// Columns are looked up by the row wrapper's property names; the icon and checkbox columns
        /// get fixed width ranges and cannot be resized.
        /// </summary>
        private void SetUpGridDisplay(IReadOnlyCollection<PackageGridViewRowItem> packages)
        {
            GridView.DataSource = packages;
            GridView.Columns["Name"].HeaderText = GridViewNameColumnHeaderText;
            GridView.Columns["Name"].MinWidth = 100;
            GridView.Columns["View"].MaxWidth = 100;
            GridView.Columns["View"].MinWidth = 50;
            GridView.Columns["View"].AllowResize = false;
            GridView.Columns["Remove"].MaxWidth = 100;
            GridView.Columns["Remove"].MinWidth = 50;
            GridView.Columns["Remove"].AllowResize = false;
            GridView.Columns["Select"].MaxWidth = 40;
            GridView.Columns["Select"].MinWidth = 20;
            GridView.Columns["Select"].AllowResize = false;
        }

        /// <summary>
        /// Counts direct children plus each child's own descendants. Children A and B, with A
        /// holding C, give 2 + (1 + 0) = 3. Null or childless input yields 0.
        /// </summary>
        private static int CountPackageCategories(PackageCategory category)
        {
            int count = 0;
            if (category != null)
            {
                count = UIDataController.Controller.Environment.PackageCategories.Count(c => c.ParentId == category.Id) +
                        UIDataController.Controller.Environment.PackageCategories.Where(c => c.ParentId == category.Id)
                            .Sum(c => CountPackageCategories(c));
            }

            return count;
        }

        /// <summary>
        /// The menu item is removed only when the user answers Yes and DeletePackage returns true.
        /// Because &amp;&amp; short-circuits, DeletePackage is not called on No.
        /// </summary>
        private async Task RemovePackage(Package package)
        {
            DialogResult result = RadMessageBox.Show($"Are you sure you want to remove package {package.Name}?", "Package delete", MessageBoxButtons.YesNo, RadMessageIcon.Question);
            if (result == DialogResult.Yes && AMMenuController.DataController.DeletePackage(package.Id))
            {
                await AMMenuController.Controller.RemoveMenuItem(package.Id);
            }
        }

        /// <summary>
        /// Only the Id of the object is used to open its contents.
        /// </summary>
        private static async Task GoToPackage(IAMObject package)
        {
            await AMMenuController.Controller.ShowContents(package.Id);
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PackageCategoryView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Besides the guard and handler detaching, it also unhooks the grid-wiring Load handler
        /// and disposes the buttons panel's controls before the view's own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Load -= PackageCategoryViewLoad;
                    GridControl.CellClick -= GridControlOnCellClick;
                    GridControl.CellDoubleClick -= GridControlOnCellDoubleClick;
                    GridControl.CellMouseMove -= RootViewCellMouseMove;

                    if (_cell != null)
                    {
                        _cell.MouseLeave -= CellMouseLeave;
                        _cell = null;
                    }

                    // Drops the category reference, so a later read of Value returns null.
                    _packageCategory = null;

                    DisposeMethodsClass.DisposeCollectionOfControls(ButtonsPanel.Controls);
                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);

                    components?.Dispose();
                }
                base.Dispose(disposing);
            }
            _disposed = true;
        }

        /// <summary>
        /// The count label is anchored top-right inside ButtonsPanel, which is made visible here.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCount = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)this.labelCount).BeginInit();
            this.SuspendLayout();
            // 
            // labelCount
            // 
            this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCount.AutoSize = false;
            this.labelCount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelCount.Location = new System.Drawing.Point(294, 6);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(278, 18);
            this.labelCount.TabIndex = 6;
            this.labelCount.Text = "Categories count: 0";
            this.labelCount.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Visible = true;
            this.ButtonsPanel.Controls.Add(this.labelCount);
            // 
            // PackageCategoryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Caption = "Packages";
            this.CaptionImage = global::BraviDor.UI.Controls.Properties.Resources.package_category;
            this.Name = "PackageCategoryView";
            this.Size = new System.Drawing.Size(605, 441);
            ((System.ComponentModel.ISupportInitialize)this.labelCount).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Its text is replaced in UpdateData, or it is hidden when no category is shown.
        /// </summary>
        private Telerik.WinControls.UI.RadLabel labelCount;
    }
}
