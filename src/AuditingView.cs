/*
 * Shows audit records in a read-only grid: the constructor marks the shared controller as loading,
 * and the Load event fetches the records off the UI thread, binds them and clears the loading
 * flag. A full-size label inside the grid covers it until binding ends. The same load method is
 * handed out as the refresh delegate of the view's command views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data.Auditing;
using BraviDor.UI.Controls.AMContextMenus;
using static BraviDor.UI.Controls.AMContextMenus.AMDelegates;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using AMMenuItem = BraviDor.UI.Data.AMMenuItem;

namespace BraviDor.UI.Controls {
    public partial class AuditingView : UserControl, IAMMenuCommandViewsProvider {
        /// <summary>
        /// Row shape bound to the grid; its three properties supply the grid's columns.
        /// </summary>
        private class AuditingListViewItem {
            public System.DateTime Time { get; set; }
            public string Author { get; set; }
            public string Change { get; set; }
        }

        private IContainer components;
        private RadPanel panelContainer;
        private RadGridView gridViewAuditing;
        private Label labelLoading;

        public AuditingView() {
            AMMenuController.Controller.IsLoading = true;
            InitializeComponent();
            labelLoading.Visible = true;
        }

        private async void AuditingViewLoad(object sender, EventArgs e) {
            try {
                await SetupAuditingListView();
            } finally {
                // Clearing the flag in finally keeps the application from staying in a loading
                // state if reading the records throws.
                AMMenuController.Controller.IsLoading = false;
            }
        }


        public async Task SetupAuditingListView() {
            labelLoading.Visible = true;
            var records = await Task.Run(() => UIDataController.Controller.Manager.ReadAuditingRecords()); 
            // Select is deferred, so this task returns the query itself and the projection runs
            // when the grid enumerates it.
            gridViewAuditing.DataSource = await Task.Run(() => records.Select(item => new AuditingListViewItem {
                Time = item.Time,
                Author = item.Author,
                Change = item.Change
            }));
            gridViewAuditing.BestFitColumns();

            // Leaves no row current, so nothing appears selected after a load or refresh.
            gridViewAuditing.CurrentRow = null;
            labelLoading.Visible = false;
        }

        private void DataGridViewMouseUp(object sender, MouseEventArgs e) {
            if (sender == null || e.Button != MouseButtons.Left)
                return;
            var element = gridViewAuditing.ElementTree.GetElementAtPoint(e.Location);
            // Only a click on the bare table element, not on a cell or header, clears the
            // selection.
            if (element == null || element.GetType() != typeof(GridTableElement))
                return;
            gridViewAuditing.ClearSelection();
            gridViewAuditing.CurrentRow = null;
        }

        public IList<AMMenuCommandView> CommandViews() {
            var refreshDelegate = new Refresh(SetupAuditingListView);
            return CommandViewStorage.GetCommandViews(new AMMenuItem {
                ContentType = "Auditing"
            }, refreshDelegate);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            panelContainer = new RadPanel();
            gridViewAuditing = new RadGridView();
            labelLoading = new Label();
            ((ISupportInitialize)panelContainer).BeginInit();
            panelContainer.SuspendLayout();
            ((ISupportInitialize)gridViewAuditing).BeginInit();
            ((ISupportInitialize)gridViewAuditing.MasterTemplate).BeginInit();
            gridViewAuditing.SuspendLayout();
            SuspendLayout();
            // 
            // panelContainer
            // 
            panelContainer.Controls.Add(gridViewAuditing);
            panelContainer.Dock = DockStyle.Fill;
            panelContainer.Location = new Point(10, 10);
            panelContainer.Name = "panelContainer";
            panelContainer.Padding = new Padding(1);
            panelContainer.RootElement.Padding = new Padding(1);
            panelContainer.Size = new Size(614, 356);
            panelContainer.TabIndex = 0;
            // 
            // gridViewAuditing
            // 
            gridViewAuditing.Controls.Add(labelLoading);
            gridViewAuditing.Dock = DockStyle.Fill;
            gridViewAuditing.Location = new Point(1, 1);
            gridViewAuditing.MasterTemplate.AllowAddNewRow = false;
            gridViewAuditing.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            gridViewAuditing.MasterTemplate.EnableGrouping = false;
            gridViewAuditing.MasterTemplate.ShowRowHeaderColumn = false;
            gridViewAuditing.Name = "gridViewAuditing";
            gridViewAuditing.ReadOnly = true;
            gridViewAuditing.Size = new Size(612, 354);
            gridViewAuditing.TabIndex = 0;
            gridViewAuditing.MouseUp += DataGridViewMouseUp;
            // 
            // labelLoading
            // 
            labelLoading.Dock = DockStyle.Fill;
            labelLoading.Location = new Point(0, 0);
            labelLoading.Name = "labelLoading";
            labelLoading.Size = new Size(612, 354);
            labelLoading.TabIndex = 0;
            labelLoading.Text = "Loading...";
            labelLoading.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AuditingView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            Controls.Add(panelContainer);
            Name = "AuditingView";
            Padding = new Padding(10);
            Size = new Size(634, 376);
            Load += AuditingViewLoad;
            ((ISupportInitialize)panelContainer).EndInit();
            panelContainer.ResumeLayout(false);
            ((ISupportInitialize)gridViewAuditing.MasterTemplate).EndInit();
            ((ISupportInitialize)gridViewAuditing).EndInit();
            gridViewAuditing.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
