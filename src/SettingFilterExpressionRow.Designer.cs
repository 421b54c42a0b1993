using System.Windows.Forms;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    partial class SettingFilterExpressionRow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            labelPlace = new Telerik.WinControls.UI.RadLabel();
            textBoxExpression = new Telerik.WinControls.UI.RadTextBox();
            checkBoxSelect = new Telerik.WinControls.UI.RadCheckBox();
            panelValue = new Telerik.WinControls.UI.RadPanel();
            buttonEdit = new Telerik.WinControls.UI.RadButton();
            buttonUp = new Telerik.WinControls.UI.RadButton();
            buttonDown = new Telerik.WinControls.UI.RadButton();
            toolTip1 = new ToolTip(components);
            ((System.ComponentModel.ISupportInitialize)labelPlace).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textBoxExpression).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkBoxSelect).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonUp).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonDown).BeginInit();
            SuspendLayout();
            // 
            // labelPlace
            // 
            labelPlace.AutoSize = false;
            labelPlace.Location = new System.Drawing.Point(0, 3);
            labelPlace.Name = "labelPlace";
            labelPlace.Size = new System.Drawing.Size(27, 23);
            labelPlace.TabIndex = 1;
            labelPlace.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxExpression
            // 
            textBoxExpression.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxExpression.AutoSize = false;
            textBoxExpression.Enabled = false;
            textBoxExpression.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            textBoxExpression.Location = new System.Drawing.Point(33, 3);
            textBoxExpression.Name = "textBoxExpression";
            textBoxExpression.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            textBoxExpression.Size = new System.Drawing.Size(180, 22);
            textBoxExpression.TabIndex = 2;
            textBoxExpression.TabStop = false;
            // 
            // checkBoxSelect
            // 
            checkBoxSelect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            checkBoxSelect.Location = new System.Drawing.Point(581, 5);
            checkBoxSelect.Name = "checkBoxSelect";
            checkBoxSelect.Size = new System.Drawing.Size(15, 15);
            checkBoxSelect.TabIndex = 5;
            checkBoxSelect.ToggleStateChanged += CheckBoxSelectToggleStateChanged;
            // 
            // panelValue
            // 
            panelValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panelValue.Location = new System.Drawing.Point(247, 0);
            panelValue.Name = "panelValue";
            panelValue.Padding = new Padding(0, 3, 0, 0);
            panelValue.RootElement.Padding = new Padding(0, 3, 0, 0);
            panelValue.Size = new System.Drawing.Size(261, 30);
            panelValue.TabIndex = 6;
            ((RadPanelElement)panelValue.GetChildAt(0)).Padding = new Padding(0, 3, 0, 0);
            ((BorderPrimitive)panelValue.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
            // 
            // buttonEdit
            // 
            buttonEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonEdit.Image = Resources.pencil;
            buttonEdit.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            buttonEdit.Location = new System.Drawing.Point(219, 3);
            buttonEdit.Name = "buttonEdit";
            buttonEdit.Size = new System.Drawing.Size(22, 22);
            buttonEdit.TabIndex = 7;
            toolTip1.SetToolTip(buttonEdit, "Edit filter expression");
            buttonEdit.Click += ButtonEditClick;
            // 
            // buttonUp
            // 
            buttonUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonUp.Image = Resources.angleUp;
            buttonUp.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            buttonUp.Location = new System.Drawing.Point(511, 3);
            buttonUp.Name = "buttonUp";
            buttonUp.Size = new System.Drawing.Size(22, 22);
            buttonUp.TabIndex = 8;
            toolTip1.SetToolTip(buttonUp, "Move filter up in order");
            buttonUp.Click += ButtonUpClick;
            ((RadButtonElement)buttonUp.GetChildAt(0)).Image = Resources.angleUp;
            ((RadButtonElement)buttonUp.GetChildAt(0)).ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonDown
            // 
            buttonDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonDown.Image = Resources.angleDown;
            buttonDown.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            buttonDown.Location = new System.Drawing.Point(539, 3);
            buttonDown.Name = "buttonDown";
            buttonDown.Size = new System.Drawing.Size(22, 22);
            buttonDown.TabIndex = 9;
            toolTip1.SetToolTip(buttonDown, "Move Filter down in order");
            buttonDown.Click += ButtonDownClick;
            ((RadButtonElement)buttonDown.GetChildAt(0)).Image = Resources.angleDown;
            ((RadButtonElement)buttonDown.GetChildAt(0)).ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SettingFilterExpressionRow
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(buttonDown);
            Controls.Add(buttonUp);
            Controls.Add(buttonEdit);
            Controls.Add(panelValue);
            Controls.Add(checkBoxSelect);
            Controls.Add(textBoxExpression);
            Controls.Add(labelPlace);
            Name = "SettingFilterExpressionRow";
            Size = new System.Drawing.Size(610, 30);
            ((System.ComponentModel.ISupportInitialize)labelPlace).EndInit();
            ((System.ComponentModel.ISupportInitialize)textBoxExpression).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkBoxSelect).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonUp).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonDown).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private RadLabel labelPlace;
        private RadTextBox textBoxExpression;
        private RadCheckBox checkBoxSelect;
        private RadPanel panelValue;
        private RadButton buttonEdit;
        private RadButton buttonUp;
        private RadButton buttonDown;
        private ToolTip toolTip1;

    }
}
