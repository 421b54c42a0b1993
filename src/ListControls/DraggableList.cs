/*
 * Shows an ordered list of collections in a three-column details view (order number, name,
 * deployment mode) and lets the user renumber them by dragging rows or with the up and down
 * buttons. Each row's Tag holds its data object, and every move writes the new order number both
 * to the Index cell and to that object's OrderNumber, so the two stay equal. Rows may share an
 * order number. The one-step moves renumber the neighbouring group as a whole, and a row leaving a
 * shared group takes a number for itself. Data cells of the third column are replaced by a
 * drop-down cell that reads and writes the row object's deployment order. Placeholder rows fill
 * the list until SetData replaces them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace BraviDor.UI.Controls.ListControls
{
    public class DraggableList : UserControl
    {
        /// <summary>
        /// Tag type of the placeholder rows; it carries only a deployment order and is not a
        /// UiCollection, so the drag and move handlers return early when the moved row carries it.
        /// </summary>
        private class DummyDeploymentOrderItem : IDeploymentOrder
        {
            public ComputerDeploymentOrder DeploymentOrder { get; set; }
        }

        /// <summary>
        /// Detail cell that hosts a drop-down of friendly deployment-mode names. The list position
        /// is treated as the ComputerDeploymentOrder integer value, both when Synchronize shows a
        /// row's value and when DeploymentDropDownCellIndexChanged writes a choice back.
        /// </summary>
        private class DropDownDeploymentDataCellElement : DetailListViewDataCellElement
        {
            private RadDropDownListElement _dropdown;

            public DropDownDeploymentDataCellElement(DetailListViewVisualItem owner,
                ListViewDetailColumn column) : base(owner, column)
            {
            }

            /// <summary>
            /// Null when the row's Tag does not implement IDeploymentOrder; Synchronize and
            /// DeploymentDropDownCellIndexChanged dereference it, so every row shown in the
            /// deployment column needs such a Tag.
            /// </summary>
            public IDeploymentOrder DeploymentOrderItem => Row.Tag as IDeploymentOrder;

            protected override void CreateChildElements()
            {
                base.CreateChildElements();
                _dropdown = new RadDropDownListElement();
                _dropdown.DataSource = ComputerDeploymentOrderExtensions.GetFriendlyNames();
                // DropDownList style limits input to the listed names, so every selected index
                // maps to a list entry.
                _dropdown.DropDownStyle = RadDropDownStyle.DropDownList;

                _dropdown.SelectedIndexChanged += DropdownSelectedIndexChanged;

                Children.Add(_dropdown);
            }

            private void DropdownSelectedIndexChanged(object sender, PositionChangedEventArgs e)
            {
                // Re-raises the change with this cell as sender, so the control's handler can
                // reach the row object through DeploymentOrderItem.
                IndexChanged.Invoke(this, e);
            }

            public event PositionChangedEventHandler IndexChanged;

            /// <summary>
            /// Reports the base detail cell type so theme styles for ordinary data cells also apply
            /// to this cell.
            /// </summary>
            protected override Type ThemeEffectiveType => typeof(DetailListViewDataCellElement);

            public override void Synchronize()
            {
                base.Synchronize();


                // With no row attached there is no Tag to read, and the drop-down keeps its
                // previous selection.
                if (Row == null) return;



                // Casts the enum to its integer to pick the matching friendly name.
                _dropdown.SelectedIndex = (int) DeploymentOrderItem.DeploymentOrder;
                // Blanks the cell text so the value stored in the item's third column does not
                // draw behind the drop-down.
                Text = "";
            }
        }

        /// <summary>
        /// SetData and RadListViewOnCellCreating address these columns by position 0, 1, 2, which
        /// relies on the Add order in the constructor.
        /// </summary>
        private const string IndexColumnName = "Index";
        private const string NameColumnName = "Name";
        private const string DeploymentColumnName = "Deployment";
        private const string DeploymentColumnHeaderText = "Computer deployment mode";

        public DraggableList()
        {
            InitializeComponent();

            radListView1.CellCreating += RadListViewOnCellCreating;

            radListView1.AllowDragDrop = true;
            radListView1.FullRowSelect = true;
            radListView1.AllowColumnReorder = false;
            radListView1.AllowEdit = false;
            radListView1.AllowRemove = false;

            // Clears what the designer set so that exactly these three columns exist, in this
            // order.
            radListView1.Columns.Clear();
            radListView1.Items.Clear();
            radListView1.Columns.Add(IndexColumnName);
            radListView1.Columns.Add(NameColumnName);
            radListView1.Columns.Add(DeploymentColumnName);

            radListView1.Columns[IndexColumnName].Width = 50;
            radListView1.Columns[NameColumnName].Width = 250;
            radListView1.Columns[DeploymentColumnName].Width = 350;


            radListView1.Columns[DeploymentColumnName].HeaderText = DeploymentColumnHeaderText;

            // Placeholders stay until SetData is called with a non-empty list.
            FillUpWithDummyItems();

            // The preview handlers let this control decide drops itself instead of the list view's
            // default reordering.
            radListView1.ListViewElement.DragDropService.PreviewDragDrop += DragDropService_PreviewDragDrop;
            radListView1.ListViewElement.DragDropService.PreviewDragOver += DragDropService_PreviewDragOver;

            moveUpButton.Click += MoveUpButtonOnClick;
            moveDownButton.Click += MoveDownButtonOnClick;
        }

        /// <summary>
        /// BeginUpdate and EndUpdate batch the six additions into one refresh.
        /// </summary>
        private void FillUpWithDummyItems()
        {
            radListView1.BeginUpdate();
            var item1 = new ListViewDataItem("ListViewItem 1");
            var item2 = new ListViewDataItem("ListViewItem 2");
            var item3 = new ListViewDataItem("ListViewItem 3");
            var item4 = new ListViewDataItem("ListViewItem 4");
            var item5 = new ListViewDataItem("ListViewItem 5");
            var item6 = new ListViewDataItem("ListViewItem 6");

            item1[NameColumnName] = "ListViewItem 1";
            item1.Tag = new DummyDeploymentOrderItem {DeploymentOrder = ComputerDeploymentOrder.Last};
            item2[NameColumnName] = "ListViewItem 2";
            item2.Tag = new DummyDeploymentOrderItem {DeploymentOrder = ComputerDeploymentOrder.First};
            item3[NameColumnName] = "ListViewItem 3";
            item3.Tag = new DummyDeploymentOrderItem {DeploymentOrder = ComputerDeploymentOrder.Last};
            item4[NameColumnName] = "ListViewItem 4";
            item4.Tag = new DummyDeploymentOrderItem {DeploymentOrder = ComputerDeploymentOrder.Any};
            item5[NameColumnName] = "ListViewItem 5";
            item5.Tag = new DummyDeploymentOrderItem {DeploymentOrder = ComputerDeploymentOrder.First};
            item6[NameColumnName] = "ListViewItem 6";
            item6.Tag = new DummyDeploymentOrderItem {DeploymentOrder = ComputerDeploymentOrder.Any};
            radListView1.Items.AddRange(item1, item2, item3, item4, item5, item6);
            radListView1.EndUpdate();
        }

        /// <summary>
        /// Replaces all rows with one per collection, in list order, and writes order numbers back
        /// into the collection objects. If every number is 0 they become 1 to n; otherwise only the
        /// zeros get numbers above the current maximum, so 2, 0, 5, 0 becomes 2, 6, 5, 7.
        /// </summary>
        public void SetData(List<UiCollection> collections)
        {
            // An empty list returns before the clear, so the existing rows stay.
            if (!collections.Any()) return;
            var index = 1;
            var allZero = collections.All(c => c.OrderNumber == 0);
            var anyZero = collections.Any(c => c.OrderNumber == 0);
            var maxNumber = collections.Select(c => c.OrderNumber).Max();
            radListView1.BeginUpdate();
            radListView1.Items.Clear();
            foreach (var collection in collections)
            {
                var dataItem = new ListViewDataItem();
                radListView1.Items.Add(dataItem);
                if (allZero)
                {
                    collection.OrderNumber = index;
                    index++;
                }
                else if (anyZero && collection.OrderNumber == 0)
                {
                    collection.OrderNumber = ++maxNumber;
                }
                dataItem[0] = collection.OrderNumber;
                dataItem[1] = collection.Name;
                dataItem[2] = collection.DeploymentOrder;
                // The Tag is the caller's collection object itself, so later renumbering changes
                // that object.
                dataItem.Tag = collection;
            }

            radListView1.EndUpdate();
        }

        /// <summary>
        /// Swaps the default data cell of the third column for a drop-down cell; header cells keep
        /// the default.
        /// </summary>
        private void RadListViewOnCellCreating(object sender, ListViewCellElementCreatingEventArgs e)
        {
            if (radListView1.Columns.Count > 2 && e.CellElement.Data == radListView1.Columns[2] &&
                !(e.CellElement is DetailListViewHeaderCellElement))
            {
                // The replacement cell's constructor needs the owning visual row, which the
                // default cell holds only in the non-public field "row", so it is read by
                // reflection. If the field is not found, the default cell is kept.
                var rowInfo = typeof(DetailListViewDataCellElement)
                    .GetField("row", System.Reflection.BindingFlags.NonPublic |
                                     System.Reflection.BindingFlags.Instance);
                if (rowInfo != null)
                {
                    var myTextBoxWithButton
                        = new DropDownDeploymentDataCellElement(
                            (DetailListViewVisualItem) rowInfo.GetValue(e.CellElement),
                            e.CellElement.Data);
                    myTextBoxWithButton.IndexChanged += DeploymentDropDownCellIndexChanged;
                    e.CellElement = myTextBoxWithButton;
                }
            }
        }

        private void DeploymentDropDownCellIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (!(sender is DropDownDeploymentDataCellElement cell)) return;

            // The position is cast straight to ComputerDeploymentOrder and stored on the row's
            // object; the Deployment cell value set by SetData is left as it was.
            var deploymentOrder = (ComputerDeploymentOrder) e.Position;
            cell.DeploymentOrderItem.DeploymentOrder = deploymentOrder;
        }

        private void MoveDownButtonOnClick(object sender, EventArgs eventArgs)
        {
            MoveSelectedCollectionOneLevelDown();
        }

        private void MoveUpButtonOnClick(object sender, EventArgs eventArgs)
        {
            MoveSelectedCollectionOneLevelUp();
        }

        /// <summary>
        /// Marks every drop handled so the list view does not reorder by itself, then renumbers and
        /// moves the dragged row, which takes the target row's number. A difference of exactly one
        /// goes through the button logic, which acts on the selected row.
        /// </summary>
        private void DragDropService_PreviewDragDrop(object sender, RadDropEventArgs e)
        {
            e.Handled = true;
            var targetItem = e.HitTarget as DetailListViewDataCellElement;
            if (!(e.DragInstance is DetailListViewVisualItem item)) return;
            if (!(item.Data.Tag is UiCollection)) return;

            var sourceIndex = radListView1.Items.IndexOf(item.Data);
            var targetIndex = -1;
            var newOrderNumber = -1;
            var currentOrderNumber = ((UiCollection)item.Data.Tag).OrderNumber;
            var maxOrder = radListView1.Items.Select(i => ((UiCollection) i.Tag).OrderNumber).Max();
            // The drop target is the row that owns the hit cell. A drop outside any row goes to the
            // end with the highest order number.
            if (targetItem == null || radListView1.Items.IndexOf(targetItem.Row) < 0)
            {
                targetIndex = radListView1.Items.Count - 1;
                newOrderNumber = maxOrder;
            }
            else
            {
                targetIndex = radListView1.Items.IndexOf(targetItem.Row);
                var targetDataItem = targetItem.Row;
                newOrderNumber = ((UiCollection) targetDataItem.Tag).OrderNumber;
            }

            // A drop onto a row of the same group changes nothing, and since the drop is already
            // handled, the row stays where it was.
            if (currentOrderNumber == newOrderNumber) 
                return;

            // A row that shares its number leaves its group in place, so no other row is renumbered.
            var groupShared = radListView1.Items.Count(i => ((UiCollection) i.Tag).OrderNumber == currentOrderNumber) > 1;
            if (currentOrderNumber < newOrderNumber)
            {
                if (newOrderNumber - currentOrderNumber == 1)
                {
                    MoveSelectedCollectionOneLevelDown();
                    return;
                }
                // For a row alone in its group, every row from current to new order moves down one,
                // the dragged row included; MoveItem then gives the dragged row the new number. For 2
                // to 5, rows 3, 4, 5 become 2, 3, 4.
                foreach (var dataItem in radListView1.Items.Where(i =>
                    {
                        var orderNumber = ((UiCollection)i.Tag).OrderNumber;
                        return !groupShared && orderNumber <= newOrderNumber && orderNumber >= currentOrderNumber;
                    }))
                    DecrementOrderNumber(dataItem);
            }
            else
            {
                if (currentOrderNumber - newOrderNumber == 1)
                {
                    MoveSelectedCollectionOneLevelUp();
                    return;
                }
                // Mirror of the downward case: rows from the new to the current order move up one,
                // the dragged row included, and MoveItem then sets the new number. For 5 to 2,
                // rows 2, 3, 4 become 3, 4, 5.
                foreach (var dataItem in radListView1.Items.Where(i =>
                {
                    var orderNumber = ((UiCollection)i.Tag).OrderNumber;
                    return !groupShared && orderNumber >= newOrderNumber && orderNumber <= currentOrderNumber;
                }))
                    IncrementOrderNumber(dataItem);
            }

            // Places the row at the target's list position with the new number and selects it.
            MoveItem(sourceIndex, targetIndex, newOrderNumber);
        }

        /// <summary>
        /// Only restricts drags whose instance is the whole detail element, which may drop on a row
        /// or the list body; row drags keep the default check.
        /// </summary>
        private static void DragDropService_PreviewDragOver(object sender, RadDragOverEventArgs e)
        {
            if (e.DragInstance is DetailListViewElement)
                e.CanDrop = e.HitTarget is DetailListViewVisualItem || e.HitTarget is DetailListViewElement;
        }

        /// <summary>
        /// Rows in the group just above (number − 1) take the selected row's number, and the row
        /// moves before the first of them with number − 1. For A1, B2, C2, D3 with D selected, B
        /// and C become 3, D moves to index 1 as 2, giving A1, D2, B3, C3.
        /// </summary>
        private void MoveSelectedCollectionOneLevelUp()
        {
            if (radListView1.Items.Count < 2) return;
            if (radListView1.SelectedItem == null) return;
            if (radListView1.SelectedIndex == 0) return;

            var sourceIndex = radListView1.SelectedIndex;
            if (!(radListView1.Items[sourceIndex].Tag is UiCollection)) return;
            var currentNumber = ((UiCollection)radListView1.Items[sourceIndex].Tag).OrderNumber;
            // A row already at number 1 cannot move up.
            if (currentNumber <= 1) return;
            var decrementedOrderNumber = currentNumber - 1;

            var matchingItems = radListView1.Items.Where(i => ((UiCollection) i.Tag).OrderNumber == decrementedOrderNumber)
                .ToList();
            foreach (var matchingItem in matchingItems)
            {
                matchingItem[IndexColumnName] = currentNumber;
                ((UiCollection) matchingItem.Tag).OrderNumber = currentNumber;
            }

            // If no row has number − 1, the target is the row's own index, so it stays in place
            // and only its number drops, closing the gap.
            var targetIndex = matchingItems.Select(matchedItem => radListView1.Items.IndexOf(matchedItem)).DefaultIfEmpty(sourceIndex).Min();

            MoveItem(sourceIndex, targetIndex, decrementedOrderNumber);
        }

        private void MoveSelectedCollectionOneLevelDown()
        {
            if (radListView1.Items.Count < 2) return;
            if (radListView1.SelectedItem == null) return;
            var sourceIndex = radListView1.SelectedIndex;
            var currentItem= radListView1.Items[sourceIndex].Tag as UiCollection;
            if (currentItem == null) return;
            var currentOrderNumber = currentItem.OrderNumber;
            var incrementedOrderNumber = currentOrderNumber + 1;
            var highestCurrentOrderNumber = radListView1.Items.Select(i => ((UiCollection) i.Tag).OrderNumber).Max();

            var targetIndex = -1;
            // A lone row with the highest number cannot move down; a row in a shared highest group
            // moves to the end with highest + 1, leaving its group.
            if (currentOrderNumber >= highestCurrentOrderNumber)
            {
                if (radListView1.Items.Count(i => ((UiCollection) i.Tag).OrderNumber == highestCurrentOrderNumber) > 1)
                    targetIndex = radListView1.Items.Count;
                else
                    return;
            }
            else
            {
                var matchingCurrentOrderNumber =
                    radListView1.Items.Where(i => ((UiCollection) i.Tag).OrderNumber == currentOrderNumber).ToList();
                if (matchingCurrentOrderNumber.Count == 1)
                //when only 1 item matches
                {
                    // Rows in the next group take the row's number, and the row moves after the
                    // last of them. For A1, B2, C3, D3, E4 with B selected, C and D become 2,
                    // giving A1, C2, D2, B3, E4.
                    var matchingIncrementedNumber =
                        radListView1.Items.Where(i => ((UiCollection) i.Tag).OrderNumber == incrementedOrderNumber)
                            .ToList();
                    foreach (var matchingItem in matchingIncrementedNumber)
                    {
                        matchingItem[IndexColumnName] = currentOrderNumber;
                        ((UiCollection) matchingItem.Tag).OrderNumber = currentOrderNumber;
                    }

                    targetIndex =
                        matchingIncrementedNumber
                            .Select(matchedItem => radListView1.Items.IndexOf(matchedItem))
                            .DefaultIfEmpty(sourceIndex).Max();
                }
                else
                {
                    // The row shares its number, so every higher number moves up one to free the
                    // next number, and the row moves after the last member of its group. For A1,
                    // B2, C2, D3 with B selected, D becomes 4 and B follows C as 3.
                    foreach (
                        var dataItem in
                        radListView1.Items.Where(i => ((UiCollection) i.Tag).OrderNumber > currentOrderNumber).ToList())
                        IncrementOrderNumber(dataItem);

                    targetIndex =
                        matchingCurrentOrderNumber
                            .Select(matchedItem => radListView1.Items.IndexOf(matchedItem))
                            .Max();
                }
            }

            MoveItem(sourceIndex, targetIndex, incrementedOrderNumber);
        }

        /// <summary>
        /// Removes and reinserts the row, then sets its number in the cell and in its object. When
        /// the source lies above the target, the removal shifts later rows up, so the row lands
        /// after the original target row: with five rows, moving 1 to 3 gives 0, 2, 3, 1, 4. From
        /// below, it lands before the target.
        /// </summary>
        private void MoveItem(int sourceIndex, int targetIndex, int orderNumber)
        {
            var item = radListView1.Items[sourceIndex];

            radListView1.BeginUpdate();
            radListView1.Items.Remove(item);
            // A target of Items.Count, used by MoveSelectedCollectionOneLevelDown for the end,
            // exceeds the shrunken list, so it is reduced to an append.
            if (radListView1.Items.Count < targetIndex) targetIndex--;
            radListView1.Items.Insert(targetIndex, item);
            item[IndexColumnName] = orderNumber;
            ((UiCollection)item.Tag).OrderNumber = orderNumber;
            // Keeps the moved row selected so further button clicks move the same row.
            radListView1.SelectedItem = item;
            radListView1.EndUpdate();
        }

        private static void DecrementOrderNumber(ListViewDataItem dataItem)
        {
            ChangeOrderNumber(dataItem, -1);
        }

        private static void IncrementOrderNumber(ListViewDataItem dataItem)
        {
            ChangeOrderNumber(dataItem, +1);
        }

        /// <summary>
        /// Shifts a row's number by increment and writes it to both the Index cell and the
        /// UiCollection so the two agree.
        /// </summary>
        private static void ChangeOrderNumber(ListViewDataItem dataItem, int increment)
        {
            var orderNumber = ((UiCollection) dataItem.Tag).OrderNumber;
            orderNumber = orderNumber + increment;
            dataItem[IndexColumnName] = orderNumber;
            ((UiCollection) dataItem.Tag).OrderNumber = orderNumber;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: a narrow panel docked right holds the up and down image buttons, and a
        /// panel filling the rest holds the list view in details view.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonsPanel = new Telerik.WinControls.UI.RadPanel();
            this.moveDownButton = new Telerik.WinControls.UI.RadButton();
            this.moveUpButton = new Telerik.WinControls.UI.RadButton();
            this.listViewPanel = new Telerik.WinControls.UI.RadPanel();
            this.radListView1 = new Telerik.WinControls.UI.RadListView();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsPanel)).BeginInit();
            this.buttonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moveDownButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveUpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listViewPanel)).BeginInit();
            this.listViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.moveDownButton);
            this.buttonsPanel.Controls.Add(this.moveUpButton);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonsPanel.Location = new System.Drawing.Point(407, 0);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(35, 328);
            this.buttonsPanel.TabIndex = 1;
            this.buttonsPanel.GetChildAt(0).GetChildAt(1).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // moveDownButton
            // 
            this.moveDownButton.Image = global::BraviDor.UI.Controls.Properties.Resources.angleDown;
            this.moveDownButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.moveDownButton.Location = new System.Drawing.Point(4, 33);
            this.moveDownButton.Name = "moveDownButton";
            // 
            // moveDownButton.Padding
            // 
            this.moveDownButton.Padding = new System.Windows.Forms.Padding(3);
            this.moveDownButton.Size = new System.Drawing.Size(28, 28);
            this.moveDownButton.TabIndex = 1;
            // 
            // moveUpButton
            // 
            this.moveUpButton.Image = global::BraviDor.UI.Controls.Properties.Resources.angleUp;
            this.moveUpButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.moveUpButton.Location = new System.Drawing.Point(4, 0);
            this.moveUpButton.Name = "moveUpButton";
            // 
            // moveUpButton.Padding
            // 
            this.moveUpButton.Padding = new System.Windows.Forms.Padding(3);
            this.moveUpButton.Size = new System.Drawing.Size(28, 28);
            this.moveUpButton.TabIndex = 0;
            // 
            // listViewPanel
            // 
            this.listViewPanel.Controls.Add(this.radListView1);
            this.listViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPanel.Location = new System.Drawing.Point(0, 0);
            this.listViewPanel.Name = "listViewPanel";
            this.listViewPanel.Size = new System.Drawing.Size(407, 328);
            this.listViewPanel.TabIndex = 2;
            this.listViewPanel.GetChildAt(0).GetChildAt(1).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // radListView1
            // 
            this.radListView1.AllowDragDrop = true;
            this.radListView1.AllowDrop = true;
            this.radListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radListView1.ItemSpacing = -1;
            this.radListView1.Location = new System.Drawing.Point(0, 0);
            this.radListView1.Name = "radListView1";
            // 
            // radListView1.Padding
            // 
            this.radListView1.Padding = new System.Windows.Forms.Padding(3);
            this.radListView1.Size = new System.Drawing.Size(407, 328);
            this.radListView1.TabIndex = 0;
            this.radListView1.ViewType = Telerik.WinControls.UI.ListViewType.DetailsView;
            // 
            // DraggableList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.listViewPanel);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "DraggableList";
            this.Size = new System.Drawing.Size(442, 328);
            ((System.ComponentModel.ISupportInitialize)(this.buttonsPanel)).EndInit();
            this.buttonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.moveDownButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveUpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listViewPanel)).EndInit();
            this.listViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radListView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Not assigned by InitializeComponent, so the null check in Dispose leaves it alone.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RadPanel buttonsPanel;
        private RadButton moveDownButton;
        private RadButton moveUpButton;
        private RadPanel listViewPanel;
        /// <summary>
        /// The list view that every handler above works on; its rows' Tag objects hold the data.
        /// </summary>
        private RadListView radListView1;
    }
}
