namespace BraviDor.UI.Controls;
public partial class GroupVariableControl
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

	private SettingValueControls.GroupSettingValueControl groupValue;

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
		this.groupValue = new BraviDor.UI.Controls.SettingValueControls.GroupSettingValueControl();
		this.panelContent.SuspendLayout();
		this.SuspendLayout();
		// 
		// panelContent
		// 
		this.panelContent.Controls.Add(this.groupValue);
		// 
		// groupValue
		// 
		this.groupValue.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupValue.Location = new System.Drawing.Point(0, 0);
		this.groupValue.Size = new System.Drawing.Size(404, 26);
		this.groupValue.TabIndex = 0;
		this.groupValue.Value = null;
		this.groupValue.Changed += new System.EventHandler(this.GroupValueChanged);
		// 
		// GroupVariableControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.Name = "GroupVariableControl";
		this.panelContent.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	#endregion
}
