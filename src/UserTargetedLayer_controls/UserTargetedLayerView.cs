/*
 * Edits one user-targeted layer. It lists the layer's packages in a grid, lets the user add
 * packages through a dialog or delete selected rows, and edits the layer's security group and
 * auto-add flag. Grid edits are staged in addedItems and removedItems, and edited values are
 * marked in bold. Only Save writes them to the layer and passes its Id to the data manager, while
 * Revert drops the staged lists and reloads. Loading runs when the control's Load event fires, and
 * the menu controller's IsLoading flag stays set from construction until that load ends.
 */
using AM.Data.Manager;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Collections;
using BraviDor.UI.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.UserTargetedLayer_controls
{
    public class UserTargetedLayerView : UserControl, IAMMenuCommandViewsProvider, IDisposable, ICustomControl
    {
        /// <summary>
        /// The layer being edited. SetData reads it and does nothing when it is null; Save writes
        /// the staged changes back into it.
        /// </summary>
        private readonly UserTargetedLayer _utLayer;


        /// <summary>
        /// While this is true, OnChanged neither sets IsChanged nor raises Changed.
        /// </summary>
        private bool isSetup;

        /// <summary>
        /// Backed directly by the text box. The setter raises the guard flag so that the
        /// TextChanged event it triggers is not counted as a user edit.
        /// </summary>
        private string SecurityGroup
        {
            get { return securityGroupValueTextBox.Text; }

            set
            {
                _programmaticallyChangingDisplayData = true;

                securityGroupValueTextBox.Text = value;

                _programmaticallyChangingDisplayData = false;
            }
        }

        /// <summary>
        /// True means radioButtonTrue is checked. The setter sets both buttons explicitly under the
        /// guard flag, because each button fires CheckedChanged and neither should mark the view as
        /// modified.
        /// </summary>
        private bool AutoAdd
        {
            get { return radioButtonTrue.Checked; }

            set
            {
                _programmaticallyChangingDisplayData = true;

                if (value == true)
                {
                    radioButtonTrue.Checked = true;
                    radioButtonFalse.Checked = false;
                }
                else
                {
                    radioButtonTrue.Checked = false;
                    radioButtonFalse.Checked = true;
                }

                _programmaticallyChangingDisplayData = false;
            }
        }

        /// <summary>
        /// Read by DisplayDataChanged to tell values set in code apart from typing or clicking by
        /// the user.
        /// </summary>
        private bool _programmaticallyChangingDisplayData;
        /// <summary>
        /// Packages that were in the grid before they were staged and have since been deleted. Save
        /// removes them from the layer by Id.
        /// </summary>
        private readonly List<BraviDor.Data.Package> removedItems = new List<BraviDor.Data.Package>();
        /// <summary>
        /// Packages picked in the dialog and not yet saved. Deleting one of these only drops it
        /// from this list, so a package is never staged in both lists.
        /// </summary>
        private readonly List<BraviDor.Data.Package> addedItems = new List<BraviDor.Data.Package>();

        /// <summary>
        /// Row model bound to the grid. Its property names are the column keys that SetData looks
        /// up, and Tag keeps the package object for reference lookups.
        /// </summary>
        private class DataRow
        {
            public Guid Id { get; set; }
            public BraviDor.Data.Package Tag { get; set; }
            public int DisplayOrderNumber { get; set; }
            public string Name { get; set; }
            public string Category { get; set; }
        }

        /// <summary>
        /// Only builds the designer controls; the public constructor chains to it.
        /// </summary>
        private UserTargetedLayerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// IsLoading is set here and cleared in OnLoad's finally block once SetData has run. Every
        /// handler wired here is unwired in Dispose(true).
        /// </summary>
        public UserTargetedLayerView(UserTargetedLayer utl)
            : this()
        {
            AMMenuController.Controller.IsLoading = true;

            Load += OnLoad;

            _utLayer = utl;

            amDataGridViewWithoutOrderButtons1.CellDoubleClick += AMDataGridViewWithoutOrderButtons1OnCellDoubleClick;
            amDataGridViewWithoutOrderButtons1.ButtonAddClick += AMDataGridViewWithoutOrderButtons1OnButtonAddClick;
            amDataGridViewWithoutOrderButtons1.ButtonRemoveClick += AMDataGridViewWithoutOrderButtons1OnButtonRemoveClick;
            amDataGridViewWithoutOrderButtons1.UserDeletingRow += AMDataGridViewWithoutOrderButtons1OnUserDeletingRow;

            radioButtonFalse.CheckedChanged += DisplayDataChanged;
            radioButtonTrue.CheckedChanged += DisplayDataChanged;
            securityGroupValueTextBox.TextChanged += DisplayDataChanged;
        }

        /// <summary>
        /// Has to be async void because it is an event handler. The finally block resets IsLoading
        /// even if SetData throws.
        /// </summary>
        private async void OnLoad(object sender, EventArgs eventArgs)
        {
            try
            {
                await SetData();
            }
            finally
            {
                AMMenuController.Controller.IsLoading = false;
            }
        }

        /// <summary>
        /// Sends a delete from the grid through DeleteRows for confirmation and bookkeeping, then
        /// cancels the grid's own removal because DeleteRows has already removed the rows.
        /// </summary>
        private void AMDataGridViewWithoutOrderButtons1OnUserDeletingRow(object sender, GridViewRowCancelEventArgs gridViewRowCancelEventArgs)
        {
            DeleteRows();
            gridViewRowCancelEventArgs.Cancel = true;
        }

        private void AMDataGridViewWithoutOrderButtons1OnButtonRemoveClick(object sender, EventArgs e)
        {
            DeleteRows();
        }

        /// <summary>
        /// Only user edits get this far: they raise Changed and bold the control that sent the
        /// event.
        /// </summary>
        private void DisplayDataChanged(object sender, EventArgs e)
        {
            if (!_programmaticallyChangingDisplayData)
            {
                OnChanged(e);

                SetControlModifiedStyle((Control)sender, FontStyle.Bold);
            }
        }

        private void AMDataGridViewWithoutOrderButtons1OnButtonAddClick(object sender, EventArgs e)
        {
            // The dialog is given the packages that are in the grid right now, including unsaved
            // additions.
            var selectPackagesForm = new AMPackageDialog(amDataGridViewWithoutOrderButtons1.Rows.Select(r => ((DataRow)r.DataBoundItem).Tag).Cast<BraviDor.Data.Package>().ToList());

            if (selectPackagesForm.ShowDialog() == DialogResult.OK)
            {
                // New rows are numbered after the highest existing number. For example, with rows
                // 1 to 3 present and two packages picked, the new rows get 4 and 5; an empty grid
                // starts at 1.
                int number = 1;

                if (amDataGridViewWithoutOrderButtons1.Rows.Count > 0)
                    number = amDataGridViewWithoutOrderButtons1.Rows.Max(r => ((DataRow)r.DataBoundItem).DisplayOrderNumber) + 1;

                foreach (var selectedPackage in selectPackagesForm.SelectedPackages)
                {
                    DataRow datarow = new DataRow
                    {
                        Id = selectedPackage.Id,
                        Tag = selectedPackage,
                        DisplayOrderNumber = number,
                        Category = selectedPackage.PackageCategory != null ? selectedPackage.PackageCategory.Name : "No Category",
                        Name = selectedPackage.Name
                    };

                    ((SortableBindingList<DataRow>)amDataGridViewWithoutOrderButtons1.DataSource).Add(datarow);
                    addedItems.Add(selectedPackage);

                    number++;
                }

                // A second pass finds each new row by reference equality on Tag and marks its Name
                // cell with the modified style.
                foreach (var package in selectPackagesForm.SelectedPackages)
                {
                    var row = amDataGridViewWithoutOrderButtons1.Rows.FirstOrDefault(r => ((DataRow)r.DataBoundItem).Tag == package);
                    if (row != null)
                    {
                        amDataGridViewWithoutOrderButtons1.SetRowStyle(row, "Name", true);
                    }
                }

                OnChanged(e);
            }
            // Runs whether or not the dialog returned OK.
            selectPackagesForm.Dispose();
        }

        /// <summary>
        /// Opens the contents for the package in the grid's current row, found by Id, not for the
        /// cell passed in the event arguments.
        /// </summary>
        private void AMDataGridViewWithoutOrderButtons1OnCellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            var grid = sender as RadGridView;

            if (grid != null && grid.MasterView.CurrentRow != null)
            {
                var guid = ((DataRow)grid.MasterView.CurrentRow.DataBoundItem).Id;
                AMMenuController.Controller.ShowContents(guid);
            }
        }

        /// <summary>
        /// Builds the rows on a worker task. The counter i numbers them 1 to n in the layer's
        /// package order. Binding and column setup run after the awaits, on the captured UI
        /// context.
        /// </summary>
        private async Task SetData()
        {
            if (_utLayer != null)
            {
                int i = 0;

                var data = await Task.Run(() =>
                  {
                      return _utLayer.Packages.Select((item) =>
                          new DataRow { Id = item.Id, Tag = item, DisplayOrderNumber = ++i, Name = item.Name, Category = (item.PackageCategory != null ? item.PackageCategory.Name : "No Category") })
                          .ToList();
                  });

                var datasource = await Task.Run(() =>
                {
                    return new SortableBindingList<DataRow>(data);
                });

                amDataGridViewWithoutOrderButtons1.DataSource = datasource;

                // The column keys match the DataRow property names; Id and Tag are hidden because
                // they are only used for lookups.
                amDataGridViewWithoutOrderButtons1.Columns["Id"].IsVisible = false;
                amDataGridViewWithoutOrderButtons1.Columns["Tag"].IsVisible = false;
                amDataGridViewWithoutOrderButtons1.Columns["DisplayOrderNumber"].HeaderText = "#";
                amDataGridViewWithoutOrderButtons1.Columns["DisplayOrderNumber"].MinWidth = 30;
                amDataGridViewWithoutOrderButtons1.Columns["DisplayOrderNumber"].MaxWidth = 30;
                amDataGridViewWithoutOrderButtons1.Columns["Name"].HeaderText = "Name";
                amDataGridViewWithoutOrderButtons1.Columns["Category"].HeaderText = "Category";

                // Assigned through the property setters so the guard flag keeps these writes from
                // raising Changed.
                SecurityGroup = _utLayer.SecurityGroup;
                AutoAdd = _utLayer.AutoAddPrefix;
            }
        }

        /// <summary>
        /// Always returns true, so the warning branch in Save is not reached.
        /// </summary>
        private bool ValidateSecurityGroup()
        {
            return true;
        }

        /// <summary>
        /// Renumbers rows 1 to n by their current position. For example, after row 2 of 4 is
        /// deleted, the remaining rows become 1, 2 and 3.
        /// </summary>
        private void UpdateOrderNumbers()
        {
            foreach (GridViewRowInfo rowInfo in amDataGridViewWithoutOrderButtons1.Rows)
            {
                rowInfo.Cells["DisplayOrderNumber"].Value = rowInfo.Index + 1;
            }
        }

        /// <summary>
        /// Asks for confirmation first. The selection is copied with ToList because rows are
        /// removed from the grid inside the loop.
        /// </summary>
        private void DeleteRows()
        {
            var result = RadMessageBox.Show(this, "Do you really want to delete selected package(s)?", Messages.DefaultDialogCaption,
                MessageBoxButtons.YesNo, RadMessageIcon.Question);
            if (result == DialogResult.Yes)
            {
                int delCount = 0;
                var selectedItems = amDataGridViewWithoutOrderButtons1.SelectedRows.ToList();
                foreach (var selectedRow in selectedItems)
                {
                    DataRow data = (DataRow)selectedRow.DataBoundItem;

                    // A row whose Id is in addedItems was added in this session and is just
                    // unstaged; any other row is recorded for removal on Save.
                    var rec = addedItems.FirstOrDefault(p => p.Id == data.Id);

                    if (rec == null)
                    {
                        removedItems.Add(data.Tag);
                    }
                    else
                    {
                        addedItems.Remove(data.Tag);
                    }

                    amDataGridViewWithoutOrderButtons1.Rows.Remove(selectedRow);

                    delCount++;
                }

                UpdateOrderNumbers();

                // Adds to the deletion count shown by the grid. Save and Revert reset it to 0.
                amDataGridViewWithoutOrderButtons1.RemoveLabelCount = amDataGridViewWithoutOrderButtons1.RemoveLabelCount + delCount;

                OnChanged(new EventArgs());
            }
        }

        #region interface IAMMenuCommandViewProvider implementation

        /// <summary>
        /// Returns the command views stored for the controller's current menu item.
        /// </summary>
        public IList<AMMenuCommandView> CommandViews()
        {
            return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem);
        }

        #endregion

        #region interface IDisposable implementation

        #region Implementation of Destructor
        /// <summary>
        /// Explicit dispose path. It suppresses the finalizer because managed cleanup has already
        /// run.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false, so only the base class cleanup runs and no handlers are
        /// unwired.
        /// </summary>
        ~UserTargetedLayerView()
        {
            Dispose(false);
        }
        #endregion

        #region Implementation of Dispose Pattern
        /// <summary>
        /// Work is done only on the first call, guarded by the disposed flag. With disposing set,
        /// it unwires every handler added in the constructor and disposes the child controls before
        /// the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    amDataGridViewWithoutOrderButtons1.CellDoubleClick -= AMDataGridViewWithoutOrderButtons1OnCellDoubleClick;
                    amDataGridViewWithoutOrderButtons1.ButtonAddClick -= AMDataGridViewWithoutOrderButtons1OnButtonAddClick;
                    amDataGridViewWithoutOrderButtons1.ButtonRemoveClick -= AMDataGridViewWithoutOrderButtons1OnButtonRemoveClick;
                    amDataGridViewWithoutOrderButtons1.UserDeletingRow -= AMDataGridViewWithoutOrderButtons1OnUserDeletingRow;

                    radioButtonFalse.CheckedChanged -= DisplayDataChanged;
                    radioButtonTrue.CheckedChanged -= DisplayDataChanged;
                    securityGroupValueTextBox.TextChanged -= DisplayDataChanged;

                    DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            disposed = true;
        }
        #endregion

        private bool disposed = false;
        #endregion

        #region interface ICustomControl implementation

        /// <summary>
        /// Raised by OnChanged for every user edit, add or delete while isSetup is false.
        /// </summary>
        public event EventHandler Changed;

        private void OnChanged(EventArgs e)
        {
            // IsChanged is overwritten on every call, so it is false whenever isSetup is true.
            IsChanged = !isSetup;

            if ((Changed != null) && (!isSetup))
            {
                Changed(this, e);
            }
        }

        /// <summary>
        /// Save checks this flag; Save and Revert clear it.
        /// </summary>
        public bool IsChanged { get; set; }

        public void BeginSetup()
        {
        }

        public void EndSetup()
        {
        }

        /// <summary>
        /// Does nothing unless IsChanged is set. Additions are applied first and then removals by
        /// Id, so a package staged for removal is removed even if the layer holds a different
        /// instance with the same Id.
        /// </summary>
        public void Save()
        {
            if (IsChanged)
            {
                if (ValidateSecurityGroup() == false)
                {
                    AMMessageBox.ShowWarningMessage("Security Group name not valid.");
                    return;
                }

                foreach (var addedItem in addedItems)
                {
                    _utLayer.Packages.Add(addedItem);
                }

                foreach (var removedItem in removedItems)
                {
                    var ultPack = _utLayer.Packages.FirstOrDefault(p => p.Id == removedItem.Id);

                    if (ultPack != null)
                    {
                        _utLayer.Packages.Remove(ultPack);
                    }
                }

                // Values are copied into the layer before EditUserTargetedLayer is called with the
                // layer's Id.
                _utLayer.SecurityGroup = SecurityGroup;
                _utLayer.AutoAddPrefix = AutoAdd;
                UpdateOrderNumbers();

                UIDataController.Controller.Manager.EditUserTargetedLayer(_utLayer.Id);

                // The staged lists, the deletion count and the row styles are reset only after the
                // manager call, so an exception there leaves everything staged.
                addedItems.Clear();
                removedItems.Clear();

                amDataGridViewWithoutOrderButtons1.RemoveLabelCount = 0;
                foreach (var row in amDataGridViewWithoutOrderButtons1.Rows)
                {
                    amDataGridViewWithoutOrderButtons1.SetRowStyle(row, new[] { "Name", "DisplayOrderNumber" }, false);
                }

                IsChanged = false;
                SetModifiedStyle(false);
            }
        }

        /// <summary>
        /// Async void. The staged lists are cleared before SetData rebinds rows from the layer, and
        /// the styles and IsChanged are reset only after that reload finishes.
        /// </summary>
        public async void Revert()
        {
            addedItems.Clear();
            removedItems.Clear();
            await SetData();

            amDataGridViewWithoutOrderButtons1.RemoveLabelCount = 0;
            foreach (var row in amDataGridViewWithoutOrderButtons1.Rows)
            {
                amDataGridViewWithoutOrderButtons1.SetRowStyle(row, new[] { "Name", "DisplayOrderNumber" }, false);
            }

            SetModifiedStyle(false);
            IsChanged = false;
        }

        /// <summary>
        /// Covers only the security group and auto-add controls in bottomInfoPanel. Grid row styles
        /// are reset separately through SetRowStyle.
        /// </summary>
        private void SetModifiedStyle(bool bold)
        {
            FontStyle fontStyle = bold ? FontStyle.Bold : FontStyle.Regular;

            SetControlModifiedStyle(bottomInfoPanel, fontStyle);
        }

        /// <summary>
        /// Recurses down to the leaf controls and gives only those a new font. For example,
        /// bottomInfoPanel leads through its two panels to the labels, the text box and the radio
        /// buttons.
        /// </summary>
        private void SetControlModifiedStyle(Control control, FontStyle fontStyle)
        {
            if (control.Controls.Count > 0)
            {
                foreach (Control childControl in control.Controls)
                {
                    SetControlModifiedStyle(childControl, fontStyle);
                }
            }
            else
            {
                control.Font = new System.Drawing.Font(control.Font, fontStyle);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Controls built by InitializeComponent. Dispose(true) disposes the child controls and
        /// this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel bottomInfoPanel;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private System.Windows.Forms.RadioButton radioButtonFalse;
        private System.Windows.Forms.RadioButton radioButtonTrue;
        private Telerik.WinControls.UI.RadPanel securityGroupPanel;
        private Telerik.WinControls.UI.RadTextBox securityGroupValueTextBox;
        private Telerik.WinControls.UI.RadLabel securityGroupLabel;
        private Telerik.WinControls.UI.RadPanel autoAddPanel;
        private Telerik.WinControls.UI.RadLabel label1;
        private Telerik.WinControls.UI.RadPanel topInfoPanel;
        private AMDataGridViewWithoutOrderButtons amDataGridViewWithoutOrderButtons1;

        /// <summary>
        /// Lays out a title panel docked at the top, the settings panel docked at the bottom and
        /// the grid filling the space between. The False radio button starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.bottomInfoPanel = new System.Windows.Forms.Panel();
            this.securityGroupPanel = new Telerik.WinControls.UI.RadPanel();
            this.securityGroupValueTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.securityGroupLabel = new Telerik.WinControls.UI.RadLabel();
            this.autoAddPanel = new Telerik.WinControls.UI.RadPanel();
            this.radioButtonFalse = new System.Windows.Forms.RadioButton();
            this.radioButtonTrue = new System.Windows.Forms.RadioButton();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            this.topInfoPanel = new Telerik.WinControls.UI.RadPanel();
            this.amDataGridViewWithoutOrderButtons1 = new AMDataGridViewWithoutOrderButtons();
            this.bottomInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroupPanel)).BeginInit();
            this.securityGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroupValueTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroupLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoAddPanel)).BeginInit();
            this.autoAddPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topInfoPanel)).BeginInit();
            this.topInfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomInfoPanel
            // 
            this.bottomInfoPanel.Controls.Add(this.securityGroupPanel);
            this.bottomInfoPanel.Controls.Add(this.autoAddPanel);
            this.bottomInfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomInfoPanel.Location = new System.Drawing.Point(15, 446);
            this.bottomInfoPanel.Name = "bottomInfoPanel";
            this.bottomInfoPanel.Size = new System.Drawing.Size(575, 40);
            this.bottomInfoPanel.TabIndex = 2;
            // 
            // securityGroupPanel
            // 
            this.securityGroupPanel.Controls.Add(this.securityGroupValueTextBox);
            this.securityGroupPanel.Controls.Add(this.securityGroupLabel);
            this.securityGroupPanel.Location = new System.Drawing.Point(289, 10);
            this.securityGroupPanel.Name = "securityGroupPanel";
            this.securityGroupPanel.Size = new System.Drawing.Size(283, 30);
            this.securityGroupPanel.TabIndex = 0;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.securityGroupPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // securityGroupValueTextBox
            // 
            this.securityGroupValueTextBox.EnableCodedUITests = true;
            this.securityGroupValueTextBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.securityGroupValueTextBox.Location = new System.Drawing.Point(92, 0);
            this.securityGroupValueTextBox.Name = "securityGroupValueTextBox";
            this.securityGroupValueTextBox.Size = new System.Drawing.Size(167, 21);
            this.securityGroupValueTextBox.TabIndex = 3;
            this.securityGroupValueTextBox.Text = "SecurityGroupValue";
            // 
            // securityGroupLabel
            // 
            this.securityGroupLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.securityGroupLabel.Location = new System.Drawing.Point(3, 0);
            this.securityGroupLabel.Name = "securityGroupLabel";
            this.securityGroupLabel.Size = new System.Drawing.Size(83, 18);
            this.securityGroupLabel.TabIndex = 4;
            this.securityGroupLabel.Text = "Security Group:";
            // 
            // autoAddPanel
            // 
            this.autoAddPanel.Controls.Add(this.radioButtonFalse);
            this.autoAddPanel.Controls.Add(this.radioButtonTrue);
            this.autoAddPanel.Controls.Add(this.radLabel1);
            this.autoAddPanel.Location = new System.Drawing.Point(14, 10);
            this.autoAddPanel.MaximumSize = new System.Drawing.Size(242, 22);
            this.autoAddPanel.MinimumSize = new System.Drawing.Size(242, 22);
            this.autoAddPanel.Name = "autoAddPanel";
            this.autoAddPanel.RootElement.MaxSize = new System.Drawing.Size(242, 22);
            this.autoAddPanel.RootElement.MinSize = new System.Drawing.Size(242, 22);
            this.autoAddPanel.Size = new System.Drawing.Size(242, 22);
            this.autoAddPanel.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.autoAddPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // radioButtonFalse
            // 
            this.radioButtonFalse.AutoSize = true;
            this.radioButtonFalse.Checked = true;
            this.radioButtonFalse.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radioButtonFalse.Location = new System.Drawing.Point(185, 0);
            this.radioButtonFalse.Name = "radioButtonFalse";
            this.radioButtonFalse.Size = new System.Drawing.Size(51, 19);
            this.radioButtonFalse.TabIndex = 2;
            this.radioButtonFalse.TabStop = true;
            this.radioButtonFalse.Text = "False";
            this.radioButtonFalse.UseVisualStyleBackColor = true;
            // 
            // radioButtonTrue
            // 
            this.radioButtonTrue.AutoSize = true;
            this.radioButtonTrue.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radioButtonTrue.Location = new System.Drawing.Point(135, 0);
            this.radioButtonTrue.Name = "radioButtonTrue";
            this.radioButtonTrue.Size = new System.Drawing.Size(49, 19);
            this.radioButtonTrue.TabIndex = 1;
            this.radioButtonTrue.Text = "True";
            this.radioButtonTrue.UseVisualStyleBackColor = true;
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.radLabel1.Location = new System.Drawing.Point(10, 0);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(126, 19);
            this.radLabel1.TabIndex = 3;
            this.radLabel1.Text = "AutoAdd Prefix/Suffix:";
            // 
            // label1
            // 
            this.label1.AutoSize = false;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(575, 46);
            this.label1.TabIndex = 0;
            this.label1.Text = "Packages:";
            this.label1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // topInfoPanel
            // 
            this.topInfoPanel.Controls.Add(this.label1);
            this.topInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topInfoPanel.Location = new System.Drawing.Point(15, 0);
            this.topInfoPanel.Name = "topInfoPanel";
            this.topInfoPanel.Size = new System.Drawing.Size(575, 46);
            this.topInfoPanel.TabIndex = 1;
            // 
            // amDataGridViewWithoutOrderButtons1
            // 
            this.amDataGridViewWithoutOrderButtons1.BackColor = System.Drawing.Color.White;
            this.amDataGridViewWithoutOrderButtons1.DataSource = null;
            this.amDataGridViewWithoutOrderButtons1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.amDataGridViewWithoutOrderButtons1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.amDataGridViewWithoutOrderButtons1.Location = new System.Drawing.Point(15, 46);
            this.amDataGridViewWithoutOrderButtons1.Name = "amDataGridViewWithoutOrderButtons1";
            this.amDataGridViewWithoutOrderButtons1.RemoveLabelCount = 0;
            this.amDataGridViewWithoutOrderButtons1.Size = new System.Drawing.Size(575, 400);
            this.amDataGridViewWithoutOrderButtons1.TabIndex = 0;
            this.amDataGridViewWithoutOrderButtons1.EnableCodedUiForDataGrid = true;
            // 
            // UserTargetedLayerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.amDataGridViewWithoutOrderButtons1);
            this.Controls.Add(this.topInfoPanel);
            this.Controls.Add(this.bottomInfoPanel);
            this.Name = "UserTargetedLayerView";
            this.Padding = new System.Windows.Forms.Padding(15, 0, 15, 5);
            this.Size = new System.Drawing.Size(605, 491);
            this.bottomInfoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.securityGroupPanel)).EndInit();
            this.securityGroupPanel.ResumeLayout(false);
            this.securityGroupPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroupValueTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroupLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoAddPanel)).EndInit();
            this.autoAddPanel.ResumeLayout(false);
            this.autoAddPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topInfoPanel)).EndInit();
            this.topInfoPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
