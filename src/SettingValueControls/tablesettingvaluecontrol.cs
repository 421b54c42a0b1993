/*
 * Edits a Table setting as a grid of property/value rows, with an extra button column that deletes
 * a row, or commits the new row. Assigning Value keeps a clone of the incoming Table, copies its
 * items into a private list of TableRow objects that the grid binds to, and appends the button
 * column. Reading Value rewrites the clone's items from that list, so grid edits reach the
 * returned Table only when Value is read. Grid events check property names (non-empty, unique
 * ignoring case), raise Changed after adds, deletes, value changes and button clicks, and style
 * the button as add or remove.
 */
namespace BraviDor.UI.Controls.SettingValueControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using BraviDor.Data.Types;
    using Telerik.WinControls.Primitives;
    using Telerik.WinControls.UI;
    using Entities;
    using System.Drawing;
    using BraviDor.UI.Controls.Properties;

    public partial class TableSettingValueControl : UserControl, IValueControl, IDisposable
    {
        /// <summary>
        /// Holds the result of Clone on the assigned Table; stays null until a non-null Table is
        /// assigned, and its items are replaced on every read of Value.
        /// </summary>
        Table _value;
        /// <summary>
        /// Bound to the grid, so user edits, additions and removals land in this list; DoBinding
        /// reads it back into _value.
        /// </summary>
        List<TableRow> _dataSource;

        /// <summary>
        /// Created once and reused: each non-null assignment adds it as column index 2, and the
        /// next assignment removes it first.
        /// </summary>
        private readonly GridViewCommandColumn _commandColumn;

        private bool _disposed;

        public Table Value
        {
            // Returns null when no table was assigned; otherwise the items are rebuilt from the
            // grid rows before returning.
            get
            {
                if (_value != null)
                {
                    DoBinding();
                }
                return _value;
            }
            set
            {
                this.radGridViewItems.BeginUpdate();
                this.radGridViewItems.Rows.Clear();

                // Removes the button column left by the previous assignment, so the same column
                // instance is not added twice; the test relies on the two bound columns plus the
                // button column giving exactly three.
                if (radGridViewItems.DataSource != null && radGridViewItems.MasterTemplate.Columns.Count == 3)
                {
                    radGridViewItems.MasterTemplate.Columns.RemoveAt(2);
                }

                radGridViewItems.DataSource = null;
                _value = null;
                _dataSource = new List<TableRow>();

                if (value != null)
                {
                    _value = (Table)value.Clone();
                    // Rows come from the argument's items, one TableRow per key/value pair, in the
                    // order Items enumerates them.
                    _dataSource = new List<TableRow>(value.Items
                        .Select(pair => new TableRow()
                            {
                                Property = pair.Key,
                                Value = pair.Value
                            }).ToList());
                    radGridViewItems.DataSource = _dataSource;
                    radGridViewItems.MasterTemplate.Columns.Add(_commandColumn);
                }
                this.radGridViewItems.EndUpdate();
                
                // Editing is enabled even when Value was set to null, in which case the grid has
                // no bound list.
                radGridViewItems.AllowAddNewRow = true;
                radGridViewItems.AllowEditRow = true;
                radGridViewItems.AllowDeleteRow = true;
                radGridViewItems.ReadOnly = false;


                    radGridViewItems.MasterView.TableAddNewRow.ViewTemplate.NewRowText =
                        "Click here to add a new property";
            }
        }

     

        public TableSettingValueControl()
        {
            InitializeComponent();
            
            // UseDefaultText with an empty DefaultText leaves only the image visible; the Name is
            // what CellFormatting and the click handler match on.
            _commandColumn = new GridViewCommandColumn
            {
                Name = "DeleteCommandColumn",
                UseDefaultText = true,
                DefaultText = "",
                Image = Resources.remove,
                ImageAlignment = ContentAlignment.MiddleCenter,
                HeaderText = "",
                Width = 20,
                MinWidth = 20,
                MaxWidth = 20,
                VisibleInColumnChooser = false
            };

            this.radGridViewItems.CommandCellClick += RadGridViewItemsOnCommandCellClick;
        }

        /// <summary>
        /// Goes through the Value getter, so interface callers also trigger DoBinding.
        /// </summary>
        object IValueControl.Value => Value;

        Type IValueControl.Type => typeof(Table);

        /// <summary>
        /// Reported as non-empty even when no table is assigned.
        /// </summary>
        bool IValueControl.IsEmpty => false;

        public event EventHandler Changed;

        public void OnChanged(EventArgs e)
        {
            this.Changed?.Invoke(this, e);
        }

        /// <summary>
        /// Requires _value to be non-null; the getter checks this. Items are cleared and re-added
        /// in grid-list order, relying on Validate having kept property names distinct.
        /// </summary>
        private void DoBinding()
        {
            _value.Items.Clear();
            foreach (var row in _dataSource)
            {
                _value.Items.Add(row.Property, row.Value);
            }
        }

        /// <summary>
        /// Row index -1 is the new row still being typed: its data is not yet in _dataSource, so
        /// any case-insensitive match is a duplicate. For an existing row its own bound TableRow is
        /// skipped, so with rows "Host" and "Port", re-committing "Port" passes while renaming it
        /// to "host" shows the error and fails.
        /// </summary>
        private bool Validate(string cellValue, GridViewRowInfo row)
        {
            if (string.IsNullOrEmpty(cellValue))
            {
                AMMessageBox.ShowErrorMessage("Property name cannot be empty.");
                return false;
            }
            bool containsProperty;
            if (row.Index == -1)
            {
                containsProperty = _dataSource.FirstOrDefault(i => string.Equals(i.Property, cellValue, StringComparison.OrdinalIgnoreCase)) != null;
            }
            else
            {
                containsProperty = _dataSource.Count(i => row.DataBoundItem != (TableRow)i && string.Equals(i.Property, cellValue, StringComparison.OrdinalIgnoreCase)) > 0;
            }

            if (containsProperty)
            {
                AMMessageBox.ShowErrorMessage($"Table already contains property \"{cellValue}\".");
                return false;
            }

            return true;
        }
        private void radGridViewItems_UserAddingRow(object sender, GridViewRowCancelEventArgs e)
        {
            // On failure the add is cancelled and the name cell is reopened, so the typed row
            // stays for correction.
            var row = e.Rows[0];
            if (!this.Validate(row.Cells[0].Value as string, row))
            {
                row.Cells[0].BeginEdit();
                e.Cancel = true;
            }
        }

        private void radGridViewItems_UserAddedRow(object sender, GridViewRowEventArgs e)
        {
            this.OnChanged(e);
        }

        private void radGridViewItems_UserDeletedRow(object sender, GridViewRowEventArgs e)
        {
            this.OnChanged(e);
        }

        private void radGridViewItems_ValueChanged(object sender, EventArgs e)
        {
            this.OnChanged(e);
        }

        /// <summary>
        /// For the new row (index -1) the pending row is committed and selection cleared; for a
        /// bound row that row is removed. Changed is raised in both cases.
        /// </summary>
        private void RadGridViewItemsOnCommandCellClick(object sender, EventArgs eventArgs)
        {
            if (sender is GridCellElement element)
            {
                if (element.ColumnInfo.Name == "DeleteCommandColumn")
                {
                    // new row command cell click
                    if (element.RowIndex == -1)
                    {
                        this.radGridViewItems.MasterView.TableAddNewRow.EndAddNewRow();
                        this.radGridViewItems.ClearSelection();
                        this.radGridViewItems.CurrentRow = null;
                    }
                    else
                    {
                        this.radGridViewItems.Rows.RemoveAt(element.RowIndex);
                    }

                    this.OnChanged(eventArgs);
                }
            }
        }

        private void radGridViewItems_CellValidating(object sender, CellValidatingEventArgs e)
        {
            // Skips an untouched new row (no editor, no value), e.g. when focus leaves it empty,
            // so no empty-name error appears.
            if (e.RowIndex == -1 &&
                e.ActiveEditor == null &&
                e.Value == null)
            {
                return;
            }

            // Only column 0, the property name, is checked; values are free text.
            if (e.ColumnIndex == 0)
            {
                if (!Validate(e.Value as string, e.Row))
                {
                    e.Cancel = true;
                }
            }


        }

        private void radGridViewItems_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // The header row is excluded so only data rows and the new row get a button styled
            // here.
            if (e.CellElement is GridCommandCellElement &&
                e.CellElement.ColumnInfo is GridViewDataColumn && !(e.CellElement.RowElement is GridTableHeaderRowElement) &&
                e.CellElement.ColumnInfo.Name == "DeleteCommandColumn" &&
                e.CellElement.Children.Count > 0)
            {
                var button = e.CellElement.Children[0] as RadButtonElement;
                if (button != null)
                {
                    // The new row shows the add image, since a click there commits it rather than
                    // deleting.
                    button.Image = e.CellElement.RowIndex == -1 ? Resources.add : Resources.remove;
                    button.BackColor = Color.White;
                    button.BorderElement.Width = 0;
                }
            }
        }

        private void radGridViewItems_ViewRowFormatting(object sender, RowFormattingEventArgs e)
        {
            var element = e.RowElement as GridNewRowElement;

            if (element != null)
            {
                element.Padding = new Padding(0);
                element.TextAlignment = ContentAlignment.MiddleCenter;
            }
        }

        /// <summary>
        /// A click on the bare table area, not on a row or cell, clears selection and the current
        /// row; the exact type test means subclasses of GridTableElement do not count.
        /// </summary>
        void radGridViewItems_MouseDown(object? sender, MouseEventArgs e)
        {
            if (sender != null)
            {
                var selectedElement = radGridViewItems.ElementTree.GetElementAtPoint(e.Location);

                if (selectedElement != null)
                {
                    if (selectedElement.GetType() == typeof(GridTableElement))
                    {
                        this.radGridViewItems.ClearSelection();
                        this.radGridViewItems.CurrentRow = null;
                    }
                }
            }
        }

        #region IDisposable Support

        /// <summary>
        /// The finalizer path passes false, so only the base cleanup runs and grid handlers are
        /// left alone.
        /// </summary>
        ~TableSettingValueControl() => Dispose(false);

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs its cleanup once; when called from Dispose, handlers are removed and the data
        /// source is detached before the grid is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    this.radGridViewItems.MouseDown -= radGridViewItems_MouseDown;
                    this.radGridViewItems.CellFormatting -= radGridViewItems_CellFormatting;
                    this.radGridViewItems.ViewRowFormatting -= radGridViewItems_ViewRowFormatting;

                    this.radGridViewItems.UserAddingRow -= radGridViewItems_UserAddingRow;
                    this.radGridViewItems.UserAddedRow -= radGridViewItems_UserAddedRow;
                    this.radGridViewItems.UserDeletedRow -= radGridViewItems_UserDeletedRow;
                    this.radGridViewItems.CellValidating -= radGridViewItems_CellValidating;
                    this.radGridViewItems.ValueChanged -= radGridViewItems_ValueChanged;

                    this.radGridViewItems.CommandCellClick -= RadGridViewItemsOnCommandCellClick;

                    this.radGridViewItems.DataSource = null;
                    this.radGridViewItems.Dispose();

                    this.Controls.DisposeCollectionOfControls();

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            // Set after cleanup, so repeated calls skip both the handler removal and the base
            // call.
            this._disposed = true;
        }


        #endregion

        /// <summary>
        /// Its public properties become the bound columns, Property then Value; CellValidating
        /// relies on Property being column 0.
        /// </summary>
        private class TableRow
        {
            public string Property { get; set; }
            public string Value { get; set; }
        }

    }



}
