/*
 * Shows and edits one Active Directory object setting: a read-only text box with the object's
 * name, a browse button that opens a directory object picker, and three toggle buttons that choose
 * which object kinds the picker offers. The control works on its own clone of the assigned object,
 * and browsing and toggling change that clone. The path field mirrors the clone's Path so the
 * getter can write it back. The toggle strip is shown only while Editable is true, and the owner
 * learns of a new selection through Changed.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CubicOrange.Windows.Forms.ActiveDirectory;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

#endregion

namespace BraviDor.UI.Controls.SettingValueControls
{
	/// <summary>
	/// Description of ActiveDirectoryObjectValueControl.
	/// </summary>
	public partial class ActiveDirectoryObjectValueControl : UserControl, IValueControl
	{
		/// <summary>
		/// Private copy of the assigned object; it is null until a non-null Value is set.
		/// </summary>
		private BraviDor.Data.Types.ActiveDirectoryObject value;
		
		/// <summary>
		/// Reading puts the last chosen path back on the held copy. Setting stores a clone and
		/// shows its name, so later browsing and toggling never touch the caller's object.
		/// </summary>
		public BraviDor.Data.Types.ActiveDirectoryObject Value {
			get {
				if (value != null)
					DoBinding();
				return value;
			}
			set {
				if (value != null) {
					this.value = (BraviDor.Data.Types.ActiveDirectoryObject)value.Clone();
					textBoxValue.Text = this.value.GetName();
					path = this.value.Path;
				} else
					this.value = null;
			}
		}
		
		bool editable;
		/// <summary>
		/// Turning editing on shrinks the value panel to make room for the toggle strip, e.g. 396 -
		/// 80 = 316 pixels. It also sets each toggle from the matching flag in the held object's
		/// Types.
		/// </summary>
		public bool Editable {
			get { return editable; }
			set {
				editable = value;
				panelValue.Width = (value) ? 396 - panelObjects.Width : 396;
				panelObjects.Enabled = value;
				panelObjects.Visible = value;
				if (this.value != null) {
					toggleButtonUsers.ToggleState = ((this.value.Types & BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Users) != 0) ? ToggleState.On : ToggleState.Off;
					toggleButtonGroups.ToggleState = ((this.value.Types & BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Groups) != 0) ? ToggleState.On : ToggleState.Off;
					toggleButtonComputers.ToggleState = ((this.value.Types & BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Computers) != 0) ? ToggleState.On : ToggleState.Off;
				}
			}
		}
		
		public ActiveDirectoryObjectValueControl()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Last path taken from an assigned value or from the picker. It is kept apart from the
		/// held object and copied back into it by DoBinding.
		/// </summary>
		string path = "";

		void DoBinding() {
			value.Path = path;
		}
		
		/// <summary>
		/// Browse to Active Directory
		/// </summary>
		void ButtonBrowseClick(object sender, EventArgs e)
		{
			try {
				DirectoryObjectPickerDialog picker = new DirectoryObjectPickerDialog();
				picker.AllowedLocations = Locations.JoinedDomain | Locations.EnterpriseDomain | Locations.ExternalDomain;
				// Converts between the two ObjectTypes enumerations by their text, not their
				// number, so a name the picker's enumeration lacks makes Enum.Parse throw into the
				// catch below.
				picker.AllowedObjectTypes = (ObjectTypes)Enum.Parse(typeof(ObjectTypes), value.Types.ToString());
				if (picker.ShowDialog(ParentForm) == DialogResult.OK) {
					value.Path = picker.SelectedObject.Path;
					path = value.Path;
					textBoxValue.Text = value.GetName();
					OnChanged(e);
				}
			} catch (Exception ex) {
				// Any failure in the handler, including having no value held yet, ends here as an
				// error message.
				BraviDor.UI.Controls.AMMessageBox.ShowErrorMessage(ex.Message);
			}
		}
		
		#region IValueControl

		object IValueControl.Value {
			get { return Value; }
		}
		
		Type IValueControl.Type {
			get { return typeof(BraviDor.Data.Types.ActiveDirectoryObject); }
		}

		bool IValueControl.IsEmpty {
			// Empty when no object is held or its path is null or empty.
			get { return Value == null || string.IsNullOrEmpty(Value.Path); }
		}
		
		#endregion
		
		public event EventHandler Changed;
		public void OnChanged(EventArgs e)
		{
			if (Changed != null)
				Changed(this, e);
		}

		void TextBoxValueToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
		{
			if (value != null && !string.IsNullOrEmpty(value.Path))
				e.ToolTipText = value.Path;
		}
		
		void ToggleButtonUsersToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			// Only while the control is enabled does a toggle change the held flags, and the image
			// switches between the normal and disabled version to show the state.
			if (Enabled) {
				if (args.ToggleState == ToggleState.On) {
					value.Types |= BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Users;
					toggleButtonUsers.Image = BraviDor.UI.Controls.Properties.Resources.user;
				} else {
					value.Types &= ~BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Users;
					toggleButtonUsers.Image = BraviDor.UI.Controls.Properties.Resources.user_disabled;
				}
			}
		}
		
		void ToggleButtonGroupsToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			// Same pattern as the Users toggle, applied to the Groups flag.
			if (Enabled) {
				if (args.ToggleState == ToggleState.On) {
					value.Types |= BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Groups;
					toggleButtonGroups.Image = BraviDor.UI.Controls.Properties.Resources.users;
				} else {
					value.Types &= ~BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Groups;
					toggleButtonGroups.Image = BraviDor.UI.Controls.Properties.Resources.users_disabled;
				}
			}
		}
		
		void ToggleButtonComputersToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			// Same pattern as the Users toggle, applied to the Computers flag.
			if (Enabled) {
				if (args.ToggleState == ToggleState.On) {
					value.Types |= BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Computers;
					toggleButtonComputers.Image = BraviDor.UI.Controls.Properties.Resources.computers;
				} else {
					value.Types &= ~BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Computers;
					toggleButtonComputers.Image = BraviDor.UI.Controls.Properties.Resources.computers_disabled;
				}
			}
		}
		
	}
}
