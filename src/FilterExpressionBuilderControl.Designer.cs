#region

using System.ComponentModel;
using Telerik.WinControls.UI;

#endregion

namespace BraviDor.UI.Controls
{
    partial class FilterExpressionBuilderControl
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed; otherwise, false.
        /// </param>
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
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelExpression = new RadPanel();
            this.radPanelExpression = new RadPanel();
            this.buttonClear = new RadButton();
            this.listBoxAvailableFilters = new RadListControl();
            this.labelAvailableFilters = new RadLabel();
            this.labelExpression = new RadLabel();
            this.buttonCancel = new RadButton();
            this.buttonSave = new RadButton();
            this.buttonBrackets = new RadButton();
            this.buttonNot = new RadButton();
            this.buttonOr = new RadButton();
            this.buttonAnd = new RadButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.richTextBoxExpression = new AMRichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelExpression)).BeginInit();
            this.panelExpression.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelExpression)).BeginInit();
            this.radPanelExpression.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxAvailableFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelAvailableFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelExpression)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrackets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAnd)).BeginInit();
            this.SuspendLayout();
            // 
            // panelExpression
            // 
            this.panelExpression.Controls.Add(this.radPanelExpression);
            this.panelExpression.Controls.Add(this.buttonClear);
            this.panelExpression.Controls.Add(this.listBoxAvailableFilters);
            this.panelExpression.Controls.Add(this.labelAvailableFilters);
            this.panelExpression.Controls.Add(this.labelExpression);
            this.panelExpression.Controls.Add(this.buttonCancel);
            this.panelExpression.Controls.Add(this.buttonSave);
            this.panelExpression.Controls.Add(this.buttonBrackets);
            this.panelExpression.Controls.Add(this.buttonNot);
            this.panelExpression.Controls.Add(this.buttonOr);
            this.panelExpression.Controls.Add(this.buttonAnd);
            this.panelExpression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelExpression.Location = new System.Drawing.Point(0, 0);
            this.panelExpression.Name = "panelExpression";
            this.panelExpression.Size = new System.Drawing.Size(580, 220);
            this.panelExpression.TabIndex = 3;
            // 
            // radPanelExpression
            // 
            this.radPanelExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                              | System.Windows.Forms.AnchorStyles.Left)
                              | System.Windows.Forms.AnchorStyles.Right)));
            this.radPanelExpression.Controls.Add(this.richTextBoxExpression);
            this.radPanelExpression.Location = new System.Drawing.Point(11, 29);
            this.radPanelExpression.Name = "radPanelExpression";
            this.radPanelExpression.Padding = new System.Windows.Forms.Padding(1);
            this.radPanelExpression.RootElement.Padding = new System.Windows.Forms.Padding(1);
            this.radPanelExpression.Size = new System.Drawing.Size(388, 67);
            this.radPanelExpression.TabIndex = 16;
            ((Telerik.WinControls.UI.RadPanelElement)(this.radPanelExpression.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(1);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelExpression.GetChildAt(0).GetChildAt(1))).Width = 1F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelExpression.GetChildAt(0).GetChildAt(1))).TopWidth = 1F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelExpression.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonClear.Location = new System.Drawing.Point(214, 102);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(46, 27);
            this.buttonClear.TabIndex = 13;
            this.buttonClear.Text = "Clear";
            this.toolTip.SetToolTip(this.buttonClear, "Clear Expression field");
            this.buttonClear.Click += new System.EventHandler(this.ButtonClearClick);
            // 
            // listBoxAvailableFilters
            // 
            this.listBoxAvailableFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                              | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxAvailableFilters.ItemHeight = 15;
            this.listBoxAvailableFilters.Location = new System.Drawing.Point(418, 29);
            this.listBoxAvailableFilters.Name = "listBoxAvailableFilters";
            this.listBoxAvailableFilters.Size = new System.Drawing.Size(150, 180);
            this.listBoxAvailableFilters.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;
            this.listBoxAvailableFilters.TabIndex = 12;
            this.listBoxAvailableFilters.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.ListBoxAvailableFiltersToolTipTextNeeded);
            this.listBoxAvailableFilters.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListBoxAvailableFiltersMouseDoubleClick);
            // 
            // labelAvailableFilters
            // 
            this.labelAvailableFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAvailableFilters.Location = new System.Drawing.Point(418, 5);
            this.labelAvailableFilters.Name = "labelAvailableFilters";
            this.labelAvailableFilters.Size = new System.Drawing.Size(86, 18);
            this.labelAvailableFilters.TabIndex = 11;
            this.labelAvailableFilters.Text = "Available Filters:";
            // 
            // labelExpression
            // 
            this.labelExpression.Location = new System.Drawing.Point(11, 5);
            this.labelExpression.Name = "labelExpression";
            this.labelExpression.Size = new System.Drawing.Size(61, 18);
            this.labelExpression.TabIndex = 10;
            this.labelExpression.Text = "Expression:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(338, 102);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(61, 27);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.toolTip.SetToolTip(this.buttonCancel, "Cancel Filter expression");
            this.buttonCancel.Visible = false;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(266, 102);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(66, 27);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "Save";
            this.toolTip.SetToolTip(this.buttonSave, "Save Filter expression");
            this.buttonSave.Visible = false;
            // 
            // buttonBrackets
            // 
            this.buttonBrackets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBrackets.Location = new System.Drawing.Point(167, 102);
            this.buttonBrackets.Name = "buttonBrackets";
            this.buttonBrackets.Size = new System.Drawing.Size(39, 27);
            this.buttonBrackets.TabIndex = 7;
            this.buttonBrackets.Text = "(...)";
            this.toolTip.SetToolTip(this.buttonBrackets, "Add parentheses");
            this.buttonBrackets.Click += new System.EventHandler(this.ButtonBracketsClick);
            // 
            // buttonNot
            // 
            this.buttonNot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonNot.Location = new System.Drawing.Point(108, 102);
            this.buttonNot.Name = "buttonNot";
            this.buttonNot.Size = new System.Drawing.Size(53, 27);
            this.buttonNot.TabIndex = 6;
            this.buttonNot.Text = "&NOT";
            this.toolTip.SetToolTip(this.buttonNot, "Add ‘NOT’ operator");
            this.buttonNot.Click += new System.EventHandler(this.ButtonNotClick);
            // 
            // buttonOr
            // 
            this.buttonOr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOr.Location = new System.Drawing.Point(60, 102);
            this.buttonOr.Name = "buttonOr";
            this.buttonOr.Size = new System.Drawing.Size(42, 27);
            this.buttonOr.TabIndex = 5;
            this.buttonOr.Text = "&OR";
            this.toolTip.SetToolTip(this.buttonOr, "Add ‘OR’ operator");
            this.buttonOr.Click += new System.EventHandler(this.ButtonOrClick);
            // 
            // buttonAnd
            // 
            this.buttonAnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAnd.Location = new System.Drawing.Point(11, 102);
            this.buttonAnd.Name = "buttonAnd";
            this.buttonAnd.Size = new System.Drawing.Size(43, 27);
            this.buttonAnd.TabIndex = 4;
            this.buttonAnd.Text = "&AND";
            this.toolTip.SetToolTip(this.buttonAnd, "Add ‘AND’ operator");
            this.buttonAnd.Click += new System.EventHandler(this.ButtonAndClick);
            // 
            // richTextBoxExpression
            // 
            this.richTextBoxExpression.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxExpression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxExpression.Font = new System.Drawing.Font("Segoe UI", 9F,
                                                       System.Drawing.FontStyle.Regular,
                                                       System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.richTextBoxExpression.Location = new System.Drawing.Point(1, 1);
            this.richTextBoxExpression.Name = "richTextBoxExpression";
            this.richTextBoxExpression.Size = new System.Drawing.Size(386, 65);
            this.richTextBoxExpression.TabIndex = 0;
            this.richTextBoxExpression.Text = "";
            this.richTextBoxExpression.TextChanged += new System.EventHandler(this.RichTextBox1TextChanged);
            // 
            // FilterExpressionBuilderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelExpression);
            this.MinimumSize = new System.Drawing.Size(580, 180);
            this.Name = "FilterExpressionBuilderControl";
            this.Size = new System.Drawing.Size(580, 220);
            this.Load += new System.EventHandler(this.FilterExpressionBuilderControlLoad);
            ((System.ComponentModel.ISupportInitialize)(this.panelExpression)).EndInit();
            this.panelExpression.ResumeLayout(false);
            this.panelExpression.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelExpression)).EndInit();
            this.radPanelExpression.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxAvailableFilters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelAvailableFilters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelExpression)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrackets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAnd)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private RadPanel panelExpression;
        private RadButton buttonClear;
        private RadListControl listBoxAvailableFilters;
        private RadLabel labelAvailableFilters;
        private RadLabel labelExpression;
        private RadButton buttonCancel;
        private RadButton buttonSave;
        private RadButton buttonBrackets;
        private RadButton buttonNot;
        private RadButton buttonOr;
        private RadButton buttonAnd;
        private System.Windows.Forms.ToolTip toolTip;
        private RadPanel radPanelExpression;
        private AMRichTextBox richTextBoxExpression;
    }
}
