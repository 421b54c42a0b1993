namespace BraviDor.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.Primitives;
    using Telerik.WinControls.UI;

    partial class AMManageComputersControl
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonAddToList = new Telerik.WinControls.UI.RadButton();
            this.buttonImportComputers = new Telerik.WinControls.UI.RadButton();
            this.buttonGenerate = new Telerik.WinControls.UI.RadButton();
            this.buttonImportFromAd = new Telerik.WinControls.UI.RadButton();
            this.buttonRemove = new Telerik.WinControls.UI.RadButton();
            this.panelLeftButtons = new Telerik.WinControls.UI.RadPanel();
            this.textBoxComputerName = new Telerik.WinControls.UI.RadTextBox();
            this.panelMiddleButtons = new Telerik.WinControls.UI.RadPanel();
            this.moveRightAllButton = new Telerik.WinControls.UI.RadButton();
            this.moveRightButton = new Telerik.WinControls.UI.RadButton();
            this.moveLeftAllButton = new Telerik.WinControls.UI.RadButton();
            this.moveLeftButton = new Telerik.WinControls.UI.RadButton();
            this.assignedComputersListControl = new Telerik.WinControls.UI.RadListControl();
            this.panelAssignedComputers = new Telerik.WinControls.UI.RadPanel();
            this.assignedComputersLabel = new Telerik.WinControls.UI.RadLabel();
            this.availableComputersListControl = new Telerik.WinControls.UI.RadListControl();
            this.availableComputersLabel = new Telerik.WinControls.UI.RadLabel();
            this.panelAvailableComputers = new Telerik.WinControls.UI.RadPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelMiddleContents = new Telerik.WinControls.UI.RadPanel();
            this.topPanel = new Telerik.WinControls.UI.RadPanel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAddToList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonImportComputers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGenerate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonImportFromAd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelLeftButtons)).BeginInit();
            this.panelLeftButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxComputerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddleButtons)).BeginInit();
            this.panelMiddleButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moveRightAllButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveRightButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveLeftAllButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveLeftButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assignedComputersListControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelAssignedComputers)).BeginInit();
            this.panelAssignedComputers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.assignedComputersLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableComputersListControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableComputersLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelAvailableComputers)).BeginInit();
            this.panelAvailableComputers.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddleContents)).BeginInit();
            this.panelMiddleContents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).BeginInit();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelMiddleContents);
            this.panel1.Controls.Add(this.topPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(535, 329);
            this.panel1.TabIndex = 0;
            // 
            // buttonAddToList
            // 
            this.buttonAddToList.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.buttonAddToList.Image = global::BraviDor.UI.Controls.Properties.Resources.plus;
            this.buttonAddToList.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonAddToList.ImageScalingSize = new System.Drawing.Size(23, 23);
            this.buttonAddToList.Location = new System.Drawing.Point(274, 12);
            this.buttonAddToList.Name = "buttonAddToList";
            this.buttonAddToList.Size = new System.Drawing.Size(23, 23);
            this.buttonAddToList.TabIndex = 1;
            this.buttonAddToList.Click += new System.EventHandler(this.ButtonAddToListOnClick);
            // 
            // buttonImportComputers
            // 
            this.buttonImportComputers.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.buttonImportComputers.Location = new System.Drawing.Point(9, 67);
            this.buttonImportComputers.Name = "buttonImportComputers";
            this.buttonImportComputers.Size = new System.Drawing.Size(73, 23);
            this.buttonImportComputers.TabIndex = 4;
            this.buttonImportComputers.Text = "Import CSV";
            this.buttonImportComputers.Click += new System.EventHandler(this.ButtonImportComputersOnClick);
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.buttonGenerate.Location = new System.Drawing.Point(9, 38);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(73, 23);
            this.buttonGenerate.TabIndex = 3;
            this.buttonGenerate.Text = "Generate";
            this.buttonGenerate.Click += new System.EventHandler(this.ButtonGenerateOnClick);
            // 
            // buttonImportFromAd
            // 
            this.buttonImportFromAd.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.buttonImportFromAd.Location = new System.Drawing.Point(9, 96);
            this.buttonImportFromAd.Name = "buttonImportFromAd";
            this.buttonImportFromAd.Size = new System.Drawing.Size(73, 23);
            this.buttonImportFromAd.TabIndex = 5;
            this.buttonImportFromAd.Text = "Import AD";
            this.buttonImportFromAd.Click += new System.EventHandler(this.ButtonImportFromAdOnClick);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.buttonRemove.Location = new System.Drawing.Point(9, 9);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(73, 23);
            this.buttonRemove.TabIndex = 2;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.ButtonRemoveOnClick);
            // 
            // panelLeftButtons
            // 
            this.panelLeftButtons.BackColor = System.Drawing.Color.White;
            this.panelLeftButtons.Controls.Add(this.buttonImportComputers);
            this.panelLeftButtons.Controls.Add(this.buttonGenerate);
            this.panelLeftButtons.Controls.Add(this.buttonImportFromAd);
            this.panelLeftButtons.Controls.Add(this.buttonRemove);
            // 
            // panelLeftButtons.RootElement
            // 
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelLeftButtons.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.panelLeftButtons.Location = new System.Drawing.Point(3, 9);
            this.panelLeftButtons.Name = "panelLeftButtons";
            this.panelLeftButtons.Size = new System.Drawing.Size(91, 267);
            this.panelLeftButtons.TabIndex = 7;
            // 
            // textBoxComputerName
            // 
            this.textBoxComputerName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.textBoxComputerName.Location = new System.Drawing.Point(103, 12);
            this.textBoxComputerName.Name = "textBoxComputerName";
            this.textBoxComputerName.NullText = "Computer Name";
            this.textBoxComputerName.Size = new System.Drawing.Size(165, 21);
            this.textBoxComputerName.TabIndex = 0;
            // 
            // panelMiddleButtons
            // 
            this.panelMiddleButtons.Controls.Add(this.moveRightAllButton);
            this.panelMiddleButtons.Controls.Add(this.moveRightButton);
            this.panelMiddleButtons.Controls.Add(this.moveLeftAllButton);
            this.panelMiddleButtons.Controls.Add(this.moveLeftButton);
            // 
            // panelMiddleButtons.RootElement
            // 
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelMiddleButtons.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.panelMiddleButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddleButtons.Location = new System.Drawing.Point(200, 3);
            this.panelMiddleButtons.Name = "panelMiddleButtons";
            this.panelMiddleButtons.Size = new System.Drawing.Size(31, 267);
            this.panelMiddleButtons.TabIndex = 10;
            // 
            // moveRightAllButton
            // 
            this.moveRightAllButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moveRightAllButton.Location = new System.Drawing.Point(3, 174);
            this.moveRightAllButton.Name = "moveRightAllButton";
            this.moveRightAllButton.Size = new System.Drawing.Size(25, 25);
            this.moveRightAllButton.TabIndex = 10;
            this.moveRightAllButton.Text = ">>";
            this.moveRightAllButton.Click += new System.EventHandler(this.MoveRightAllButtonOnClick);
            // 
            // moveRightButton
            // 
            this.moveRightButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moveRightButton.Location = new System.Drawing.Point(3, 143);
            this.moveRightButton.Name = "moveRightButton";
            this.moveRightButton.Size = new System.Drawing.Size(25, 25);
            this.moveRightButton.TabIndex = 9;
            this.moveRightButton.Text = ">";
            this.moveRightButton.Click += new System.EventHandler(this.MoveRightButtonOnClick);
            // 
            // moveLeftAllButton
            // 
            this.moveLeftAllButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moveLeftAllButton.Location = new System.Drawing.Point(3, 112);
            this.moveLeftAllButton.Name = "moveLeftAllButton";
            this.moveLeftAllButton.Size = new System.Drawing.Size(25, 25);
            this.moveLeftAllButton.TabIndex = 8;
            this.moveLeftAllButton.Text = "<<";
            this.moveLeftAllButton.Click += new System.EventHandler(this.MoveLeftAllButtonOnClick);
            // 
            // moveLeftButton
            // 
            this.moveLeftButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moveLeftButton.Location = new System.Drawing.Point(3, 81);
            this.moveLeftButton.Name = "moveLeftButton";
            this.moveLeftButton.Size = new System.Drawing.Size(25, 25);
            this.moveLeftButton.TabIndex = 7;
            this.moveLeftButton.Text = "<";
            this.moveLeftButton.Click += new System.EventHandler(this.MoveLeftButtonOnClick);
            // 
            // assignedComputersListControl
            // 
            this.assignedComputersListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.assignedComputersListControl.Location = new System.Drawing.Point(0, 18);
            this.assignedComputersListControl.Name = "assignedComputersListControl";
            this.assignedComputersListControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.assignedComputersListControl.Size = new System.Drawing.Size(191, 249);
            this.assignedComputersListControl.TabIndex = 11;
            // 
            // panelAssignedComputers
            // 
            this.panelAssignedComputers.Controls.Add(this.assignedComputersListControl);
            this.panelAssignedComputers.Controls.Add(this.assignedComputersLabel);
            // 
            // panelAssignedComputers.RootElement
            // 
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelAssignedComputers.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.panelAssignedComputers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAssignedComputers.Location = new System.Drawing.Point(237, 3);
            this.panelAssignedComputers.Name = "panelAssignedComputers";
            this.panelAssignedComputers.Size = new System.Drawing.Size(191, 267);
            this.panelAssignedComputers.TabIndex = 9;
            // 
            // assignedComputersLabel
            // 
            this.assignedComputersLabel.AutoSize = false;
            this.assignedComputersLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.assignedComputersLabel.Location = new System.Drawing.Point(0, 0);
            this.assignedComputersLabel.Name = "assignedComputersLabel";
            this.assignedComputersLabel.Size = new System.Drawing.Size(191, 18);
            this.assignedComputersLabel.TabIndex = 0;
            this.assignedComputersLabel.Text = "Assigned Computers:";
            // 
            // availableComputersListControl
            // 
            this.availableComputersListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.availableComputersListControl.Location = new System.Drawing.Point(0, 18);
            this.availableComputersListControl.Name = "availableComputersListControl";
            this.availableComputersListControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.availableComputersListControl.Size = new System.Drawing.Size(191, 249);
            this.availableComputersListControl.TabIndex = 6;
            // 
            // availableComputersLabel
            // 
            this.availableComputersLabel.AutoSize = false;
            this.availableComputersLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.availableComputersLabel.Location = new System.Drawing.Point(0, 0);
            this.availableComputersLabel.Name = "availableComputersLabel";
            this.availableComputersLabel.Size = new System.Drawing.Size(191, 18);
            this.availableComputersLabel.TabIndex = 0;
            this.availableComputersLabel.Text = "Available Computers:";
            // 
            // panelAvailableComputers
            // 
            this.panelAvailableComputers.Controls.Add(this.availableComputersListControl);
            this.panelAvailableComputers.Controls.Add(this.availableComputersLabel);
            // 
            // panelAvailableComputers.RootElement
            // 
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelAvailableComputers.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.panelAvailableComputers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAvailableComputers.Location = new System.Drawing.Point(3, 3);
            this.panelAvailableComputers.Name = "panelAvailableComputers";
            this.panelAvailableComputers.Size = new System.Drawing.Size(191, 267);
            this.panelAvailableComputers.TabIndex = 8;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panelAvailableComputers, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelAssignedComputers, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelMiddleButtons, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(100, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(431, 273);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // panelMiddleContents
            // 
            this.panelMiddleContents.BackColor = System.Drawing.Color.White;
            this.panelMiddleContents.Controls.Add(this.tableLayoutPanel1);
            this.panelMiddleContents.Controls.Add(this.panelLeftButtons);
            // 
            // panelMiddleContents.RootElement
            // 
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelMiddleContents.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.panelMiddleContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddleContents.Location = new System.Drawing.Point(0, 50);
            this.panelMiddleContents.Name = "panelMiddleContents";
            this.panelMiddleContents.Size = new System.Drawing.Size(535, 279);
            this.panelMiddleContents.TabIndex = 13;
            // 
            // topPanel
            // 
            this.topPanel.BackColor = System.Drawing.Color.White;
            this.topPanel.Controls.Add(this.textBoxComputerName);
            this.topPanel.Controls.Add(this.buttonAddToList);
            // 
            // topPanel.RootElement
            // 
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.topPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(535, 50);
            this.topPanel.TabIndex = 12;
            // 
            // AMManageComputersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panel1);
            this.Name = "AMManageComputersControl";
            this.Size = new System.Drawing.Size(535, 329);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonAddToList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonImportComputers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGenerate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonImportFromAd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelLeftButtons)).EndInit();
            this.panelLeftButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxComputerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddleButtons)).EndInit();
            this.panelMiddleButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.moveRightAllButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveRightButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveLeftAllButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveLeftButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assignedComputersListControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelAssignedComputers)).EndInit();
            this.panelAssignedComputers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.assignedComputersLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableComputersListControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableComputersLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelAvailableComputers)).EndInit();
            this.panelAvailableComputers.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddleContents)).EndInit();
            this.panelMiddleContents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private Telerik.WinControls.UI.RadPanel panelMiddleContents;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Telerik.WinControls.UI.RadPanel panelAvailableComputers;
        private Telerik.WinControls.UI.RadListControl availableComputersListControl;
        private Telerik.WinControls.UI.RadLabel availableComputersLabel;
        private Telerik.WinControls.UI.RadPanel panelAssignedComputers;
        private Telerik.WinControls.UI.RadListControl assignedComputersListControl;
        private Telerik.WinControls.UI.RadLabel assignedComputersLabel;
        private Telerik.WinControls.UI.RadPanel panelMiddleButtons;
        private Telerik.WinControls.UI.RadButton moveRightAllButton;
        private Telerik.WinControls.UI.RadButton moveRightButton;
        private Telerik.WinControls.UI.RadButton moveLeftAllButton;
        private Telerik.WinControls.UI.RadButton moveLeftButton;
        private Telerik.WinControls.UI.RadPanel panelLeftButtons;
        private Telerik.WinControls.UI.RadButton buttonImportComputers;
        private Telerik.WinControls.UI.RadButton buttonGenerate;
        private Telerik.WinControls.UI.RadButton buttonImportFromAd;
        private Telerik.WinControls.UI.RadButton buttonRemove;
        private Telerik.WinControls.UI.RadPanel topPanel;
        private Telerik.WinControls.UI.RadTextBox textBoxComputerName;
        private Telerik.WinControls.UI.RadButton buttonAddToList;
        protected System.Windows.Forms.Panel panel1;
    }
}
