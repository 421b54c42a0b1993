namespace BraviDor.UI.Controls;
public partial class ImportedFileVariableControl
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

	private SettingValueControls.ImportFileSettingValueControl importFileSettingValueControl;

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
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
		this.importFileSettingValueControl = new BraviDor.UI.Controls.SettingValueControls.ImportFileSettingValueControl();
		this.panelContent.SuspendLayout();
		this.SuspendLayout();
		// 
		// panelContent
		// 
		this.panelContent.Controls.Add(this.importFileSettingValueControl);
		// 
		// importFileSettingValueControl
		// 
		this.importFileSettingValueControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.importFileSettingValueControl.FileName = "";
		this.importFileSettingValueControl.Location = new System.Drawing.Point(0, 0);
		this.importFileSettingValueControl.Name = "importFileSettingValueControl";
		this.importFileSettingValueControl.Size = new System.Drawing.Size(404, 26);
		this.importFileSettingValueControl.TabIndex = 0;
		this.importFileSettingValueControl.Value = null;
		this.importFileSettingValueControl.Changed += new System.EventHandler(this.ImportFileSettingValueControlChanged);
		// 
		// ImportedFileVariableControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.Name = "ImportedFileVariableControl";
		this.panelContent.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
}
