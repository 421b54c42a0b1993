using System;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls;
public partial class FileVariableControl : IDisposable
{
	private bool disposed = false;

	private System.ComponentModel.IContainer components;

	private SettingValueControls.FileSettingValueControl fileValue;

	void IDisposable.Dispose()
	{
		// Do not re-create Dispose clean-up code here.
		// Calling Dispose(disposing: true) is required.
		Dispose(true);
        GC.SuppressFinalize(this);
    }

	~FileVariableControl()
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
				this.fileValue.Changed -= this.FileValueChanged;
				DisposeMethodsClass.DisposeCollectionOfControls(panelContent.Controls);
				DisposeMethodsClass.DisposeCollectionOfControls(base.Controls);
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
		this.fileValue = new BraviDor.UI.Controls.SettingValueControls.FileSettingValueControl();
		((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
		this.panelContent.SuspendLayout();
		this.SuspendLayout();
		// 
		// panelContent
		// 
		this.panelContent.Controls.Add(this.fileValue);
		this.panelContent.Location = new System.Drawing.Point(247, 0);
		this.panelContent.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
		this.panelContent.Size = new System.Drawing.Size(554, 35);
		// 
		// fileValue
		// 
		this.fileValue.Dock = System.Windows.Forms.DockStyle.Fill;
		this.fileValue.Location = new System.Drawing.Point(0, 0);
		this.fileValue.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
		this.fileValue.Name = "fileValue";
		this.fileValue.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
		this.fileValue.Path = "";
		this.fileValue.Size = new System.Drawing.Size(554, 35);
		this.fileValue.TabIndex = 0;
		this.fileValue.Value = null;
		this.fileValue.Changed += new System.EventHandler(this.FileValueChanged);
		// 
		// FileVariableControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
		this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.Name = "FileVariableControl";
		this.Size = new System.Drawing.Size(848, 35);
		((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
		this.panelContent.ResumeLayout(false);
		this.ResumeLayout(false);

	}
}
