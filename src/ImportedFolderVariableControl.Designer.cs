namespace BraviDor.UI.Controls;
public partial class ImportedFolderVariableControl
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

	private SettingValueControls.ImportFolderSettingValueControl importFolderSettingValueControl;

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
		this.importFolderSettingValueControl = new BraviDor.UI.Controls.SettingValueControls.ImportFolderSettingValueControl();
		this.panelContent.SuspendLayout();
		this.SuspendLayout();
		// 
		// panelContent
		// 
		this.panelContent.Controls.Add(this.importFolderSettingValueControl);
		// 
		// importFolderSettingValueControl
		// 
		this.importFolderSettingValueControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.importFolderSettingValueControl.FolderName = "";
		this.importFolderSettingValueControl.Location = new System.Drawing.Point(0, 0);
		this.importFolderSettingValueControl.Name = "importFolderSettingValueControl";
		this.importFolderSettingValueControl.Size = new System.Drawing.Size(404, 26);
		this.importFolderSettingValueControl.TabIndex = 0;
		this.importFolderSettingValueControl.Value = null;
		this.importFolderSettingValueControl.Changed += new System.EventHandler(this.ImportFolderSettingValueControlChanged);
		// 
		// ImportedFolderVariableControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.Name = "ImportedFolderVariableControl";
		this.panelContent.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
}
