/*
 * Edits a boolean setting with a True/False pair of radio buttons, where the checked state of the
 * True button is the value. Reading Value always re-reads that button, and a change to it raises
 * Changed and refreshes the stored field.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

#endregion

namespace BraviDor.UI.Controls.SettingValueControls
{
	/// <summary>
	/// Description of BoolSettingValueControl.
	/// </summary>
	public partial class BoolSettingValueControl : UserControl, IValueControl, IDisposable
	{
		private bool value;
		
		public BoolSettingValueControl()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Setting checks one button and clears the other, so exactly one shows the value.
		/// </summary>
		public bool Value {
			get {
				DoBinding();
				return value;
			}
			set {
				this.value = value;
				radioButtonTrue.IsChecked = value;
				radioButtonFalse.IsChecked = !value;
				SetTabStopsForRadioButtons();
			}
		}
		
		public event EventHandler Changed;
		public void OnChanged(EventArgs e)
		{
			if (Changed != null)
				Changed(this, e);
		}
		
		private void DoBinding()
		{
			value = (radioButtonTrue.IsChecked);
		}
		
		#region IValueControl

		object IValueControl.Value {
			get { return Value; }
		}
		
		Type IValueControl.Type {
			get { return typeof(bool); }
		}

		/// <summary>
		/// A boolean always has a value, so the control never reports empty.
		/// </summary>
		bool IValueControl.IsEmpty {
			get { return false; }
		}
		
		#endregion		
		
		/// <summary>
		/// Changed is raised before the field is refreshed. Listeners that read Value still get the
		/// new state because the getter re-reads the button.
		/// </summary>
		private void RadioButtonTrueToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			OnChanged(args);
			DoBinding();
			SetTabStopsForRadioButtons();
		}
		private bool disposed = false;
		
		#region IDisposable Members
		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
		
		~BoolSettingValueControl()
		{
			Dispose(false);
		}

		public void SetTabStopsForRadioButtons()
		{
			radioButtonFalse.TabStop = true;
			radioButtonTrue.TabStop = true;
		}
		/// <summary>
		/// The disposed flag makes repeated calls do nothing. The event handler is detached and the
		/// child controls are disposed only on an explicit Dispose, not from the finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!this.disposed) {
				if(disposing) {
					this.radioButtonTrue.ToggleStateChanged -= RadioButtonTrueToggleStateChanged;
				
					BraviDor.UI.Entities.DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);

					// dispose managed components
					if (this.components != null) {
						this.components.Dispose();
					}
				}
				base.Dispose(disposing);
			}
			this.disposed = true;
		}
	}
}
