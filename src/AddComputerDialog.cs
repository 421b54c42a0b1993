/*
 * Offers a multi-select list of computers from the environment and returns the chosen ones once
 * Add is pressed. The list is built on Load, so FilteredComputers and AdditionalComputers must be
 * assigned before the dialog is shown. A computer in FilteredComputers is always hidden; failing
 * that, one in AdditionalComputers is shown, and any other is shown only when its CollectionId
 * equals Guid.Empty. The Add button stays disabled until at least one item is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls
{
	public class AddComputerDialog : AMDialog
	{
		private BindingList<BraviDor.Data.Computer> dataSource;
		private System.ComponentModel.IContainer components;
		private RadListControl listBoxComputers;

		public List<BraviDor.Data.Computer> FilteredComputers;
		public List<BraviDor.Data.Computer> AdditionalComputers;

		public AddComputerDialog()
		{
			InitializeComponent();
			this.ButtonOkClick += ButtonAddClick;
			this.ButtonOkText = "Add";
			this.ButtonOkEnabled = false;
		}

		public List<BraviDor.Data.Computer> Computers
		{
			get
			{
				var retComputers = new List<BraviDor.Data.Computer>();
				// Each selected item's DataBoundItem is the Computer it was bound from, so the
				// result follows the current selection.
				foreach(var item in listBoxComputers.SelectedItems.ToList())
				{
					retComputers.Add((BraviDor.Data.Computer)item.DataBoundItem);
				}
				return retComputers;
			}
		}

		private void ButtonAddClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void AddComputerDialogLoad(object sender, EventArgs e)
		{
			SetData();
		}

		private void SetData()
		{
			listBoxComputers.Items.Clear();
			var computers = UIDataController.Controller.Environment.Computers;
			// With no computers the list is left cleared and no data source is bound.
			if(computers.Count > 0)
			{
				dataSource = new BindingList<BraviDor.Data.Computer>(computers.Where(IsComputerVisible).ToList());
				listBoxComputers.DataSource = dataSource;
			}
		}

		private bool IsComputerVisible(BraviDor.Data.Computer computer)
		{
			if(FilteredComputers != null)
			{
				// Matching is by Id, not by reference.
				var filteredComputer = FilteredComputers.FirstOrDefault(c => c.Id == computer.Id);
				//if filtered collection contains computer, do not display it.
				if(filteredComputer != null)
					return false;
			}

			// Checked after the filter, so a computer listed in both FilteredComputers and
			// AdditionalComputers stays hidden.
			if(AdditionalComputers != null)
			{
				var possibleComputer = AdditionalComputers.FirstOrDefault(c => c.Id == computer.Id);
				if(possibleComputer != null)
					return true;
			}

			return computer.CollectionId == Guid.Empty;
		}

		private void ListBoxComputersSelectedIndexChanged(object sender, PositionChangedEventArgs e)
		{
			// Enables Add for one or more selected items and disables it again when the selection
			// is emptied.
			this.ButtonOkEnabled = listBoxComputers.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBoxComputers = new Telerik.WinControls.UI.RadListControl();
			this.panelLabel = new Telerik.WinControls.UI.RadPanel();
			this.label2 = new Telerik.WinControls.UI.RadLabel();
			this.label1 = new Telerik.WinControls.UI.RadLabel();
			this.panel1 = new Telerik.WinControls.UI.RadPanel();
			((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
			this.panelContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.listBoxComputers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLabel)).BeginInit();
			this.panelLabel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			//
			// panelContent
			//
			this.panelContent.Controls.Add(this.listBoxComputers);
			this.panelContent.Controls.Add(this.panelLabel);
			this.panelContent.Location = new System.Drawing.Point(10, 5);
			this.panelContent.Padding = new System.Windows.Forms.Padding(5);
			this.panelContent.RootElement.Padding = new System.Windows.Forms.Padding(5);
			this.panelContent.Size = new System.Drawing.Size(300, 364);
			//
			// listBoxComputers
			//
			this.listBoxComputers.BackColor = System.Drawing.Color.White;
			this.listBoxComputers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxComputers.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
			this.listBoxComputers.ForeColor = System.Drawing.SystemColors.WindowText;
			this.listBoxComputers.ItemHeight = 15;
			this.listBoxComputers.Location = new System.Drawing.Point(5, 88);
			this.listBoxComputers.Name = "listBoxComputers";
			this.listBoxComputers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxComputers.Size = new System.Drawing.Size(290, 271);
			this.listBoxComputers.TabIndex = 3;
			this.listBoxComputers.SelectedIndexChanged += new PositionChangedEventHandler(this.ListBoxComputersSelectedIndexChanged);
			//
			// panelLabel
			//
			this.panelLabel.BackColor = System.Drawing.Color.White;
			this.panelLabel.Controls.Add(this.label2);
			this.panelLabel.Controls.Add(this.label1);
			this.panelLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLabel.Location = new System.Drawing.Point(5, 5);
			this.panelLabel.Name = "panelLabel";
			this.panelLabel.Size = new System.Drawing.Size(290, 83);
			this.panelLabel.TabIndex = 5;
			((Telerik.WinControls.RadElement)((Telerik.WinControls.RadElement)((BorderPrimitive)(this.panelLabel.GetChildAt(0).GetChildAt(1))))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			//
			// label2
			//
			this.label2.AutoSize = false;
			this.label2.Font = new Font("Segoe UI", 9F);
			this.label2.Location = new System.Drawing.Point(0, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(289, 52);
			this.label2.TabIndex = 1;
			this.label2.Text = "<html>Only available computers known to AM are displayed. To add computers to the list use \"Manage computers\" action in the Actions menu.</html>";
			//
			// label1
			//
			this.label1.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 61);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "Available Computers:";
			//
			// panel1
			//
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(200, 100);
			this.panel1.TabIndex = 0;
			//
			// AddComputerDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(315, 411);
			this.Name = "AddComputerDialog";
			this.Padding = new System.Windows.Forms.Padding(10, 5, 5, 10);
			this.RootElement.ApplyShapeToControl = true;
			this.Text = "Add Computer to Collection";
			this.Load += this.AddComputerDialogLoad;
			((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
			this.panelContent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.listBoxComputers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLabel)).EndInit();
			this.panelLabel.ResumeLayout(false);
			this.panelLabel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private RadPanel panelLabel;
		private RadLabel label1;
		private RadLabel label2;
		private RadPanel panel1;
	}
}
