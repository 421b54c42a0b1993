using System;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls;
public partial class ListVariableControl : IDisposable
{
    private bool disposed=false;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

	private SettingValueControls.ListSettingValueControl listValue;

	void IDisposable.Dispose()
    {
        // Do not re-create Dispose clean-up code here.
        // Calling Dispose(disposing: true) is required.
        Dispose(true);
		GC.SuppressFinalize(this);
	}

	~ListVariableControl()
	{
		// Do not re-create Dispose clean-up code here.
		// Calling Dispose(disposing: false) is required.
		Dispose(false);
	}

	protected override void Dispose(bool disposing)
	{
		if (!disposed)
		{
			if (disposing)
			{
				this.listValue.Changed -= this.ListValueChanged;

				DisposeMethodsClass.DisposeCollectionOfControls(this.panelContent.Controls);
				DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
			}

			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);

		}

		disposed = true;

	}

	private void InitializeComponent()
	{
		this.listValue = new BraviDor.UI.Controls.SettingValueControls.ListSettingValueControl();
		this.panelContent.SuspendLayout();
		this.SuspendLayout();
		// 
		// panelContent
		// 
		this.panelContent.Controls.Add(this.listValue);
		// 
		// listValue
		// 
		this.listValue.Dock = System.Windows.Forms.DockStyle.Fill;
		this.listValue.Location = new System.Drawing.Point(0, 0);
		this.listValue.Name = "listValue";
		this.listValue.SelectedValue = "";
		this.listValue.Size = new System.Drawing.Size(404, 26);
		this.listValue.TabIndex = 0;
		this.listValue.Changed += new System.EventHandler(this.ListValueChanged);
		// 
		// ListVariableControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.Name = "ListVariableControl";
		this.panelContent.ResumeLayout(false);
		this.ResumeLayout(false);

	}
}
