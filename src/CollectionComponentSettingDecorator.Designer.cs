namespace BraviDor.UI.Controls
{
	using Telerik.WinControls;
	using Telerik.WinControls.UI;

	public partial class CollectionComponentSettingDecorator
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private RadPanel panelVariable;
		private RadPanel panelAddedBehaviour;
		private RadCheckBox checkBoxConfigured;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DiposeControls();
			}

			if (!disposed)
			{
				if (disposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			disposed = true;
		}

		private void DiposeControls()
		{
			this.checkBoxConfigured.ToggleStateChanged -= new StateChangedEventHandler(this.CheckBoxConfiguredToggleStateChanged);

			if (this.originalAbstractVariableControl != null && !this.originalAbstractVariableControl.IsDisposed)
			{
				this.originalAbstractVariableControl.Changed -= new System.EventHandler(this.OriginalAbstractVariableControlChanged);
				this.originalAbstractVariableControl.Dispose();
				this.originalAbstractVariableControl = null;
			}
			if (this.currentVariableControl != null && !this.currentVariableControl.IsDisposed)
			{
				this.currentVariableControl.Changed -= new System.EventHandler(this.OriginalAbstractVariableControlChanged);
				this.currentVariableControl.Dispose();
				this.currentVariableControl = null;
			}

			Entities.DisposeMethodsClass.DisposeCollectionOfControls(Controls);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelVariable = new Telerik.WinControls.UI.RadPanel();
			this.panelAddedBehaviour = new Telerik.WinControls.UI.RadPanel();
			this.checkBoxConfigured = new Telerik.WinControls.UI.RadCheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.panelVariable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelAddedBehaviour)).BeginInit();
			this.panelAddedBehaviour.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxConfigured)).BeginInit();
			this.SuspendLayout();
			// 
			// panelVariable
			// 
			this.panelVariable.BackColor = System.Drawing.Color.White;
			this.panelVariable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelVariable.Location = new System.Drawing.Point(0, 0);
			this.panelVariable.Name = "panelVariable";
			this.panelVariable.Size = new System.Drawing.Size(543, 26);
			this.panelVariable.TabIndex = 0;
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelVariable.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// panelAddedBehaviour
			// 
			this.panelAddedBehaviour.BackColor = System.Drawing.Color.White;
			this.panelAddedBehaviour.Controls.Add(this.checkBoxConfigured);
			this.panelAddedBehaviour.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelAddedBehaviour.Location = new System.Drawing.Point(543, 0);
			this.panelAddedBehaviour.Name = "panelAddedBehaviour";
			this.panelAddedBehaviour.Size = new System.Drawing.Size(57, 26);
			this.panelAddedBehaviour.TabIndex = 1;
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelAddedBehaviour.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// checkBoxConfigured
			// 
			this.checkBoxConfigured.Location = new System.Drawing.Point(20, 3);
			this.checkBoxConfigured.Name = "checkBoxConfigured";
			this.checkBoxConfigured.Size = new System.Drawing.Size(15, 15);
			this.checkBoxConfigured.TabIndex = 0;
			this.checkBoxConfigured.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.CheckBoxConfiguredToggleStateChanged);			
			// 
			// CollectionComponentSettingDecorator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.panelVariable);
			this.Controls.Add(this.panelAddedBehaviour);
			this.Name = "CollectionComponentSettingDecorator";
			this.Size = new System.Drawing.Size(600, 26);
			((System.ComponentModel.ISupportInitialize)(this.panelVariable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelAddedBehaviour)).EndInit();
			this.panelAddedBehaviour.ResumeLayout(false);
			this.panelAddedBehaviour.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxConfigured)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
