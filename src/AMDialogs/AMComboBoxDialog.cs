/*
 * A dialog on AMDialog that shows a label and a drop-down list, bound through the data-source
 * constructor to a list with given display and value member names. OK closes it with
 * DialogResult.OK, after which the caller reads ComboBoxSelectedValue or ComboBoxSelectedIndex.
 */
using System;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs
{
    public class AMComboBoxDialog : AMDialog
    {
        private System.ComponentModel.IContainer components;
        private RadDropDownList comboBoxName;
        private RadLabel label1;

        public bool ValueCannotBeEmpty { get; set; } = false;
        public Guid ComboBoxSelectedValue
        {
            // Unboxes SelectedValue, so ValueMember must yield Guid values; with nothing selected
            // the null value makes the cast throw.
            get => (Guid)comboBoxName.SelectedValue;
            set => comboBoxName.SelectedValue = value;
        }
        public int ComboBoxSelectedIndex
        {
            get => comboBoxName.SelectedIndex;
            set => comboBoxName.SelectedIndex = value;
        }

        public string Label
        {
            get => label1.Text;
            set => label1.Text = value;
        }

        public AMComboBoxDialog()
        {
            InitializeComponent();
            ButtonOkClick += ComboBoxDialogButtonOkClick;
        }

        public AMComboBoxDialog(object argumentsList, string displayMember, string valueMember)
        {
            InitializeComponent();
            comboBoxName.DataSource = argumentsList;
            comboBoxName.DisplayMember = displayMember;
            comboBoxName.ValueMember = valueMember;
            ButtonOkClick += ComboBoxDialogButtonOkClick;
        }

        public void ComboBoxDialogButtonOkClick(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void ComboBoxNameSelectedIndexChanged(object sender, EventArgs e)
        {
            // With ValueCannotBeEmpty false, the default, every selection change enables OK, even
            // to index -1; when true, OK needs a selected item.
            ButtonOkEnabled =  !ValueCannotBeEmpty || !(comboBoxName.SelectedIndex == -1);
        }


        private void ChangeCollectionTypeDialogLoad(object sender, EventArgs e)
        {
            // At load the selection alone decides, whatever ValueCannotBeEmpty is, so a list with
            // nothing selected starts with OK disabled.
            ButtonOkEnabled = comboBoxName.SelectedIndex != -1;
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
            comboBoxName = new RadDropDownList();
            label1 = new RadLabel();
            ((System.ComponentModel.ISupportInitialize)panelContent).BeginInit();
            panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // panelContent
            // 
            panelContent.Controls.Add(comboBoxName);
            panelContent.Controls.Add(label1);
            // 
            // comboBoxName
            // 
            comboBoxName.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            comboBoxName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 186);
            comboBoxName.Location = new System.Drawing.Point(16, 40);
            comboBoxName.Name = "comboBoxName";
            comboBoxName.Size = new System.Drawing.Size(214, 23);
            comboBoxName.TabIndex = 3;
            comboBoxName.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(ComboBoxNameSelectedIndexChanged);
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            label1.Location = new System.Drawing.Point(13, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(100, 23);
            label1.TabIndex = 4;
            label1.Text = "Label";
            // 
            // AMComboBoxDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            ClientSize = new System.Drawing.Size(246, 115);
            Name = "AMComboBoxDialog";
            RootElement.ApplyShapeToControl = true;
            Load += ChangeCollectionTypeDialogLoad;
            ((System.ComponentModel.ISupportInitialize)panelContent).EndInit();
            panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
