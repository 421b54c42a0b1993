namespace BraviDor.UI.Controls.SettingValueControls
{
	partial class BoolSettingValueControl
	{
		private System.ComponentModel.IContainer components;
		private Telerik.WinControls.UI.RadRadioButton radioButtonFalse;
		private Telerik.WinControls.UI.RadRadioButton radioButtonTrue;
		
		private void InitializeComponent()
		{
			this.radioButtonFalse = new Telerik.WinControls.UI.RadRadioButton();
			this.radioButtonTrue = new Telerik.WinControls.UI.RadRadioButton();
			((System.ComponentModel.ISupportInitialize)(this.radioButtonFalse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioButtonTrue)).BeginInit();
			this.SuspendLayout();
			// 
			// radioButtonFalse
			// 
			this.radioButtonFalse.Dock = System.Windows.Forms.DockStyle.Left;
			this.radioButtonFalse.Location = new System.Drawing.Point(42, 2);
			this.radioButtonFalse.Name = "radioButtonFalse";
			this.radioButtonFalse.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.radioButtonFalse.Size = new System.Drawing.Size(48, 18);
			this.radioButtonFalse.TabIndex = 1;
			this.radioButtonFalse.TabStop = true;
			this.radioButtonFalse.Text = "False";
			// 
			// radioButtonTrue
			// 
			this.radioButtonTrue.Dock = System.Windows.Forms.DockStyle.Left;
			this.radioButtonTrue.Location = new System.Drawing.Point(0, 2);
			this.radioButtonTrue.Name = "radioButtonTrue";
			this.radioButtonTrue.Size = new System.Drawing.Size(42, 18);
			this.radioButtonTrue.TabIndex = 0;
			this.radioButtonTrue.TabStop = true;
			this.radioButtonTrue.Text = "True";
			this.radioButtonTrue.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
			this.radioButtonTrue.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadioButtonTrueToggleStateChanged);
			// 
			// BoolSettingValueControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.radioButtonFalse);
			this.Controls.Add(this.radioButtonTrue);
			this.Name = "BoolSettingValueControl";
			this.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.Size = new System.Drawing.Size(400, 26);
			((System.ComponentModel.ISupportInitialize)(this.radioButtonFalse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioButtonTrue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
