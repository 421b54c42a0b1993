/*
 * A user control that pairs a multi-select Telerik list view with a top bar of Add and Remove
 * buttons, a label showing how many items were removed, and a right-click menu offering the same
 * two commands. The buttons and menu items do no list work themselves: they only raise the public
 * ButtonAddClick and ButtonRemoveClick events, and the owner does the actual adding and removing.
 * Each selection, binding or initialization event on the list recomputes whether Remove is
 * enabled. The context menu is built in the list view's Initialized handler, and Dispose detaches
 * the handlers before releasing the child controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls.Primitives;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Implements IDisposable explicitly on top of the Dispose(bool) override inherited from
    /// UserControl, so both paths share one cleanup routine.
    /// </summary>
    public class AMListView : UserControl, IDisposable
    {
        /// <summary>
        /// Count of removed items RadLabel's value
        /// </summary>
        private int removedItemCount = 0;
        /// <summary>
        /// RadContextMenu which shows up when we right click on RadListView
        /// </summary>
        private RadContextMenu contextMenu;
        /// <summary>
        /// False if not disposed
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// For disposing
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// RadPanel for RadButtons
        /// </summary>
        private RadPanel radPanelButtons;
        /// <summary>
        /// Actual view of this object
        /// </summary>
        private RadListView listView;
        /// <summary>
        /// Button for adding items to our list view
        /// </summary>
        private RadButton buttonAdd;
        /// <summary>
        /// Button for removing items from our list view
        /// </summary>
        private RadButton buttonRemove;
        /// <summary>
        /// ToolTip for showing helpful messages on buttons
        /// </summary>
        private ToolTip toolTip;
        /// <summary>
        /// RadLabel which shows how many items have been removed from list view
        /// </summary>
        private RadLabel removedItemsLabel;

        /// <summary>
        /// RadListView of this object
        /// </summary>
        public RadListView ListViewControl { get { return listView; } }

        /// <summary>
        /// Passes straight through to the Add button's caption; the context menu item keeps its own
        /// fixed "Add" text.
        /// </summary>
        [Category("Behavior")]
        public string ButtonAddText
        {
            get { return buttonAdd.Text; }
            set { buttonAdd.Text = value; }
        }

        /// <summary>
        /// Stored in the shared ToolTip component, which keeps text per control; reading returns
        /// whatever was last set for the Add button.
        /// </summary>
        public string ButtonAddTooltip
        {
            get { return toolTip.GetToolTip(buttonAdd); }
            set { toolTip.SetToolTip(buttonAdd, value); }
        }

        /// <summary>
        /// Gets or sets the count of removed items
        /// </summary>
        public int RemoveLabelCount
        {
            get { return removedItemCount; }
            // Label and count are updated together: a value of 3 shows "Removed items: 3", while 0
            // or a negative value blanks the label but is still stored and returned by the getter.
            set
            {
                removedItemsLabel.Text = value > 0 ? String.Format("Removed items: {0}", value) : "";
                removedItemCount = value;
            }
        }

        [Category("Behavior")]
        public string ButtonRemoveText
        {
            get { return buttonRemove.Text; }
            set { buttonRemove.Text = value; }
        }
        public string ButtonRemoveTooltip
        {
            get { return toolTip.GetToolTip(buttonRemove); }
            set { toolTip.SetToolTip(buttonRemove, value); }
        }

        [Browsable(true)]
        [Category("Action")]
        public event EventHandler ButtonAddClick;
        /// <summary>
        /// Public so the owner can raise the event itself; with no subscribers the call does
        /// nothing. Both the Add button and the Add menu item end up here.
        /// </summary>
        public void OnButtonAddClick(EventArgs e)
        {
            if (ButtonAddClick != null)
            {
                ButtonAddClick(this, e);
            }
        }

        [Browsable(true)]
        [Category("Action")]
        public event EventHandler ButtonRemoveClick;
        /// <summary>
        /// Same pattern as OnButtonAddClick, reached from the Remove button and the Remove menu
        /// item.
        /// </summary>
        public void OnButtonRemoveClick(EventArgs e)
        {
            if (ButtonRemoveClick != null)
            {
                ButtonRemoveClick(this, e);
            }
        }

        public AMListView()
        {
            InitializeComponent();
        }

        #region ContextMenu

        /// <summary>
        /// Item order matters: UpdateButtonsState finds the Remove item at index 1, so Add must be
        /// added first. Both items reuse the button click handlers, so the menu raises the same
        /// events as the buttons.
        /// </summary>
        private void CreateContextMenu()
        {
            contextMenu = new RadContextMenu();
            RadMenuItem itemAdd = new RadMenuItem("Add");
            itemAdd.Image = Resources.add;
            itemAdd.Click += AMListViewButtonAddClick;
            RadMenuItem itemRemove = new RadMenuItem("Remove");
            itemRemove.Image = Resources.remove;
            itemRemove.Click += AMListViewButtonRemoveClick;

            contextMenu.Items.Add(itemAdd);
            contextMenu.Items.Add(itemRemove);
        }
        #endregion

        #region Events

        # region Buttons

        /// <summary>
        /// Updates the enabled state of the remove button and menu item
        /// </summary>
        private void UpdateButtonsState()
        {
            // One selected item is enough to enable Remove; with none, both the button and the
            // menu item are disabled. Add is never disabled here.
            buttonRemove.Enabled = contextMenu.Items[1].Enabled = listView.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Processes Click event on buttonAdd button
        /// </summary>
        private void AMListViewButtonAddClick(object sender, EventArgs e)
        {
            OnButtonAddClick(e);
        }

        /// <summary>
        /// Processes Click event on buttonRemove button
        /// </summary>
        private void AMListViewButtonRemoveClick(object sender, EventArgs e)
        {
            OnButtonRemoveClick(e);
        }

        #endregion

        # region ListView

        /// <summary>
        /// Processes SelectedItemChanged event on listView
        /// </summary>
        private void ListViewSelectedItemChanged(object sender, EventArgs e)
        {
            UpdateButtonsState();
        }

        /// <summary>
        /// Processes BindingCompleted event on listView
        /// </summary>
        private void ListViewBindingCompleted(object sender, EventArgs e)
        {
            UpdateButtonsState();
        }

        /// <summary>
        /// Processes Initialized event on listView
        /// </summary>
        private void ListViewInitialized(object sender, EventArgs e)
        {
            // The menu must exist before UpdateButtonsState runs, since that method indexes into
            // its items.
            CreateContextMenu();
            UpdateButtonsState();
        }

        /// <summary>
        /// Processes SelectedItemsChanged event on listView
        /// </summary>
        private void ListViewSelectedItemsChanged(object sender, EventArgs e)
        {
            UpdateButtonsState();
        }

        /// <summary>
        /// Processes MouseDown event on listView
        /// </summary>
        private void ListViewMouseDown(object sender, MouseEventArgs e)
        {
            if (sender != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // A left click on the list's background element, rather than on an item,
                    // clears both the selection and the current item.
                    if (listView.ElementTree.GetElementAtPoint(e.Location) is BaseListViewElement)
                    {
                        listView.SelectedItems.Clear();
                        listView.CurrentItem = null;
                    }
                }
            }
            // A right click on an item makes that item the selected one before the menu opens, so
            // a Remove chosen from the menu acts on it; a right click on empty space clears the
            // selection first and still shows the menu.
            if (e.Button == MouseButtons.Right)
            {
                BaseListViewVisualItem item = (listView.ElementTree.GetElementAtPoint(e.Location)) as BaseListViewVisualItem;
                if (item != null)
                {
                    listView.SelectedItem = item.Data;
                    contextMenu.Show(listView, e.X, e.Y);
                }
                else
                {
                    listView.SelectedItems.Clear();
                    listView.CurrentItem = null;
                    contextMenu.Show(listView, e.X, e.Y);
                }
            }
        }


        #endregion

        #endregion

        #region IDispose

        /// <summary>
        /// Explicit implementation, so disposing through the interface also suppresses the
        /// finalizer.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~AMListView()
        {
            // The finalizer passes false, so only the base cleanup runs and no child control or
            // handler is touched.
            Dispose(false);
        }
        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated calls skip the unhooking and disposal after the first run.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Detaches each handler wired in InitializeComponent and clears the menu
                    // items, whose click handlers point back at this control.
                    buttonRemove.Click -= AMListViewButtonRemoveClick;
                    buttonAdd.Click -= AMListViewButtonAddClick;
                    contextMenu.Items.Clear();
                    listView.BindingCompleted -= ListViewBindingCompleted;
                    listView.SelectedItemsChanged -= ListViewSelectedItemsChanged;
                    listView.SelectedItemChanged -= ListViewSelectedItemChanged;
                    listView.Initialized -= ListViewInitialized;
                    listView.MouseDown -= ListViewMouseDown;
                    listView.Dispose();
                    // Runs only when disposing is true, not on the finalizer path.
                    BraviDor.UI.Entities.DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }

                base.Dispose(disposing);
            }

            this.disposed = true;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The ToolTip is created with the components container, so the components.Dispose call in
        /// Dispose releases it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radPanelButtons = new Telerik.WinControls.UI.RadPanel();
            this.removedItemsLabel = new Telerik.WinControls.UI.RadLabel();
            this.buttonRemove = new Telerik.WinControls.UI.RadButton();
            this.buttonAdd = new Telerik.WinControls.UI.RadButton();
            this.listView = new Telerik.WinControls.UI.RadListView();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.radPanelButtons)).BeginInit();
            this.radPanelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.removedItemsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listView)).BeginInit();
            this.SuspendLayout();
            // 
            // radPanelButtons
            // 
            this.radPanelButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.radPanelButtons.Controls.Add(this.removedItemsLabel);
            this.radPanelButtons.Controls.Add(this.buttonRemove);
            this.radPanelButtons.Controls.Add(this.buttonAdd);
            this.radPanelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.radPanelButtons.Location = new System.Drawing.Point(0, 0);
            this.radPanelButtons.Name = "radPanelButtons";
            this.radPanelButtons.Size = new System.Drawing.Size(491, 22);
            this.radPanelButtons.TabIndex = 0;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelButtons.GetChildAt(0).GetChildAt(1))).BoxStyle = Telerik.WinControls.BorderBoxStyle.FourBorders;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelButtons.GetChildAt(0).GetChildAt(1))).BottomWidth = 0F;
            // 
            // removedItemsLabel
            // 
            this.removedItemsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.removedItemsLabel.Location = new System.Drawing.Point(156, 4);
            this.removedItemsLabel.Name = "removedItemsLabel";
            this.removedItemsLabel.Size = new System.Drawing.Size(2, 2);
            this.removedItemsLabel.TabIndex = 0;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonRemove.Location = new System.Drawing.Point(75, 0);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 22);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.AMListViewButtonRemoveClick);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAdd.Location = new System.Drawing.Point(0, 0);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 22);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.AMListViewButtonAddClick);
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.EnableLassoSelection = true;
            this.listView.Location = new System.Drawing.Point(0, 22);
            this.listView.MultiSelect = true;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(491, 405);
            this.listView.TabIndex = 1;
            this.listView.BindingCompleted += new System.EventHandler(this.ListViewBindingCompleted);
            this.listView.SelectedItemsChanged += new System.EventHandler(this.ListViewSelectedItemsChanged);
            this.listView.SelectedItemChanged += new System.EventHandler(this.ListViewSelectedItemChanged);
            this.listView.Initialized += new System.EventHandler(this.ListViewInitialized);
            this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListViewMouseDown);
            // 
            // AMListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.radPanelButtons);
            this.Name = "AMListView";
            this.Size = new System.Drawing.Size(491, 427);
            ((System.ComponentModel.ISupportInitialize)(this.radPanelButtons)).EndInit();
            this.radPanelButtons.ResumeLayout(false);
            this.radPanelButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.removedItemsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
