using System;
using BraviDor.Data;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls;

public partial class StringVariableControl : IDisposable
{
	private bool disposed = false;

	private System.ComponentModel.IContainer components;

	private SettingValueControls.StringSettingValueControl stringValue;

	void IDisposable.Dispose()
	{
		// Do not re-create Dispose clean-up code here.
		// Calling Dispose(disposing: true) is required.
		Dispose(true);
        GC.SuppressFinalize(this);
    }

	~StringVariableControl()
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
				DisposeMethodsClass.DisposeCollectionOfControls(panelContent.Controls);
				DisposeMethodsClass.DisposeCollectionOfControls(base.Controls);

				ButtonFilter.Dispose();
			}

			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);

		}

		disposed = true;

	}
	#region Component Designer generated code

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.stringValue = new BraviDor.UI.Controls.SettingValueControls.StringSettingValueControl();
		this.panelContent.SuspendLayout();
		this.SuspendLayout();
		// 
		// panelContent
		// 
		this.panelContent.Controls.Add(this.stringValue);
		// 
		// stringValue
		// 
		this.stringValue.Dock = System.Windows.Forms.DockStyle.Fill;
		this.stringValue.Location = new System.Drawing.Point(0, 0);
		this.stringValue.Name = "stringValue";
		this.stringValue.Size = new System.Drawing.Size(404, 26);
		this.stringValue.TabIndex = 0;
		this.stringValue.Value = null;
		this.stringValue.Changed += new System.EventHandler(this.StringValueChanged);
		// 
		// StringVariableControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.Name = "StringVariableControl";
		this.panelContent.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion
}
