/*
 * Shows a package's plugin settings as setting decorators in a scrolling panel and passes change,
 * save and revert calls through to them. LoadData, started by the main constructor, fetches
 * matching variables off the UI thread, builds one decorator per variable, hooks its size and
 * change events and places the decorators in a VariableGroupControl. AddGroupedVariables appends
 * further groups the same way. BeginSetup and EndSetup bracket each build so that changes raised
 * while building are ignored. Visible decorators are then given one shared minimum width.
 */
namespace BraviDor.UI.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows.Forms;

	using BraviDor.Data;
	using BraviDor.UI.Data;
	using Telerik.WinControls.UI;

	public partial class PluginPackageSettingsView : UserControl, ICustomControl
	{
		#region Private state

		/// <summary>
		/// A boolean value indicating the setup state of the control
		/// </summary>
		private bool _isSetup;

		/// <summary>
		/// The package component that is being displayed
		/// </summary>
		private Package _value;

		/// <summary>
		/// A collection of AbstractVariableControl objects
		/// </summary>
		private List<Control> _controls;

		/// <summary>
		/// The plugin whose variables are shown; the parameterless constructor sets a fixed Guid
		/// here.
		/// </summary>
		private readonly Guid _pluginId;

		#endregion

		#region Public
		public PluginPackageSettingsView(Guid pluginId, Package package)
		{
			InitializeComponent();

			_value = package;
			_pluginId = pluginId;

			Load += OnLoad;

			// LoadData is async void and returns at its first await, so the constructor finishes
			// before any decorator exists and _controls stays null until the background query
			// completes.
			LoadData();
		}

		private void OnLoad(object sender, EventArgs eventArgs)
		{
			// Load may run before LoadData has filled _controls; EqualizeWidth then does nothing
			// because of its null check.
			EqualizeWidth();
		}

		#endregion

		/// <summary>
		/// Leaves _value null and never calls LoadData, so the view stays empty until
		/// AddGroupedVariables runs.
		/// </summary>
		public PluginPackageSettingsView()
		{
			this.InitializeComponent();
			this._pluginId = new Guid("00000000-0000-0000-0000-000000000002");
		}

		#region Private functions

		private async void LoadData()
		{
			this.BeginSetup();

			this.panelContent.Controls.Clear();

			var globalPackageData = await Task.Run(
				() =>
					{
						// Keeps this plugin's uncategorized variables that may be overridden at
						// package component value scope. A DisplayOrderNumber of 0 sorts last, so
						// orders 2, 0, 1 come out as 1, 2, 0; equal orders are sorted by friendly
						// name.
						return UIDataController.Controller.Environment.GetVariables(Guid.Empty, Guid.Empty, _value.Id, Guid.Empty, Guid.Empty).
							Where(var => var.ParentId == _pluginId && var.ConfigurationCategory == null && UIDataController.Controller.Environment.GetVariable(var.Id, var.ParentId).OverrideRules.Contains(Scope.PackageComponentValue)).
							OrderBy(var => var.DisplayOrderNumber == 0 ? int.MaxValue : var.DisplayOrderNumber).ThenBy(var => var.FriendlyName).ToList();
					});

			_controls = new List<Control>();

			foreach (var variable in globalPackageData)
			{
				_controls.Add(AMControlsFactory.CreatePackageComponentSettingDecorator(variable, this._value));
			}

			var panelContent =
				new VariableGroupControl<PackageComponentSettingDecorator>
				{
					Dock = DockStyle.Fill,
					ParentType = GetType()
				};

			foreach (Control control in _controls)
			{
				AttachEvents(control);

				panelContent.AddControl((PackageComponentSettingDecorator)control, ((PackageComponentSettingDecorator)control).VariableControl.Value);
			}

			this.panelContent.Controls.Add(panelContent);

			// EndSetup runs only after the group is added, so Changed events raised during
			// AddControl leave IsChanged false and reach no listener.
			this.EndSetup();
		}

		public async void AddGroupedVariables(IEnumerable<IVariable> groupedVariables, Package package)
		{
			BeginSetup();

			var globalPackageData = await Task.Run(
				() =>
					{
						// Grouped variables are sorted by friendly name only; DisplayOrderNumber
						// is not used here.
						return groupedVariables.OrderBy(var => var.FriendlyName).ToList();
					});

			// Appends to the tracked list; the panel is not cleared, so earlier groups stay on
			// screen and are still saved, reverted and width-equalized.
			var groupControls = new List<Control>();

			foreach (var variable in globalPackageData)
			{
				groupControls.Add(AMControlsFactory.CreatePackageComponentSettingDecorator(variable, package));
			}

			// Covers the parameterless constructor, where LoadData never created the list.
			_controls = _controls ?? new List<Control>();
			_controls.AddRange(groupControls);

			var panelContent =
				new VariableGroupControl<PackageComponentSettingDecorator>
				{
					Dock = DockStyle.Fill,
					ParentType = GetType()
				};

			foreach (Control control in groupControls)
			{
				AttachEvents(control);

				panelContent.AddControl((PackageComponentSettingDecorator)control, ((PackageComponentSettingDecorator)control).VariableControl.Value);
			}

			this.panelContent.Controls.Add(panelContent);

			this.EndSetup();
		}

		#endregion

		#region ICustomControl

		/// <summary>
		/// An event raised when the control changes
		/// </summary>
		public event EventHandler Changed;

		private void CustomPackageSettingsViewChanged(object sender, EventArgs e)
		{
			OnChanged(e);
			this.EqualizeWidth();
		}

		/// <summary>
		/// Raises the Changed event
		/// </summary>
		/// <param name="e">An EventArgs object</param>
		private void OnChanged(EventArgs e)
		{
			// While setup is active, IsChanged is reset to false and nothing is raised; otherwise
			// it becomes true and Changed fires.
			this.IsChanged = !this._isSetup;
			if (this.Changed != null && !this._isSetup)
			{
				this.Changed(this, e);
			}
		}

		/// <summary>
		/// Gets or sets a boolean value indicating if the value has changed
		/// </summary>
		public bool IsChanged { get; set; }

		/// <summary>
		/// Prepares the control for display
		/// </summary>
		public void BeginSetup()
		{
			this._isSetup = true;
		}

		/// <summary>
		/// Concludes the setup process of the control
		/// </summary>
		public void EndSetup()
		{
			this._isSetup = false;
		}

		/// <summary>
		/// Saves modifications made to the control
		/// </summary>
		public void Save()
		{
			// Walks every tracked decorator, including those added by earlier AddGroupedVariables
			// calls.
			if (IsChanged)
			{
				foreach (Control cont in _controls)
				{
					((ICustomControl)cont).Save();
				}

				this.EqualizeWidth();
				IsChanged = false;
			}
		}

		public void Revert()
		{
			if (IsChanged)
			{
				foreach (Control cont in _controls)
				{
					((ICustomControl)cont).Revert();
				}

				this.EqualizeWidth();
				IsChanged = false;
			}
		}

		private void AttachEvents(Control control)
		{
			control.SizeChanged += this.ControlSizeChanged;
			((ICustomControl)control).Changed += this.CustomPackageSettingsViewChanged;
		}

		private void ControlSizeChanged(object sender, EventArgs e)
		{
			this.EqualizeWidth();
		}

		private void EqualizeWidth()
		{
			if (this._controls != null)
			{
				IEnumerable<Control> controls = this._controls.Where(cont => cont.Visible);
				if (controls.Any())
				{
					// Example: visible preferred widths 120, 180 and 150 with a 600-pixel panel
					// give each MinimumWidth 180 and MaximumWidth 300. Hidden controls are neither
					// measured nor changed.
					var width = controls.Cast<IWidthEqualization>().Max(cont => cont.PreferedWidth);

					foreach (IWidthEqualization cont in this._controls.Where(cont => cont.Visible).Cast<IWidthEqualization>())
					{
						cont.MaximumWidth = panelContent.Width / 2;
						cont.MinimumWidth = width;
					}
				}
			}
		}

		private void CheckBoxUnconfiguredToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			foreach (IPluginSettingsDecorator ipsd in _controls)
			{
				// Checked shows all settings and unchecked shows only configured ones; every
				// tracked control is cast to IPluginSettingsDecorator.
				ipsd.SettingShowMode = checkBoxUnconfigured.Checked ? SettingShowMode.All : SettingShowMode.Configured;
			}

			// Only the first direct child found under this name is refreshed, so when several
			// groups were added, later ones are not updated here.
			var variableGroupControls = panelContent.Controls.Find("VariableGroupControl", false);

			if (variableGroupControls.Any())
			{
				((VariableGroupControl<PackageComponentSettingDecorator>)variableGroupControls[0]).UpdateControls();
			}

			this.EqualizeWidth();
		}

		#endregion
	}
}
