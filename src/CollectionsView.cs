/*
 * Shows the root collections, those with an empty ParentId, as grid rows with a name, a count of
 * all descendant collections, and view and remove image cells. The constructor raises the menu
 * controller's loading flag, and the Load handler clears it once loading ends, even if loading
 * throws. LoadData queries and wraps the roots on worker threads, binds them, and only then
 * attaches the grid's click, double-click and mouse-move handlers. Clicking the view cell or
 * double-clicking a row opens the collection's contents; clicking the remove cell or pressing
 * Delete runs the remove command. Dispose detaches those handlers before releasing child controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Entities;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls
{
    public class CollectionsView : BaseRootView, IAMMenuCommandViewsProvider, System.IDisposable
    {
        #region Sub classes
        /// <summary>
        /// Binding wrapper for one root collection; the handlers below treat column 2 as View and 3
        /// as Remove, following the order of these properties.
        /// </summary>
        private class CollectionsGridRowItem
        {
            private readonly Collection _collection;

            public CollectionsGridRowItem(Collection collection)
            {
                _collection = collection;
            }

            public string Name
            {
                get { return _collection.Name; }
            }
            
            public int Collections
            {
                get
                {
                    return CountCollections(_collection);
                }
            }

            public Image View
            {
                get { return Resources.magnify_view; }
            }

            public Image Remove
            {
                get { return Resources.remove; }
            }

            /// <summary>
            /// Counts all descendants, not just direct children: each child adds one plus its own
            /// count. Example: a root with children A and B, where A has one child, gives (1 + 1) +
            /// (1 + 0) = 3.
            /// </summary>
            private int CountCollections(Collection inputCollection)
            {
                return UIDataController.Controller.Environment.Collections.Where(col => col.ParentId == inputCollection.Id).Sum(source => 1 + CountCollections(source));
            }

            public Collection GetCollection()
            {
                return _collection;
            }
        }
        #endregion

        #region Private fields
        private GridDataCellElement _cellContainingMouse;

        #region Component Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for CollectionView control class
        /// </summary>
        public CollectionsView()
        {
            AMMenuController.Controller.IsLoading = true;
            InitializeComponent();

            Load += OnLoad;
        }
        #endregion

        #region Private methods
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
            // Both the filtering and the wrapping run off the UI thread; the code after each await
            // resumes on the UI thread, where the grid is bound and configured.
            var rootCategoryList = await Task.Run(() => new List<Collection>(UIDataController.Controller.Environment.Collections.Where(p => p.ParentId == Guid.Empty)));
            var data = await Task.Run(() => rootCategoryList.Select(col => new CollectionsGridRowItem(col)).ToList());
            GridControl.DataSource = data;
            GridControl.Columns[0].HeaderText = "Root Collection Name";
            // Handlers are attached here rather than in the constructor, so they exist only once
            // data is bound; Dispose removes the same three.
            GridControl.CellClick += CollectionsViewCellClick;
            GridControl.CellDoubleClick += CollectionsViewCellDoubleClick;
            GridControl.CellMouseMove += RootViewCellMouseMove;

            // Centers the descendant count and the View image columns.
            GridControl.MasterTemplate.Columns[1].TextAlignment = ContentAlignment.MiddleCenter;
            GridControl.MasterTemplate.Columns[2].TextAlignment = ContentAlignment.MiddleCenter;
        }

        private void RootViewCellMouseMove(object sender, MouseEventArgs e)
        {
            // Records the latest cell under the pointer, or null when the sender is not a data
            // cell; Dispose uses it to drop a leftover MouseLeave subscription.
            _cellContainingMouse = sender as GridDataCellElement;

            if (_cellContainingMouse != null)
            {
                if (_cellContainingMouse.ColumnIndex == 2)
                {
                    // The cursor check limits the MouseLeave subscription to once per entry into a
                    // View cell, not once per move event.
                    if (Cursor != Cursors.Hand)
                    {
                        Cursor = Cursors.Hand;
                        _cellContainingMouse.MouseLeave += CellContainingMouseMouseLeave;
                    }
                }
            }
        }

        private void CellContainingMouseMouseLeave(object sender, EventArgs e)
        {
            if (!(sender is GridDataCellElement dataCellElement))
            {
                return;
            }

            // Restores the arrow and unsubscribes, so the next entry into a View cell can
            // subscribe again.
            Cursor = Cursors.Arrow;
            dataCellElement.MouseLeave -= CellContainingMouseMouseLeave;
        }

        private void CollectionsViewCellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            // Row index -1 is excluded before the bound item is cast; any column of another row
            // opens the contents.
            if (sender is GridCellElement cellElement && e.RowIndex != -1)
            {
                var selectedCollection = ((CollectionsGridRowItem)cellElement.RowElement.Data.DataBoundItem).GetCollection();
                AMMenuController.Controller.ShowContents(selectedCollection.Id);
            }
        }

        private async void CollectionsViewCellClick(object sender, GridViewCellEventArgs e)
        {
            if (sender is GridCellElement clickedCell)
            {
                if (e.RowIndex != -1)
                {
                    var selectedCollection = ((CollectionsGridRowItem) clickedCell.RowElement.Data.DataBoundItem).GetCollection();

                    // Column 3 is the Remove image and column 2 the View image; a single click on
                    // other columns does nothing.
                    if (clickedCell.ColumnIndex == 3)
                    {
                        await Delete(selectedCollection);
                    }

                    if (clickedCell.ColumnIndex == 2)
                    {
                        await AMMenuController.Controller.ShowContents(selectedCollection.Id);
                    }
                }
            }
        }

        protected override async Task OnDeleteKeyDown(GridViewRowInfo rowInfo)
        {
            // Rows not bound to a CollectionsGridRowItem are ignored.
            if (rowInfo.DataBoundItem is CollectionsGridRowItem item == false)
            {
                return;
            }
            
            await Delete(item.GetCollection());
        }
        
        /// <summary>
        /// Deletion goes through the remove-collection menu command for both the Remove cell and
        /// the Delete key.
        /// </summary>
        private async Task Delete(Collection collection)
        {
            AMMenuRemoveCollectionCommand command = new AMMenuRemoveCollectionCommand(collection);
            await command.Execute();
        }
        #endregion

        #region IAMMenuViewsProvide
        public IList<AMMenuCommandView> CommandViews()
        {
            // Command views are looked up for whichever menu item is current at the time of the
            // call.
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private bool _disposed;
        void System.IDisposable.Dispose()
        {
            // Routes disposal through the same guarded Dispose(bool) and then suppresses the
            // finalizer.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The finalizer skips event unsubscription and child control disposal, which run only
        /// when disposing is true.
        /// </summary>
        ~CollectionsView() { Dispose(false); }
        protected override void Dispose(bool disposing)
        {
            // The flag turns repeated calls into no-ops, so handlers are removed and base.Dispose
            // runs at most once.
            if (!_disposed)
            {
                if (disposing)
                {
                    GridControl.CellClick -= CollectionsViewCellClick;
                    GridControl.CellDoubleClick -= CollectionsViewCellDoubleClick;
                    GridControl.CellMouseMove -= RootViewCellMouseMove;

                    // A MouseLeave subscription may still be live if the pointer was over a View
                    // cell when disposal began.
                    if (_cellContainingMouse != null)
                    {
                        _cellContainingMouse.MouseLeave -= CellContainingMouseMouseLeave;
                        _cellContainingMouse = null;
                    }

                    DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            _disposed = true;
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
 
            SuspendLayout();
            
            AutoScaleDimensions = new SizeF(6F, 13F);
            // 
            // collectionsView
            // 
            BackColor = Color.White;
            Caption = "Root Collections";
            CaptionImage = Resources.collection;
            Name = "CollectionsView";
            Size = new Size(670, 580);
            
            ResumeLayout(false);
        }
        #endregion

        
    }
}
