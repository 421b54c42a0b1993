/*
 * A grid control that adds move-to-top, move-up, move-down and move-to-bottom buttons to its base
 * grid, along with a right-click context menu that mirrors add, remove, replace and the four move
 * actions. The buttons, wired in the designer, and the menu items share the same private click
 * handlers. Each handler raises a public event and then recomputes which actions are enabled.
 * UpdateButtonsState alone decides that enablement; it runs on construction, after data binding,
 * when the menu opens and after every action. The menu is built after the first state update, and
 * its item positions must match what UpdateButtonsState indexes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls
{
    public partial class AMDataGridView : AMDataGridViewWithoutOrderButtons, IDisposable
    {
        /// <summary>
        /// Built once by CreateContextMenu and then reused. UpdateButtonsState addresses its items
        /// by position: index 0 is Add, and 1 to 6 are Remove, Replace, Move Top, Move Up, Move
        /// Down and Move Bottom.
        /// </summary>
        private RadContextMenu _contextMenu;
        /// <summary>
        /// Set by Dispose so that a second call skips the cleanup.
        /// </summary>
        private bool _disposed;

        #region Properties

        /// <summary>
        /// The text is held by the shared toolTip component, not by a field, so the getter returns
        /// whatever was last set for that button.
        /// </summary>
        [Browsable(true), Category("Tooltips")]
        public string ButtonAddTooltip
        {
            get => toolTip.GetToolTip(buttonAdd);
            set => toolTip.SetToolTip(buttonAdd, value);
        }

        [Browsable(true), Category("Tooltips")]
        public string ButtonRemoveTooltip
        {
            get => toolTip.GetToolTip(buttonRemove);
            set => toolTip.SetToolTip(buttonRemove, value);
        }

        [Browsable(true), Category("Tooltips")]
        public string ButtonReplaceTooltip
        {
            get => toolTip.GetToolTip(buttonReplace);
            set => toolTip.SetToolTip(buttonReplace, value);
        }

        [Browsable(true), Category("Tooltips")]
        public string ButtonMoveUpTooltip
        {
            get => toolTip.GetToolTip(buttonMoveUp);
            set => toolTip.SetToolTip(buttonMoveUp, value);
        }

        [Browsable(true), Category("Tooltips")]
        public string ButtonMoveDownTooltip
        {
            get => toolTip.GetToolTip(buttonMoveDown);
            set => toolTip.SetToolTip(buttonMoveDown, value);
        }

        [Browsable(true), Category("Tooltips")]
        public string ButtonMoveToTopTooltip
        {
            get => toolTip.GetToolTip(buttonMoveTop);
            set => toolTip.SetToolTip(buttonMoveTop, value);
        }

        [Browsable(true), Category("Tooltips")]
        public string ButtonMoveToBottomTooltip
        {
            get => toolTip.GetToolTip(buttonMoveBottom);
            set => toolTip.SetToolTip(buttonMoveBottom, value);
        }
        #endregion

        /// <summary>
        /// The move events are raised both from the side buttons and from the context menu items.
        /// This control moves no rows itself; it only re-evaluates button state after the event
        /// returns.
        /// </summary>
        [Browsable(true), Category("Action")]
        public event EventHandler ButtonMoveToTopClick;

        public void OnButtonMoveToTopClick(EventArgs e) => ButtonMoveToTopClick?.Invoke(this, e);

        [Browsable(true), Category("Action")]
        public event EventHandler ButtonMoveToBottomClick;

        public void OnButtonMoveToBottomClick(EventArgs e) => ButtonMoveToBottomClick?.Invoke(this, e);

        [Browsable(true), Category("Action")]
        public event EventHandler ButtonMoveUpClick;

        public void OnButtonMoveUpClick(EventArgs e) => ButtonMoveUpClick?.Invoke(this, e);

        [Browsable(true), Category("Action")]
        public event EventHandler ButtonMoveDownClick;

        public void OnButtonMoveDownClick(EventArgs e) => ButtonMoveDownClick?.Invoke(this, e);

        #region Constructor/Destructor

        /// <summary>
        /// Handlers are attached before the first UpdateButtonsState call. That call runs while
        /// _contextMenu is still null, which only the empty-selection branch tolerates.
        /// </summary>
        public AMDataGridView()
        {
            InitializeComponent();            
            dataGridView.ContextMenuOpening += DataGridViewContextMenuOpening;
            dataGridView.DataBindingComplete += DataGridViewDataBindingComplete;
            dataGridView.MouseUp += DataGridViewMouseUp;
            UpdateButtonsState();
            CreateContextMenu();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Items are added in a fixed order that the index-based code in UpdateButtonsState depends
        /// on, so inserting or reordering items shifts those indices. Each item reuses the handler
        /// of its matching button.
        /// </summary>
        private void CreateContextMenu()
        {
            _contextMenu = new RadContextMenu();
            RadMenuItem addMenu = new RadMenuItem("Add") { Image = Resources.add };
            addMenu.Click += DataGridViewButtonAddClick;
            RadMenuItem removeMenu = new RadMenuItem("Remove") { Image = Resources.remove };
            removeMenu.Click += DataGridViewButtonRemoveClick;
            RadMenuItem replaceMenu = new RadMenuItem("Replace") { Image = Resources.change_type };
            replaceMenu.Click += DataGridViewButtonReplaceClick;
            RadMenuItem moveTop = new RadMenuItem("Move Top") { Image = Resources.DoubleAngleUp };
            moveTop.Click += DataGridViewButtonMoveTopClick;
            RadMenuItem moveUp = new RadMenuItem("Move Up") { Image = Resources.angleUp };
            moveUp.Click += DataGridViewButtonMoveUpClick;
            RadMenuItem moveDown = new RadMenuItem("Move Down") { Image = Resources.angleDown };
            moveDown.Click += DataGridViewButtonMoveDownClick;
            RadMenuItem moveBottom = new RadMenuItem("Move Bottom") { Image = Resources.DoubleAngleDown };
            moveBottom.Click += DataGridViewButtonMoveBottomClick;

            _contextMenu.Items.Add(addMenu);
            _contextMenu.Items.Add(removeMenu);
            _contextMenu.Items.Add(replaceMenu);
            _contextMenu.Items.Add(moveTop);
            _contextMenu.Items.Add(moveUp);
            _contextMenu.Items.Add(moveDown);
            _contextMenu.Items.Add(moveBottom);
        }

        /// <summary>
        /// Raises the add event, then refreshes enablement because the event's handlers may have
        /// changed the rows or the selection.
        /// </summary>
        private void DataGridViewButtonAddClick(object sender, EventArgs e)
        {
            OnButtonAddClick(e);
            UpdateButtonsState();
        }

        private void DataGridViewButtonRemoveClick(object sender, EventArgs e)
        {
            OnButtonRemoveClick(e);
            UpdateButtonsState();
        }

        private void DataGridViewButtonReplaceClick(object sender, EventArgs e)
        {
            OnButtonReplaceClick(e);
            UpdateButtonsState();
        }

        private void DataGridViewButtonMoveTopClick(object sender, EventArgs e)
        {
            OnButtonMoveToTopClick(e);
            UpdateButtonsState();
        }

        private void DataGridViewButtonMoveUpClick(object sender, EventArgs e)
        {
            OnButtonMoveUpClick(e);
            UpdateButtonsState();
        }

        private void DataGridViewButtonMoveDownClick(object sender, EventArgs e)
        {
            OnButtonMoveDownClick(e);
            UpdateButtonsState();
        }

        private void DataGridViewButtonMoveBottomClick(object sender, EventArgs e)
        {
            OnButtonMoveToBottomClick(e);
            UpdateButtonsState();
        }

        /// <summary>
        /// Move Top and Move Up are disabled when any selected row is the first row, and Move Down
        /// and Move Bottom when any selected row is the last. For example, with 3 rows and row
        /// index 2 selected, RowCount - 1 is 2, so only the two downward moves are turned off.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // With nothing selected, the buttons and, once it exists, the matching menu items are
            // disabled. This lets the constructor call this method before the context menu has
            // been created.
            if (dataGridView.SelectedRows.Count == 0)
            {
                buttonRemove.Enabled = false;
                buttonMoveTop.Enabled = false;
                buttonMoveUp.Enabled = false;
                buttonMoveDown.Enabled = false;
                buttonMoveBottom.Enabled = false;
                buttonReplace.Enabled = false;
                if (_contextMenu != null)
                {
                    // Indices 1 to 6 skip Add at index 0, which stays enabled with no selection.
                    for (int i = 1; i <= 6; i++)
                    {
                        _contextMenu.Items[i].Enabled = false;
                    }
                }
            }
            else
            {
                // Each chained assignment gives the button and its menu item the same value.
                buttonRemove.Enabled = _contextMenu.Items[1].Enabled = true;
                buttonReplace.Enabled = _contextMenu.Items[2].Enabled = true;
                buttonMoveTop.Enabled = _contextMenu.Items[3].Enabled = dataGridView.SelectedRows.All(row => row.Index != 0);
                buttonMoveUp.Enabled = _contextMenu.Items[4].Enabled = dataGridView.SelectedRows.All(row => row.Index != 0);
                buttonMoveDown.Enabled = _contextMenu.Items[5].Enabled = dataGridView.SelectedRows.All(row => row.Index != dataGridView.RowCount - 1);
                buttonMoveBottom.Enabled = _contextMenu.Items[6].Enabled = dataGridView.SelectedRows.All(row => row.Index != dataGridView.RowCount - 1);
            }
        }

        /// <summary>
        /// Recomputes button and menu enablement from the current selection.
        /// </summary>
        private void DataGridViewSelectionChanged(object sender, EventArgs e)
        {
            UpdateButtonsState();
        }

        /// <summary>
        /// A click whose hit element is exactly a GridTableElement clears both the selection and
        /// the current row. The comparison is on the exact type, so derived element types do not
        /// match.
        /// </summary>
        private void DataGridViewMouseUp(object sender, MouseEventArgs e)
        {
            if (sender is not null)
            {
                RadElement element = dataGridView.ElementTree.GetElementAtPoint(e.Location);

                if (element is not null && element.GetType() == typeof(GridTableElement))
                {
                    dataGridView.ClearSelection();
                    dataGridView.CurrentRow = null;

                    // A right-click there leaves only the item whose text is "Add" enabled and
                    // opens the menu at the cursor. Renaming that item would disable it here too.
                    if (e.Button == MouseButtons.Right)
                    {
                        _contextMenu.Items.Where(itm => itm.Text != "Add").ToList().ForEach(itm => itm.Enabled = false);
                        _contextMenu.Show(dataGridView, e.X, e.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Rebinding can change the row count and the selection, so enablement is recomputed.
        /// </summary>
        private void DataGridViewDataBindingComplete(object sender, GridViewBindingCompleteEventArgs e)
        {
            UpdateButtonsState();
        }

        /// <summary>
        /// Sorting and row reordering are switched on only around this programmatic sort.
        /// Afterwards both are set to false whatever their earlier values were, and the template
        /// and grid are then refreshed.
        /// </summary>
        public void Sort(GridViewColumn column, RadSortOrder direction)
        {
            dataGridView.MasterTemplate.AllowRowReorder = true;
            column.AllowSort = true;
            column.Sort(direction, false);
            column.AllowSort = false;
            dataGridView.MasterTemplate.AllowRowReorder = false;
            dataGridView.MasterTemplate.Refresh();
            dataGridView.Refresh();
        }

        /// <summary>
        /// Brings item enablement up to date, then substitutes this control's drop-down for the
        /// grid's own context menu.
        /// </summary>
        private void DataGridViewContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            UpdateButtonsState();
            e.ContextMenu = _contextMenu.DropDown;
        }
        #endregion Methods

        #region IDisposable Support

        /// <summary>
        /// Routes to Dispose(true) and suppresses the finalizer, which would otherwise call
        /// Dispose(false).
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reaches only the base cleanup through Dispose(false); managed members are left alone on
        /// this path.
        /// </summary>
        ~AMDataGridView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Managed cleanup runs once, and only when disposing is true. Handlers are detached, menu
        /// items cleared, and the grid's rows and data source emptied before the grid is disposed.
        /// The child controls and the designer components are disposed after that.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    dataGridView.SelectionChanged -= DataGridViewSelectionChanged;
                    _contextMenu.Items.Clear();
                    dataGridView.ContextMenuOpening -= DataGridViewContextMenuOpening;
                    dataGridView.DataBindingComplete -= DataGridViewDataBindingComplete;
                    dataGridView.MouseUp -= DataGridViewMouseUp;
                    buttonMoveBottom.Click -= DataGridViewButtonMoveBottomClick;
                    buttonMoveDown.Click -= DataGridViewButtonMoveDownClick;
                    buttonMoveUp.Click -= DataGridViewButtonMoveUpClick;
                    buttonMoveTop.Click -= DataGridViewButtonMoveTopClick;
                    dataGridView.Rows.Clear();
                    dataGridView.DataSource = null;
                    dataGridView.Dispose();
                    DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);

                    components?.Dispose();
                }

                base.Dispose(disposing);
            }
            // Set outside the guard, so it is true after any call, including one made from the
            // finalizer.
            _disposed = true;
        }

        #endregion IDisposable Support

    }
}
