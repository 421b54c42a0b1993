/*
 * Edits a user name and password pair with two text boxes that each take half the control's width,
 * the password box masking its text. The held Credentials object is a clone of the assigned one
 * and is refreshed from both boxes whenever text changes or Value is read. Typing raises Changed,
 * and a control with no credentials creates an object on the first input.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraviDor.UI.Entities;
using System.Drawing;
using Telerik.WinControls.UI;

using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Controls.AMDialogs;

#endregion

namespace BraviDor.UI.Controls.SettingValueControls
{
	/// <summary>
	/// Description of CredentialsSettingValueControl.
	/// </summary>
	public partial class CredentialsSettingValueControl : UserControl, IValueControl
	{
		private BraviDor.Data.Types.Credentials value;
		public CredentialsSettingValueControl()
		{
			InitializeComponent();
			((TextBox)textBoxPassValue.TextBoxElement.TextBoxItem.HostedControl).UseSystemPasswordChar = true;
			SizeChanged += CredentialsSettingValueControlSizeChanged;
			textBoxPassValue.Width = this.Width / 2;
			textBoxUserValue.Width = this.Width / 2;
		}
		
		/// <summary>
		/// Keeps both boxes at half the width, e.g. a 326-pixel control gives 163 pixels per box.
		/// The maximum size is updated with the width so each box stays capped at that half.
		/// </summary>
		void CredentialsSettingValueControlSizeChanged(object sender, EventArgs e)
		{
			this.textBoxPassValue.MaximumSize = new Size(this.Width / 2, this.textBoxPassValue.MaximumSize.Height);
			this.textBoxPassValue.Width = this.Width / 2;
			this.textBoxUserValue.MaximumSize = new Size(this.Width / 2, this.textBoxUserValue.MaximumSize.Height);
			this.textBoxUserValue.Width = this.Width / 2;
		}
		
		public BraviDor.Data.Types.Credentials Value {
			get {
				DoBinding();
				return value;
			}
			// The user name box's TextChanged handler is detached while its text is set, so that
			// assignment raises no Changed; the password assignment just before it still does.
			set {
				if (value != null) {
					this.value = (BraviDor.Data.Types.Credentials)value.Clone();
					textBoxPassValue.Text = value.Password;
					textBoxUserValue.TextChanged -= TextBoxTextChanged;
					textBoxUserValue.Text = value.UserName;
					textBoxUserValue.TextChanged += TextBoxTextChanged;
				} else
					this.value = null;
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
			// Without a held object (until the user types) there is nothing to store the text in.
			if (value != null) {
				value.Password = textBoxPassValue.Text;
				value.UserName = textBoxUserValue.Text;
			}
		}
		void TextBoxTextChanged(object sender, EventArgs e)
		{
			if (Parent != null)
			{
				// The grandparent is passed only when it is an AbstractVariableControl; otherwise
				// the check gets null.
				AbstractVariableControl selfControl = Parent.Parent as AbstractVariableControl;
				VariableBrowserDialog.CheckForDialog(textBoxUserValue, selfControl);
			}
			OnChanged(e);
			// Typing into a control that holds no credentials starts new ones to keep the text.
			if (value == null)
				value = new BraviDor.Data.Types.Credentials();
			DoBinding();
		}


		#region IValueControl

		object IValueControl.Value {
			get { return Value; }
		}
		
		Type IValueControl.Type {
			get { return typeof(BraviDor.Data.Types.Credentials); }
		}
		
		bool IValueControl.IsEmpty {
			// Empty when no credentials are held, or either the user name or the password is empty.
			get { BraviDor.Data.Types.Credentials v = Value; return v == null || string.IsNullOrEmpty(v.UserName) || string.IsNullOrEmpty(v.Password); }
		}
		
		#endregion
	}
}
