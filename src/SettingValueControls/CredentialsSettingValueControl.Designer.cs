namespace BraviDor.UI.Controls.SettingValueControls
{
	partial class CredentialsSettingValueControl
	{
		private System.ComponentModel.IContainer components;
		private Telerik.WinControls.UI.RadTextBox textBoxPassValue;
		private Telerik.WinControls.UI.RadTextBox textBoxUserValue;
		
		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.textBoxPassValue = new Telerik.WinControls.UI.RadTextBox();
			this.textBoxUserValue = new Telerik.WinControls.UI.RadTextBox();
			((System.ComponentModel.ISupportInitialize)(this.textBoxPassValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxUserValue)).BeginInit();
			this.SuspendLayout();
			// 
			// textBoxPassValue
			// 
			this.textBoxPassValue.AutoSize = false;
			this.textBoxPassValue.Dock = System.Windows.Forms.DockStyle.Right;
			this.textBoxPassValue.Location = new System.Drawing.Point(326, 1);
			this.textBoxPassValue.MaximumSize = new System.Drawing.Size(0, 22);
			this.textBoxPassValue.Name = "textBoxPassValue";
			this.textBoxPassValue.PasswordChar = '*';
			this.textBoxPassValue.RootElement.MaxSize = new System.Drawing.Size(0, 22);
			this.textBoxPassValue.Size = new System.Drawing.Size(0, 22);
			this.textBoxPassValue.TabIndex = 3;
			this.textBoxPassValue.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// textBoxUserValue
			// 
			this.textBoxUserValue.AutoSize = false;
			this.textBoxUserValue.Dock = System.Windows.Forms.DockStyle.Left;
			this.textBoxUserValue.Location = new System.Drawing.Point(0, 1);
			this.textBoxUserValue.MaximumSize = new System.Drawing.Size(0, 22);
			this.textBoxUserValue.Name = "textBoxUserValue";
			this.textBoxUserValue.RootElement.MaxSize = new System.Drawing.Size(0, 22);
			this.textBoxUserValue.Size = new System.Drawing.Size(0, 22);
			this.textBoxUserValue.TabIndex = 2;
			this.textBoxUserValue.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// CredentialsSettingValueControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.textBoxPassValue);
			this.Controls.Add(this.textBoxUserValue);
			this.Name = "CredentialsSettingValueControl";
			this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.Size = new System.Drawing.Size(326, 27);
			((System.ComponentModel.ISupportInitialize)(this.textBoxPassValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxUserValue)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
