namespace BraviDor.UI.Controls {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using BraviDor.Data;
	using AMDialogs;
	using Telerik.WinControls.UI;
	using System.Drawing;

	/// <summary>
	/// CollectionComputersView - List of computers in the collection with an add and remove button
	/// it is the collection-tabview for the computers in a collection
	/// </summary>
	partial class CollectionComputersView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private RadPanel panelLabel;
		private RadLabel label1;
		private AMListView listViewComputers;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				if (disposing)
				{
					this.listViewComputers.ListViewControl.ItemRemoved -= new Telerik.WinControls.UI.ListViewItemEventHandler(this.ListViewComputersItemRemoved);

					this.listViewComputers.ButtonAddClick -= new System.EventHandler(this.ButtonAddClick);
					this.listViewComputers.ButtonRemoveClick -= new System.EventHandler(this.ButtonRemoveClick);

					Entities.DisposeMethodsClass.DisposeCollectionOfControls(Controls);
				}

				if (disposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			_disposed = true;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelLabel = new Telerik.WinControls.UI.RadPanel();
			this.label1 = new Telerik.WinControls.UI.RadLabel();
			this.listViewComputers = new AMListView();


			((System.ComponentModel.ISupportInitialize)(this.panelLabel)).BeginInit();
			this.panelLabel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelLabel
			// 
			this.panelLabel.Controls.Add(this.label1);
			this.panelLabel.Dock = DockStyle.Top;
			this.panelLabel.Location = new System.Drawing.Point(15, 0);
			this.panelLabel.Name = "panelLabel";
			this.panelLabel.Size = new System.Drawing.Size(489, 46);
			this.panelLabel.TabIndex = 2;
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelLabel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// label1
			// 
			this.label1.AutoSize = false;
			this.label1.Dock = DockStyle.Fill;
			this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(489, 46);
			this.label1.TabIndex = 0;
			this.label1.Text = "Computers added to this collection";
			this.label1.TextAlignment = ContentAlignment.MiddleLeft;
			// 
			// listViewComputers
			// 



			this.listViewComputers.ButtonAddText = "Add";
			this.listViewComputers.ButtonAddTooltip = "Add Computer";
			this.listViewComputers.ButtonRemoveText = "Remove";
			this.listViewComputers.ButtonRemoveTooltip = "Remove selected Computer(s)";
			this.listViewComputers.Dock = DockStyle.Fill;
			this.listViewComputers.Location = new System.Drawing.Point(15, 46);
			this.listViewComputers.Name = "listViewComputers";
			this.listViewComputers.Size = new System.Drawing.Size(489, 548);
			this.listViewComputers.TabIndex = 3;
			this.listViewComputers.ButtonAddClick += new System.EventHandler(this.ButtonAddClick);
			this.listViewComputers.ButtonRemoveClick += new System.EventHandler(this.ButtonRemoveClick);
			// 
			// CollectionComputersView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.listViewComputers);
			this.Controls.Add(this.panelLabel);
			this.Name = "CollectionComputersView";
			this.Padding = new Padding(15, 0, 15, 5);
			this.Size = new System.Drawing.Size(519, 599);
			((System.ComponentModel.ISupportInitialize)(this.panelLabel)).EndInit();
			this.panelLabel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
