using System.ComponentModel;
using System.Diagnostics;

namespace BraviDor.UI.Controls
{
public partial class LoadingPanel
{
	//UserControl overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		if ((disposing) && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	//Required by the Windows Form Designer
	private IContainer components;

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	[DebuggerStepThrough()]
	private void InitializeComponent()
	{
		this.panelLoading = new Telerik.WinControls.UI.RadPanel();
		this.panelContents = new Telerik.WinControls.UI.RadPanel();
		((System.ComponentModel.ISupportInitialize)(this.panelLoading)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.panelContents)).BeginInit();
		this.SuspendLayout();
		//
		//panelLoading
		//
		this.panelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelLoading.Location = new System.Drawing.Point(0, 0);
		this.panelLoading.Name = "panelLoading";
		this.panelLoading.Padding = new System.Windows.Forms.Padding(5);
		this.panelLoading.Size = new System.Drawing.Size(139, 105);
		this.panelLoading.TabIndex = 0;
		this.panelLoading.Text = "Loading...";
		this.panelLoading.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
		//
		//panelContents
		//
		this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelContents.Location = new System.Drawing.Point(0, 0);
		this.panelContents.Name = "panelContents";
		this.panelContents.Size = new System.Drawing.Size(139, 105);
		this.panelContents.TabIndex = 1;
		//
		//LoadingPanel
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
		this.Controls.Add(this.panelLoading);
		this.Controls.Add(this.panelContents);
		this.Name = "LoadingPanel";
		this.Size = new System.Drawing.Size(139, 105);
		((System.ComponentModel.ISupportInitialize)(this.panelLoading)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.panelContents)).EndInit();
		this.ResumeLayout(false);

	}

	#region Controls fields
	private Telerik.WinControls.UI.RadPanel panelLoading;
	private Telerik.WinControls.UI.RadPanel panelContents;
	#endregion

}
}
