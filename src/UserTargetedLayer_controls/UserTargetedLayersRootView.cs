/*
 * Adds, renames and removes user targeted layers through menu commands, and shows the layers in a
 * Telerik grid. Each command calls UIDataController's Manager and then updates the menu through
 * AMMenuController. On load, the root view copies the environment's layer list and turns each
 * layer into a grid row holding its name, security group, two images and the layer itself. A click
 * on the magnify column or a double click opens a layer's contents, while the remove column or the
 * Delete key runs the remove command. The menu controller's IsLoading flag is set in the
 * constructor and cleared once loading ends, even if loading throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Management.Automation;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Entities;
using BraviDor.UI.Common;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Transparency;
using BraviDor.UI.Entities;
using BraviDor.UI.Entities.Extensions;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using TreeView = System.Windows.Forms.TreeView;

namespace BraviDor.UI.Controls.UserTargetedLayer_controls
{
    internal class AMMenuAddUserTargetedLayerCommand : AMMenuAbstractCommand
    {
        public override async Task Execute()
        {
            // The dialog is given the names of every existing layer along with the title.
            var inputDialog = new AMTextInputDialog2Rows("New User Targeted Layer", UIDataController.Controller.Environment.UserTargetedLayers.Select(l => l.Name));
            inputDialog.TitleText = "UTL";
            if (inputDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The first dialog field becomes the layer name and the second becomes its
                    // security group.
                    var layer = new BraviDor.Data.UserTargetedLayer() { Name = inputDialog.ReturnString, SecurityGroup = inputDialog.ReturnStringSecond };
                    UIDataController.Controller.Manager.AddUserTargetedLayer(layer);
                    // The whole menu is rebuilt so the new layer shows up, and any exception from
                    // adding or refreshing ends in an error box instead of reaching the caller.
                    await AMMenuController.Controller.RefreshMenu();
                }
                catch (Exception ex)
                {
                    AMMessageBox.ShowErrorMessage(ex.Message);
                }
            }
        }

        public override void UnExecute()
        {
            // These commands cannot be undone, so calling UnExecute always throws.
            throw new NotSupportedException();
        }

    }

    internal class AMMenuRemoveUserTargetedLayerCommand : AMMenuAbstractCommand
    {
        private BraviDor.Data.UserTargetedLayer utLayer;

        public AMMenuRemoveUserTargetedLayerCommand(BraviDor.Data.UserTargetedLayer utl)
        {
            utLayer = utl;
        }

        public override async Task Execute()
        {
            // Nothing is deleted unless the user answers Yes.
            if (RadMessageBox.Show(string.Format("Are you sure you want to remove user targeted layer {0}?", utLayer.Name),
                "Remove UTL", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                // The layer and its menu item are both found by the same Id, and this command has
                // no catch, so exceptions here go to the caller.
                UIDataController.Controller.Manager.DeleteUserTargetedLayer(utLayer.Id);
                await AMMenuController.Controller.RemoveMenuItem(utLayer.Id);
            } //end if confirmed
        }

        public override void UnExecute()
        {
            throw new NotSupportedException();
        }
    }

    internal class AMMenuRenameUserTargetedLayerCommand : AMMenuAbstractCommand
    {
        private readonly BraviDor.Data.UserTargetedLayer _utLayer;

        public AMMenuRenameUserTargetedLayerCommand(BraviDor.Data.UserTargetedLayer utl)
        {
            _utLayer = utl;
        }

        public override async Task Execute()
        {
            var inputDialog = new AMTextInputDialog("UTL", _utLayer.Name, UIDataController.Controller.Environment.UserTargetedLayers.Select(i => i.Name).ToList());
            if (inputDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The held layer object is renamed before EditUserTargetedLayer is called with
                    // only its Id, and the catch does not undo this assignment.
                    _utLayer.Name = inputDialog.ReturnString;
                    UIDataController.Controller.Manager.EditUserTargetedLayer(_utLayer.Id);
                    AMMenuController.Controller.ChangeMenuItemText(_utLayer.Id, _utLayer.Name);
                }
                catch (Exception ex)
                {
                    AMMessageBox.ShowErrorMessage(ex.Message);
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotSupportedException();
        }
    }

    public class UserTargetedLayersRootView : BaseRootView, IAMMenuCommandViewsProvider, IDisposable
    {
        /// <summary>
        /// The last data cell the mouse moved over, kept so that Dispose can unhook its MouseLeave
        /// handler.
        /// </summary>
        private GridDataCellElement _cell;
        private bool _disposed;
        private IContainer components;

        /// <summary>
        /// The base GridControl cast to a RadGridView, which is null if the control is of any other
        /// type.
        /// </summary>
        private RadGridView UserTargetedLayersGrid
        {
            get
            {
                return GridControl as RadGridView;
            }
        }

        public UserTargetedLayersRootView()
        {
            // OnLoad's finally block sets this back to false.
            AMMenuController.Controller.IsLoading = true;
            InitializeComponent();
            Caption = "User Targeted Layers (UTL)";
            CaptionImage = Resources.user_targeted;
            Load += OnLoad;
           }

        private async void OnLoad(
            object sender,
            EventArgs eventArgs)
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
            // Runs on a thread-pool thread and builds a new list, so the rows below come from a
            // snapshot of the environment's layers.
            var utLayerList = await Task.Run(() => new List<BraviDor.Data.UserTargetedLayer>(UIDataController.Controller.Environment.UserTargetedLayers));
            var originalutLayerList = utLayerList;
            // The property order sets the grid columns: 0 name, 1 security group, 2 magnify image,
            // 3 remove image, 4 the layer. The click handlers read cells by these positions.
            var utLayerListViewModel = await Task.Run(() => originalutLayerList.Select(
                utlay => new { utlayName = utlay.Name, utlaySG = utlay.SecurityGroup, utlayimage_2 = Resources.magnify_view, utlayimage_3 = Resources.remove, utLayer = utlay }).ToList());

            UserTargetedLayersGrid.DataSource = utLayerListViewModel;
            UserTargetedLayersGrid.Columns[0].HeaderText = "UTL Name";
            // The layer column stays in the row data for the handlers but is not shown.
            UserTargetedLayersGrid.Columns["utLayer"].IsVisible = false;
            UserTargetedLayersGrid.CellClick += RadGridOnCellClick;
            UserTargetedLayersGrid.CellDoubleClick += RadGridOnCellDoubleClick;
            UserTargetedLayersGrid.CellMouseMove += RadGridOnCellMouseMove;
            // Centres the security group and magnify image columns.
            UserTargetedLayersGrid.MasterTemplate.Columns[1].TextAlignment = ContentAlignment.MiddleCenter;
            UserTargetedLayersGrid.MasterTemplate.Columns[2].TextAlignment = ContentAlignment.MiddleCenter;
            }

        private void RadGridOnCellMouseMove(object sender, MouseEventArgs mouseEventArgs)
        {
            _cell = sender as GridDataCellElement;
            if (_cell != null)
            {
                // Only the magnify column shows a hand cursor; the remove column keeps the normal
                // one.
                if (_cell.ColumnIndex == 2) //Image coloumn
                {
                    // This check stops MouseLeave from being hooked again on every mouse move
                    // inside the same cell.
                    if (Cursor != Cursors.Hand)
                    {
                        Cursor = Cursors.Hand;
                        _cell.MouseLeave += CellMouseLeave;
                    }
                }
            }
        }

        private void CellMouseLeave(object sender, EventArgs e)
        {
            var cell = sender as GridDataCellElement;
            if (cell == null) return;
            Cursor = Cursors.Arrow;
            // Unhooking here means the next time the cursor enters the cell, the handler is added
            // only once.
            cell.MouseLeave -= CellMouseLeave;
        }

        private static async void RadGridOnCellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            var cell = sender as GridCellElement;
            // A RowIndex of -1 is the header row, which has no layer.
            if (cell == null || e.RowIndex == -1) return;
            // Cell 4 is the hidden column holding the layer object.
            var userTargetedLayer = (BraviDor.Data.UserTargetedLayer)cell.RowElement.Data.Cells[4].Value;
              await AMMenuController.Controller.ShowContents(userTargetedLayer.Id);
        }

        private async void RadGridOnCellClick(object sender, GridViewCellEventArgs e)
        {
            var cell = sender as GridCellElement;
            if (cell == null || e.RowIndex == -1)  return;
            var userTargetedLayer = (BraviDor.Data.UserTargetedLayer)cell.RowElement.Data.Cells[4].Value;
            // Column 3 is the remove image and column 2 is the magnify image.
            if (cell.ColumnIndex == 3)
            {
                Delete(userTargetedLayer, cell.RowInfo);
            }
            if (cell.ColumnIndex == 2)
            {
                await  AMMenuController.Controller.ShowContents(userTargetedLayer.Id);
            }
           }

        protected override async Task OnDeleteKeyDown(GridViewRowInfo rowInfo)
        {
            var userTargetedLayer = rowInfo.Cells[4].Value as BraviDor.Data.UserTargetedLayer;
            // Rows whose cell 4 does not hold a layer are ignored.
            if (userTargetedLayer == null) return;
            await Delete(userTargetedLayer, rowInfo);
        }

        private async Task Delete(BraviDor.Data.UserTargetedLayer userTargetedLayer, GridViewRowInfo rowInfo)
        {
            // Goes through the same command as the menu, so the user is still asked to confirm.
            await new AMMenuRemoveUserTargetedLayerCommand(userTargetedLayer).Execute();
        }

        public IList<AMMenuCommandView> CommandViews()
        {
            // The command views come from the menu item that is current when this is called.
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem);
        }

        #region IDisposable Implementation

        void IDisposable.Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        ~UserTargetedLayersRootView()
        {
            // Passing false skips the handler unhooking and child disposal and only reaches base
            // disposal.
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Repeated calls do nothing once the view has been disposed.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Removes the grid handlers that LoadData added.
                    UserTargetedLayersGrid.CellClick -= RadGridOnCellClick;
                    UserTargetedLayersGrid.CellDoubleClick -= RadGridOnCellDoubleClick;
                    UserTargetedLayersGrid.CellMouseMove -= RadGridOnCellMouseMove;
                    if (_cell != null)
                    {
                        _cell.MouseLeave -= CellMouseLeave;
                        _cell = null;
                    } //end if relevant

                    Controls.DisposeCollectionOfControls();
                }
                if (disposing && components != null)
                {
                    components.Dispose();
                }

                base.Dispose(disposing);
            }
            _disposed = true;
        }
        #endregion

        /// <summary>
        /// Sets the designer layout: white background and a 670 by 580 size.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            BackColor = Color.White;
            Name = "UserTargetedLayersRootView";
            Size = new Size(670, 580);
            ResumeLayout(false);
        }
    }
}
