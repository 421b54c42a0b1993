namespace BraviDor.UI.Controls
{
partial class LogReaderForm
{

	///<summary>
	///Required designer variable.
	///</summary>
	private System.ComponentModel.IContainer components = null;

	///<summary>
	///Framework Form overrides dispose to clean up the component list.
	///</summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void Dispose(bool disposing)
	{
		try
		{
			if (disposing && components != null) {
				components.Dispose();
			}
		}
		finally
		{
			base.Dispose(disposing);
		}
	}


	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	[System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		this.panelBottom = new System.Windows.Forms.Panel();
		this.checkBoxIgnore = new Telerik.WinControls.UI.RadCheckBox();
		this.buttonClose = new Telerik.WinControls.UI.RadButton();
		this.panelContents = new Telerik.WinControls.UI.RadPanel();
		this.gridViewLog = new Telerik.WinControls.UI.RadGridView();
		this.panelBottom.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.checkBoxIgnore)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.panelContents)).BeginInit();
		this.panelContents.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.gridViewLog)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.gridViewLog.MasterTemplate)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		//
		//panelBottom
		//
		this.panelBottom.Controls.Add(this.checkBoxIgnore);
		this.panelBottom.Controls.Add(this.buttonClose);
		this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panelBottom.Location = new System.Drawing.Point(5, 342);
		this.panelBottom.Name = "panelBottom";
		this.panelBottom.Size = new System.Drawing.Size(653, 32);
		this.panelBottom.TabIndex = 1;
		//
		//checkBoxIgnore
		//
		this.checkBoxIgnore.Location = new System.Drawing.Point(1, 11);
		this.checkBoxIgnore.Name = "checkBoxIgnore";
		this.checkBoxIgnore.Size = new System.Drawing.Size(174, 18);
		this.checkBoxIgnore.TabIndex = 1;
		this.checkBoxIgnore.Text = "Ignore SystemScheduled event";
		//
		//buttonClose
		//
		this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.buttonClose.Location = new System.Drawing.Point(568, 8);
		this.buttonClose.Name = "buttonClose";
		this.buttonClose.Size = new System.Drawing.Size(85, 24);
		this.buttonClose.TabIndex = 0;
		this.buttonClose.Text = "Close";
		//
		//panelContents
		//
		this.panelContents.Controls.Add(this.gridViewLog);
		this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelContents.Location = new System.Drawing.Point(5, 5);
		this.panelContents.Name = "panelContents";
		this.panelContents.Padding = new System.Windows.Forms.Padding(1);
		this.panelContents.Size = new System.Drawing.Size(653, 337);
		this.panelContents.TabIndex = 2;
		//
		//gridViewLog
		//
		this.gridViewLog.Dock = System.Windows.Forms.DockStyle.Fill;
		this.gridViewLog.Location = new System.Drawing.Point(1, 1);
		this.gridViewLog.Name = "gridViewLog";
		this.gridViewLog.Size = new System.Drawing.Size(651, 335);
		this.gridViewLog.TabIndex = 1;
		//
		//LogReaderForm
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
		this.BackColor = System.Drawing.Color.White;
		this.ClientSize = new System.Drawing.Size(663, 379);
		this.Controls.Add(this.panelContents);
		this.Controls.Add(this.panelBottom);
		this.Name = "LogReaderForm";
		this.Padding = new System.Windows.Forms.Padding(5);
		this.RootElement.ApplyShapeToControl = true;
		this.Text = "Log Reader";
		this.ThemeName = "ControlDefault";
		this.panelBottom.ResumeLayout(false);
		this.panelBottom.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.checkBoxIgnore)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.panelContents)).EndInit();
		this.panelContents.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.gridViewLog.MasterTemplate)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.gridViewLog)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);

	}

	private System.Windows.Forms.Panel panelBottom;
	private Telerik.WinControls.UI.RadButton buttonClose;
	private Telerik.WinControls.UI.RadPanel panelContents;
	private Telerik.WinControls.UI.RadGridView gridViewLog;
	private Telerik.WinControls.UI.RadCheckBox checkBoxIgnore;
}
}
