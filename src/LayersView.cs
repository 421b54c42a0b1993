/*
 * Shows the environment's layers in a Telerik grid, sorted by name, with a view icon column and a
 * remove icon column; a hidden column carries each row's Layer object, which the handlers act on.
 * The constructor raises the menu controller's loading flag, and the Load handler builds the rows
 * on worker threads and lowers the flag once binding ends. A click on the view icon or a
 * double-click opens the layer's contents, and a click on the remove icon runs the remove-layer
 * command. A hand cursor appears over the remove column, and Dispose detaches the grid handlers
 * and any pending mouse-leave handler.
 */
namespace BraviDor.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using BraviDor.Data;
    using BraviDor.UI.Controls.AMContextMenus;
    using BraviDor.UI.Controls.AMControllers;
    using BraviDor.UI.Controls.Properties;
    using BraviDor.UI.Controls.Utilities;
    using BraviDor.UI.Data;
    using BraviDor.UI.Entities;

    using Telerik.WinControls.UI;

    public class LayersView : BaseRootView, IAMMenuCommandViewsProvider, IDisposable
    {
        /// <summary>
        /// Last cell the mouse moved over, or null when the sender was not a data cell; kept so
        /// Dispose can detach the MouseLeave handler attached to it.
        /// </summary>
        private GridDataCellElement _cellContainingMouse;
        private bool _disposed;
        private System.ComponentModel.IContainer components;

        public LayersView()
        {
            // Raised before the designer runs; the finally blocks in OnLoad and LoadData lower it
            // even if loading throws.
            AMMenuController.Controller.IsLoading = true;
            this.InitializeComponent();
            this.Load += this.OnLoad;
        }

        private async void OnLoad(object sender, EventArgs eventArgs)
        {
            try
            {
                await this.LoadData();
            }
            finally
            {
                AMMenuController.Controller.IsLoading = false;
            }
        }

        private async Task LoadData()
        {
            try
            {
                // Copies the environment's layers into a new list before ordering by name; the
                // ordering is deferred and runs when the next step enumerates it.
                var originalLayerList = await Task.Run(() => new List<Layer>(UIDataController.Controller.Environment.Layers).OrderBy(p => p.Name));

                // The handlers read cell 3 as the Layer, treat column 1 as the view icon and
                // column 2 as the remove icon, so this property order must stay as it is.
                var source = await Task.Run(() => originalLayerList.Select(
                    lay => new
                    {
                        RootLayerName = lay.Name,
                        ViewImage = Resources.magnify_view,
                        XImage = Resources.remove,
                        Layer = lay
                    }).ToList());

                this.GridControl.DataSource = source;
                this.GridControl.Columns[0].HeaderText = "Root Layer Name";
                ((GridViewDataColumn)this.GridControl.Columns["Layer"]).IsVisible = false;
                // Attached only after binding, so no handler runs against an empty grid; Dispose
                // detaches all three.
                this.GridControl.CellClick += this.LayersViewCellClick;
                this.GridControl.CellDoubleClick += this.LayersViewDoubleClick;
                this.GridControl.CellMouseMove += this.RootViewCellMouseMove;
                this.GridControl.MasterTemplate.Columns[1].TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            }
            finally
            {
                AMMenuController.Controller.IsLoading = false;
            }
        }

        private void RootViewCellMouseMove(object sender, MouseEventArgs e)
        {
            this._cellContainingMouse = sender as GridDataCellElement;

            // The cursor check stops repeated move events inside the remove cell from subscribing
            // MouseLeave again; only the first move into the cell subscribes.
            if (this._cellContainingMouse != null && this._cellContainingMouse.ColumnIndex == 2
                && this.Cursor != Cursors.Hand)
            {
                this.Cursor = Cursors.Hand;
                this._cellContainingMouse.MouseLeave += this.CellContainingMouseMouseLeave;
            }
        }

        private void CellContainingMouseMouseLeave(object sender, EventArgs e)
        {
            var cell = sender as GridDataCellElement;
            if (cell == null)
            {
                return;
            }

            // Restoring the arrow and unsubscribing here means each hover adds at most one handler
            // to the cell.
            this.Cursor = Cursors.Arrow;
            cell.MouseLeave -= this.CellContainingMouseMouseLeave;
        }

        private async void LayersViewDoubleClick(object sender, GridViewCellEventArgs e)
        {
            var cell = sender as GridCellElement;

            // A row index of -1 means a non-data row, so header clicks are ignored.
            if (cell != null && e.RowIndex != -1)
            {
                var layer = (Layer)cell.RowElement.Data.Cells[3].Value;
                await AMMenuController.Controller.ShowContents(layer.Id);
            }
        }

        private async void LayersViewCellClick(object sender, GridViewCellEventArgs e)
        {
            var clickedCell = sender as GridCellElement;
            if (clickedCell != null && e.RowIndex != -1)
            {
                var selectedLayer = (Layer)clickedCell.RowElement.Data.Cells[3].Value;

                // Column 2 deletes, and Delete marks this view as selected itself; columns 0 and 1
                // do that in the check below, and column 1 also opens the contents.
                if (clickedCell.ColumnIndex == 2)
                {
                    await this.Delete(selectedLayer, clickedCell.RowInfo);
                }

                if (clickedCell.ColumnIndex == 1)
                {
                    await AMMenuController.Controller.ShowContents(selectedLayer.Id);
                }

                if (clickedCell.ColumnIndex is 0 or 1)
                {
                    AMActionMenuController.Controller.Selected(this);
                }
            }
        }

        protected override async Task OnDeleteKeyDown(GridViewRowInfo rowInfo)
        {
            // A cell value that is not a Layer becomes null here, and Delete then returns without
            // doing anything.
            var layer = rowInfo.Cells[3].Value as Layer;
            await this.Delete(layer, rowInfo);
        }

        private async Task Delete(Layer layer, GridViewRowInfo rowInfo)
        {
            if (layer == null)
            {
                return;
            }

            AMActionMenuController.Controller.Selected(this);
            await new AMMenuRemoveLayerCommand(layer).Execute();
        }

        public IList<AMMenuCommandView> CommandViews()
        {
            // The command list depends on the controller's current menu item, not on any state of
            // this view.
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem);
        }

        #region IDisposable

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~LayersView()
        {
            this.Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Guard so the handlers, the child controls and the base are released only once.
            if (!this._disposed)
            {
                if (disposing)
                {
                    this.GridControl.CellClick -= this.LayersViewCellClick;
                    this.GridControl.CellDoubleClick -= this.LayersViewDoubleClick;
                    this.GridControl.CellMouseMove -= this.RootViewCellMouseMove;

                    if (this._cellContainingMouse != null)
                    {
                        this._cellContainingMouse.MouseLeave -= this.CellContainingMouseMouseLeave;
                        this._cellContainingMouse = null;
                    }
                
                    // Child controls are disposed before the components container and the base
                    // class.
                    DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
                }

                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }

                base.Dispose(disposing);
            }

            this._disposed = true;
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);

            this.Caption = "Root Layers";
            this.CaptionImage = global::BraviDor.UI.Controls.Properties.Resources.Layers;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "LayersRootView";
            this.Size = new System.Drawing.Size(670, 580);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
