/*
 * Edits a List setting: a drop-down shows its possible values with the current one selected, and
 * an edit panel can add or remove possible values. The Value setter stores a clone and fills the
 * drop-down. From then on, DoBinding writes the selected item's text back into that clone. It runs
 * on each selection change, after an add, and on each read of Value. Add and Remove change
 * PossibleValues and the drop-down items together. Editable shows or hides the edit panel and is
 * false after construction.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace BraviDor.UI.Controls.SettingValueControls
{
    public class ListSettingValueControl : UserControl, IValueControl, IDisposable
    {
        /// <summary>
        /// Holds the clone of the list last assigned through Value, or null. Every edit made in
        /// this control goes to it.
        /// </summary>
        private List value;
        private bool editable;
        private bool disposed;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private RadPanel panelEdit;
        private RadPanel panel2;
        private RadButton buttonRemove;
        private RadPanel panel1;
        private RadButton buttonAdd;
        private RadTextBox textBoxNewValue;
        private RadPanel panelComboBox;
        private RadDropDownList comboBoxValue;

        public ListSettingValueControl()
        {
            InitializeComponent();
            Editable = false;
        }

        public bool Editable
        {
            get
            {
                return editable;
            }
            set
            {
                editable = value;
                // The drop-down panel narrows from 160 to 110 pixels while editing, so the
                // fill-docked edit panel gets the 50 pixels freed.
                panelComboBox.Width = value ? 110 : 160;
                panelEdit.Enabled = value;
                panelEdit.Visible = value;
            }
        }

        public List Value
        {
            get
            {
                if (value != null)
                {
                    DoBinding();
                }
                return value;
            }
            set
            {
                // Items are cleared first, so a null value leaves an empty drop-down.
                comboBoxValue.Items.Clear();
                if (value != null)
                {
                    // This.value is assigned before SelectedIndex is set below. Any
                    // selection-change handler raised there therefore binds into the new clone,
                    // not the previous list.
                    this.value = (List) value.Clone();                    
                    comboBoxValue.Items.AddRange(value.PossibleValues.ToArray());
                    // IndexOf gives -1 when the current value is not among the possible values,
                    // which leaves nothing selected.
                    comboBoxValue.SelectedIndex = comboBoxValue.Items.IndexOf(value.Value);
                }
                else
                {
                    this.value = null;
                }
                
            }
        }

        /// <summary>
        /// This property is write-only. It sets both the held value and the drop-down selection,
        /// and does nothing while no list is held.
        /// </summary>
        public string SelectedValue
        {
            set
            {
                if (this.value != null)
                {
                    this.value.Value = value;
                    comboBoxValue.SelectedIndex = comboBoxValue.Items.IndexOf(value);
                }
            }
        }

        public event EventHandler Changed;
        public void OnChanged(EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }

        private void DoBinding()
        {           
            // With nothing selected, value.Value keeps whatever it already held.
            if (comboBoxValue.SelectedItems.Count > 0)
            {
                value.Value = comboBoxValue.SelectedItem.Text;
            }
        }

        #region IValueControl interface implementation

        object IValueControl.Value
        {
            get
            {
                return Value;
            }
        }

        Type IValueControl.Type
        {
            get
            {
                return typeof (List);
            }
        }

        bool IValueControl.IsEmpty
        {
            get
            {
                // Empty means no list, no possible values, or a current value outside them, for
                // example possible values ["x"] with value "y". The last check reads through
                // Value, so the current selection is bound first.
                return value == null || value.PossibleValues.Count == 0 || !Value.PossibleValues.Contains(Value.Value);
            }
        }

        #endregion

        private void ButtonRemoveClick(object sender, EventArgs e)
        {
            // Removal is refused below two entries, so at least one possible value remains and
            // PossibleValues[0] below exists.
            if (value.PossibleValues.Count == 0)
            {
                RadMessageBox.Show("You can not remove values from empty list.", "Error", MessageBoxButtons.OK,
                                   RadMessageIcon.Error);
                return;
            }
            if (value.PossibleValues.Count == 1)
            {
                RadMessageBox.Show("You can not remove last value.", "Error", MessageBoxButtons.OK,
                                   RadMessageIcon.Error);
                return;
            }
            // Example: with [a, b, c] and b selected, b is removed from PossibleValues. The held
            // value and the selection then move to a, and finally the b item leaves the drop-down.
            RadListDataItem itemToRemove = comboBoxValue.SelectedItem;
            if (itemToRemove == null)
            {
                return;
            }
            Value.PossibleValues.Remove(itemToRemove.Text);
            SelectedValue = value.PossibleValues[0];
            comboBoxValue.Items.Remove(itemToRemove);            
        }

        private void ButtonAddClick(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxNewValue.Text))
            {
                // The new entry becomes the selected value only when the list was empty before;
                // otherwise the selection stays.
                bool isEmpty = value.PossibleValues.Count == 0;
                value.PossibleValues.Add(textBoxNewValue.Text);
                comboBoxValue.Items.Add(textBoxNewValue.Text);
                if (isEmpty)
                {
                    SelectedValue = textBoxNewValue.Text;
                }
                DoBinding();
                textBoxNewValue.Text = "";
            }
        }

        /// <summary>
        /// Changed is raised before the new selection is written into the held list.
        /// </summary>
        private void ComboBoxValueSelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            OnChanged(e);
            DoBinding();
        }

        #region Disposing

        ~ListSettingValueControl()
        {
            Dispose(false);
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            // The disposed flag stops the managed cleanup from running twice. The finalizer passes
            // false and skips it.
            if (!disposed)
            {
                // Handlers are detached first, so clearing and disposing the drop-down items
                // cannot call back into this control.
                if (disposing)
                {
                    buttonRemove.Click -= ButtonRemoveClick;
                    buttonAdd.Click -= ButtonAddClick;
                    comboBoxValue.SelectedIndexChanged -= ComboBoxValueSelectedIndexChanged;

                    foreach (var item in comboBoxValue.Items)
                    {
                        item.Dispose();
                    }
                    comboBoxValue.Items.Clear();
                    value = null;
                    comboBoxValue.DataSource = null;
                    comboBoxValue.Dispose();

                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            buttonRemove = new RadButton();
            buttonAdd = new RadButton();
            panelEdit = new RadPanel();
            textBoxNewValue = new RadTextBox();
            panel2 = new RadPanel();
            panel1 = new RadPanel();
            panelComboBox = new RadPanel();
            comboBoxValue = new RadDropDownList();
            ((System.ComponentModel.ISupportInitialize)(buttonRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(buttonAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(panelEdit)).BeginInit();
            panelEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(textBoxNewValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(panel2)).BeginInit();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(panel1)).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(panelComboBox)).BeginInit();
            panelComboBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(comboBoxValue)).BeginInit();
            SuspendLayout();
            // 
            // buttonRemove
            // 
            buttonRemove.Image = Properties.Resources.remove;
            buttonRemove.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            buttonRemove.Location = new System.Drawing.Point(6, 0);
            buttonRemove.Name = "buttonRemove";
            buttonRemove.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            buttonRemove.Size = new System.Drawing.Size(22, 22);
            buttonRemove.TabIndex = 1;
            toolTip1.SetToolTip(buttonRemove, "Removes current value from list");
            buttonRemove.Click += ButtonRemoveClick;
            // 
            // buttonAdd
            // 
            buttonAdd.Image = Properties.Resources.plus;
            buttonAdd.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            buttonAdd.Location = new System.Drawing.Point(6, 0);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            buttonAdd.Size = new System.Drawing.Size(22, 22);
            buttonAdd.TabIndex = 3;
            toolTip1.SetToolTip(buttonAdd, "Adds new possible value to the list");
            buttonAdd.Click += ButtonAddClick;
            // 
            // panelEdit
            // 
            panelEdit.BackColor = System.Drawing.Color.White;
            panelEdit.Controls.Add(textBoxNewValue);
            panelEdit.Controls.Add(panel2);
            panelEdit.Controls.Add(panel1);
            panelEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            panelEdit.Location = new System.Drawing.Point(161, 1);
            panelEdit.Name = "panelEdit";
            panelEdit.Size = new System.Drawing.Size(294, 25);
            panelEdit.TabIndex = 2;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(panelEdit.GetChildAt(0).GetChildAt(1))).Visibility = ElementVisibility.Collapsed;
            // 
            // textBoxNewValue
            // 
            textBoxNewValue.AutoSize = false;
            textBoxNewValue.Dock = System.Windows.Forms.DockStyle.Fill;
            textBoxNewValue.Location = new System.Drawing.Point(35, 0);
            textBoxNewValue.MaximumSize = new System.Drawing.Size(0, 22);
            textBoxNewValue.Name = "textBoxNewValue";
            textBoxNewValue.RootElement.MaxSize = new System.Drawing.Size(0, 22);
            textBoxNewValue.Size = new System.Drawing.Size(224, 22);
            textBoxNewValue.TabIndex = 2;
            // 
            // panel2
            // 
            panel2.Controls.Add(buttonRemove);
            panel2.Dock = System.Windows.Forms.DockStyle.Left;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(35, 25);
            panel2.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(panel2.GetChildAt(0).GetChildAt(1))).Visibility = ElementVisibility.Collapsed;
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonAdd);
            panel1.Dock = System.Windows.Forms.DockStyle.Right;
            panel1.Location = new System.Drawing.Point(259, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(35, 25);
            panel1.TabIndex = 10;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(panel1.GetChildAt(0).GetChildAt(1))).Visibility = ElementVisibility.Collapsed;
            // 
            // panelComboBox
            // 
            panelComboBox.Controls.Add(comboBoxValue);
            panelComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            panelComboBox.Location = new System.Drawing.Point(0, 1);
            panelComboBox.Name = "panelComboBox";
            panelComboBox.Size = new System.Drawing.Size(161, 25);
            panelComboBox.TabIndex = 0;
            ((RadPanelElement)(panelComboBox.GetChildAt(0))).Text = "";
            ((Telerik.WinControls.Primitives.BorderPrimitive)(panelComboBox.GetChildAt(0).GetChildAt(1))).Visibility = ElementVisibility.Collapsed;
            // 
            // comboBoxValue
            // 
            comboBoxValue.AutoSize = false;
            comboBoxValue.BackColor = System.Drawing.Color.White;
            comboBoxValue.Dock = System.Windows.Forms.DockStyle.Fill;
            comboBoxValue.DropDownStyle = RadDropDownStyle.DropDownList;
            comboBoxValue.Location = new System.Drawing.Point(0, 0);
            comboBoxValue.MaximumSize = new System.Drawing.Size(0, 22);
            comboBoxValue.MinimumSize = new System.Drawing.Size(100, 22);
            comboBoxValue.Name = "comboBoxValue";
            comboBoxValue.RootElement.MaxSize = new System.Drawing.Size(0, 22);
            comboBoxValue.RootElement.MinSize = new System.Drawing.Size(100, 22);
            comboBoxValue.Size = new System.Drawing.Size(161, 22);
            comboBoxValue.TabIndex = 0;
            comboBoxValue.SelectedIndexChanged += ComboBoxValueSelectedIndexChanged;
            // 
            // ListSettingValueControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(panelEdit);
            Controls.Add(panelComboBox);
            Name = "ListSettingValueControl";
            Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            Size = new System.Drawing.Size(455, 26);
            ((System.ComponentModel.ISupportInitialize)(buttonRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(buttonAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(panelEdit)).EndInit();
            panelEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(textBoxNewValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(panel2)).EndInit();
            panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(panel1)).EndInit();
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(panelComboBox)).EndInit();
            panelComboBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(comboBoxValue)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
