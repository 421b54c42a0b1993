/*
 * Shows a dialog that lists the XML files which failed to load, each with a running number, its
 * path and its exception message. On Load the form reads the corrupted-file list from the shared
 * data controller, binds it to the grid and sizes the number column. Double-clicking a row opens
 * that file in Notepad, and clicking empty grid space clears the selection.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class DataLoadErrorForm : AMForm
    {
        private class DataLoadErrorItem
        {
            public int Id { get; set; }

            public string Path { get; set; }

            public string Message { get; set; }
        }

        private IContainer components;

        private RadLabel labelMessage;

        private RadGridView gridViewErrors;

        public DataLoadErrorForm()
        {
            InitializeComponent();
        }

        private void DataLoadErrorFormLoad(object sender, EventArgs e)
        {
            var errors = UIDataController.Controller.Manager.GetCorruptedXmlFileList();
            // The lambda below captures this counter and pre-increments it for each item, so rows
            // are numbered 1, 2, 3 and so on.
            var errorId = 0;
            gridViewErrors.DataSource = errors.Select(item => new DataLoadErrorItem
            {
                Id = ++errorId,
                Path = item.Path,
                Message = item.Exception.Message
            });
            gridViewErrors.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            gridViewErrors.Columns["Id"].HeaderText = "";
            gridViewErrors.Columns["Id"].BestFit();
            // BestFit shrinks the number column to its content, and the extra 10 adds margin.
            gridViewErrors.Columns["Id"].Width = gridViewErrors.Columns["Id"].Width + 10;
            // Clearing the current row means the grid opens with no row selected.
            gridViewErrors.CurrentRow = null;
            gridViewErrors.CellDoubleClick += GridViewErrorsCellDoubleClick;
        }

        private void GridViewErrorsViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Wrapping works with AutoSizeRows, so long paths and messages grow the row height
            // instead of being cut off.
            e.CellElement.TextWrap = true;
        }

        private void GridViewErrorsMouseUp(object sender, MouseEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Only a click on the bare table element clears the selection. A click on a cell or
            // header keeps it.
            if (gridViewErrors.ElementTree.GetElementAtPoint(e.Location).GetType() == typeof(GridTableElement))
            {
                gridViewErrors.ClearSelection();
                gridViewErrors.CurrentRow = null;
            }
        }

        private void GridViewErrorsCellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            // A row with no bound error item gives null and is ignored.
            var item = e.Row?.DataBoundItem as DataLoadErrorItem;
            if (item == null)
            {
                return;
            }
            System.Diagnostics.Process.Start("notepad.exe", item.Path);
        }

        private void DataLoadErrorFormShown(object sender, EventArgs e)
        {
            Activate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Telerik.WinControls.UI.RadLabel();
            this.gridViewErrors = new Telerik.WinControls.UI.RadGridView();
            ((System.ComponentModel.ISupportInitialize)(this.labelMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewErrors.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = false;
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelMessage.Location = new System.Drawing.Point(0, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.RootElement.Padding = new System.Windows.Forms.Padding(0);
            this.labelMessage.Size = new System.Drawing.Size(604, 35);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "The following XML files failed to load:";
            this.labelMessage.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gridViewErrors
            // 
            this.gridViewErrors.AutoSizeRows = true;
            this.gridViewErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViewErrors.Location = new System.Drawing.Point(0, 35);
            this.gridViewErrors.MasterTemplate.AllowAddNewRow = false;
            this.gridViewErrors.MasterTemplate.EnableGrouping = false;
            this.gridViewErrors.MasterTemplate.MultiSelect = true;
            this.gridViewErrors.Name = "gridViewErrors";
            this.gridViewErrors.ReadOnly = true;
            this.gridViewErrors.Size = new System.Drawing.Size(604, 304);
            this.gridViewErrors.TabIndex = 1;
            this.gridViewErrors.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.GridViewErrorsViewCellFormatting);
            this.gridViewErrors.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GridViewErrorsMouseUp);
            // 
            // DataLoadErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(604, 339);
            this.Controls.Add(this.gridViewErrors);
            this.Controls.Add(this.labelMessage);
            this.MinimumSize = new System.Drawing.Size(400, 175);
            this.Name = "DataLoadErrorForm";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Loading data failed";
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.DataLoadErrorFormLoad);
            this.Shown += new System.EventHandler(this.DataLoadErrorFormShown);
            ((System.ComponentModel.ISupportInitialize)(this.labelMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewErrors.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
