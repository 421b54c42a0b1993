using System;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls;
public partial class FolderVariableControl : IDisposable
{
	private bool disposed= false;

    private System.ComponentModel.IContainer components;

	private SettingValueControls.FolderSettingValueControl folderValue;

	void IDisposable.Dispose()
    {
        // Do not re-create Dispose clean-up code here.
        // Calling Dispose(disposing: true) is required.
        Dispose(true);
		GC.SuppressFinalize(this);
	}

	~FolderVariableControl()
	{
		// Do not re-create Dispose clean-up code here.
		// Calling Dispose(disposing: false) is required.
		Dispose(false);
	}

	protected override void Dispose(bool disposing)
	{
		if (!disposed)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);

			if (disposing)
			{
				DisposeMethodsClass.DisposeCollectionOfControls(base.Controls);
			}

		}

		disposed = true;

	}

	private void InitializeComponent()
	{
		this.folderValue = new BraviDor.UI.Controls.SettingValueControls.FolderSettingValueControl();
		this.panelContent.SuspendLayout();
		this.SuspendLayout();
		// 
		// panelContent
		// 
		this.panelContent.Controls.Add(this.folderValue);
		// 
		// folderValue
		// 
		this.folderValue.Dock = System.Windows.Forms.DockStyle.Fill;
		this.folderValue.Location = new System.Drawing.Point(0, 0);
		this.folderValue.Name = "folderValue";
		this.folderValue.Path = "";
		this.folderValue.Size = new System.Drawing.Size(404, 26);
		this.folderValue.TabIndex = 0;
		this.folderValue.Value = null;
		this.folderValue.Changed += new System.EventHandler(this.FolderValueChanged);
		// 
		// FolderVariableControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.Name = "FolderVariableControl";
		this.panelContent.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
