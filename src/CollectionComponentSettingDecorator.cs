namespace BraviDor.UI.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using BraviDor.Data;
	using AMWizards.DtapWizControllers;

	public partial class CollectionComponentSettingDecorator : UserControl, ICustomControl, IWidthEqualization, IPluginSettingsDecorator, IDisposable, IDtapChangeProvider
	{
		/// <summary>
		/// flag - shows if the control is being set up
		/// </summary>
		private bool isSetup;
		/// <summary>
		/// stores VariableControl
		/// </summary>
		private VariableControls.AbstractVariableControl originalAbstractVariableControl;
		/// <summary>
		/// stores CurrentVariableControl (dummy or just as VariableControl)
		/// </summary>
		private VariableControls.AbstractVariableControl currentVariableControl;
		/// <summary>
		/// stores the current state of override
		/// </summary>
		private UI.Entities.CollectionOverridenVariableState _variableState;

		private readonly Collection collection;

		private bool disposed;

		private SettingShowMode settingShowMode = SettingShowMode.All;

		/// <summary>
		/// gets VariableControl
		/// </summary>
		public VariableControls.AbstractVariableControl VariableControl
		{
			get
			{
				return this.currentVariableControl;
			}
		}

		/// <summary>
		/// Wraps one setting row: shows the group's override when there is one, otherwise a
		/// disabled copy of the default, and the check box switches between them.
		/// </summary>
		public CollectionComponentSettingDecorator(VariableControls.AbstractVariableControl variableControl, Collection collection)
		{
			// InitializeComponent must run first because InitializeVariable sets the check box and
			// fills panelVariable.
			this.InitializeComponent();
			this.originalAbstractVariableControl = variableControl;
			this.collection = collection;
			InitializeVariable();
		}

		/// <summary>
		/// Initialize variable
		/// cretae dummy variable or add default variable
		/// </summary>
		private void InitializeVariable()
		{
			// Setup mode keeps the Checked assignments below from running the toggle handler and
			// from raising Changed or marking the row changed.
			BeginSetup();

			// subscribe to event - change checkbox state on variable change
			this.originalAbstractVariableControl.Changed += OriginalAbstractVariableControlChanged;

			// if original variable is override, set control value
			if (this.originalAbstractVariableControl.Value.Entity is OverriddenVariable)
			{
				checkBoxConfigured.Checked = true;

				// Showing the original control itself makes current == original, which Save and
				// Revert read as "the loaded state is still on screen".
				this.currentVariableControl = originalAbstractVariableControl;
			}
			else
			{
				checkBoxConfigured.Checked = false;

				// default settings unchanged - just create control with default settings
				this.currentVariableControl = AMControlsFactory.CreateVariableControl(this.CreateDummyVariable(this.originalAbstractVariableControl.Value));
				this.currentVariableControl.Enabled = false;
			}

			SetCheckBoxTooltip();

			this.currentVariableControl.Dock = DockStyle.Fill;
			this.panelVariable.Controls.Add(this.currentVariableControl);

			EndSetup();
		}

		/// <summary>
		/// sets which type of variables should be shown
		/// </summary>
		public SettingShowMode SettingShowMode
		{
			set
			{
				this.settingShowMode = value;
				SetVisibility();
			}
		}

		/// <summary>
		/// sets the tooltip of the check box according to its state
		/// </summary>
		private void SetCheckBoxTooltip()
		{
			this.toolTip1.SetToolTip(this.checkBoxConfigured, this.checkBoxConfigured.Checked ? "Discard override" : "Override Default Setting");
		}

		private void SetVisibility()
		{
			// Modes other than All and Configured leave Visible as it is.
			switch(this.settingShowMode)
			{
				case SettingShowMode.All:
					Visible = true;
					break;
				case SettingShowMode.Configured:
					if (this.currentVariableControl.Value.Entity is OverriddenVariable)
					{
						Visible = true;
					}
					else
					{
						Visible = false;
					}
					break;
			}
		}
		#region dummy

		/// <summary>
		/// creates dummy variable
		/// </summary>
		/// <param name="variable"></param>
		/// <returns></returns>
		private IVariable CreateDummyVariable(IVariable variable)
		{
			// The filter list is copied into a new list, so the copy's list can change without
			// changing the source's list. The filter objects themselves are shared.
			return new Variable(variable.ParentId)
			{
				Id = variable.Id,
				Type = variable.Type,
				Value = variable.Value,
				FriendlyName = variable.FriendlyName,
				Description = variable.Description,
				VariableDisplayGroup = variable.VariableDisplayGroup,
				Name = variable.Name,
				VariableFilters = new List<VariableFilter>(variable.VariableFilters),
			};
		}

		/// <summary>
		/// original variable changed - call event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OriginalAbstractVariableControlChanged(object sender, EventArgs e)
		{
			this.OnChanged(e);
		}
		#endregion

		#region IChangeable Members

		/// <summary>
		/// occurs when the state of any valiable changes
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// fires the event Changed
		/// </summary>
		/// <param name="e"></param>
		private void OnChanged(EventArgs e)
		{
			// During setup this clears IsChanged and raises nothing. Visibility is re-evaluated
			// either way, because a toggle can turn an override on or off.
			IsChanged = !isSetup;
			if ((this.Changed != null) && !isSetup)
			{
				this.Changed(this, e);
			}
			SetVisibility();
		}

		/// <summary>
		/// gets or sets a bool showing if there were some changes in the control
		/// </summary>
		public bool IsChanged
		{
			get;
			set;
		}

		/// <summary>
		/// prevent kicking the events while setting up the control
		/// </summary>
		public void BeginSetup()
		{
			isSetup = true;
		}

		/// <summary>
		/// allow controls to send events
		/// </summary>
		public void EndSetup()
		{
			isSetup = false;
		}

		/// <summary>
		/// stores all changes that were made in the control
		/// </summary>
		public void Save()
		{
			if (IsChanged)
			{
				// Current == original means no toggle since the last load or save, so the loaded
				// control saves its own edits.
				if (this.currentVariableControl == this.originalAbstractVariableControl)
				{
					// default setting or it was changed before invisible
					// just save original variable control
					this.originalAbstractVariableControl.Save();
				}
				else if (this.originalAbstractVariableControl.Value.Entity is OverriddenVariable)
				{
					// first delete an object representing override
					new UI.Entities.UIVariable(this.originalAbstractVariableControl.Value).Delete();
					// The old override is deleted first. If the row is still overridden, the new
					// one is written, with IsChanged forced so its Save does not skip.
					if (this.currentVariableControl.Value.Entity is OverriddenVariable)
					{
						// re-create override
						this.currentVariableControl.IsChanged = true;
						this.currentVariableControl.Save();
					}
				}
				else if (this.currentVariableControl.Value.Entity is OverriddenVariable)
				{
					this.currentVariableControl.IsChanged = true;
					this.currentVariableControl.Save();
				}
				// After saving, the original is replaced so that later Save, Revert and toggles
				// compare against what was just stored.
				if (this.currentVariableControl != this.originalAbstractVariableControl)
				{
					if (this.currentVariableControl.Value.Entity is OverriddenVariable)
					{
						this.originalAbstractVariableControl.Changed -= OriginalAbstractVariableControlChanged;
						this.originalAbstractVariableControl.Dispose();
						// The saved override control becomes the original and keeps its
						// subscription.
						this.originalAbstractVariableControl = this.currentVariableControl;
						this.originalAbstractVariableControl.Changed += OriginalAbstractVariableControlChanged;
					}
					else
					{
						this.originalAbstractVariableControl.Changed -= OriginalAbstractVariableControlChanged;
						this.originalAbstractVariableControl.Dispose();
						// The override was dropped, so the original is rebuilt from the group-wide
						// default variable.
						this.originalAbstractVariableControl = AMControlsFactory.CreateVariableControl(UI.Data.UIDataController.Controller.Environment.GetGlobalVariable(this.originalAbstractVariableControl.Value.Id, this.originalAbstractVariableControl.Value.ParentId));
						this.originalAbstractVariableControl.Changed += OriginalAbstractVariableControlChanged;
					}
				}
				SetVisibility();
				// Cleared only after all stores succeed; an exception leaves the row marked
				// changed.
				IsChanged = false;
			}
		}

		/// <summary>
		/// loads latest changes
		/// </summary>
		public void Revert()
		{
			if (IsChanged)
			{
				if (this.currentVariableControl == this.originalAbstractVariableControl)
				{
					// default setting or it was changed before invisible
					// just revert original variable control
					this.originalAbstractVariableControl.Revert();
				}
				else if (this.originalAbstractVariableControl.Value.Entity is OverriddenVariable)
				{
					// Setup mode stops the Checked assignment below from re-entering the toggle
					// handler.
					BeginSetup();
					this.currentVariableControl.Changed -= OriginalAbstractVariableControlChanged;
					this.panelVariable.Controls.Remove(this.currentVariableControl);
					this.currentVariableControl.Dispose();
					// The loaded override control was never disposed on toggle, so it can be put
					// back as is.
					this.currentVariableControl = this.originalAbstractVariableControl;
					this.currentVariableControl.Dock = DockStyle.Fill;
					this.panelVariable.Controls.Add(this.currentVariableControl);
					this.checkBoxConfigured.Checked = true;
					EndSetup();
				}
				else if (this.currentVariableControl.Value.Entity is OverriddenVariable)
				{
					BeginSetup();
					this.currentVariableControl.Changed -= OriginalAbstractVariableControlChanged;
					this.panelVariable.Controls.Remove(this.currentVariableControl);
					this.currentVariableControl.Dispose();
					// No override was loaded, so a fresh disabled copy of the default is shown
					// again.
					this.currentVariableControl = AMControlsFactory.CreateVariableControl(CreateDummyVariable(this.originalAbstractVariableControl.Value));
					this.currentVariableControl.Enabled = false;
					this.currentVariableControl.Dock = DockStyle.Fill;
					this.panelVariable.Controls.Add(this.currentVariableControl);
					this.checkBoxConfigured.Checked = false;
					EndSetup();
				}
				this._variableState = Entities.CollectionOverridenVariableState.Unchanged;
				SetVisibility();
				IsChanged = false;
			}
		}
		#endregion

		#region IWidthEqualization

		/// <summary>
		/// Width values come from whichever control is currently shown, so they change when a
		/// toggle swaps the control.
		/// </summary>
		int IWidthEqualization.MinimumWidth
		{
			get
			{
				return ((IWidthEqualization)this.currentVariableControl).MinimumWidth;
			}
			set
			{
				((IWidthEqualization)this.currentVariableControl).MinimumWidth = value;
			}
		}

		int IWidthEqualization.MaximumWidth
		{
			get
			{
				return ((IWidthEqualization)this.currentVariableControl).MaximumWidth;
			}
			set
			{
				((IWidthEqualization)this.currentVariableControl).MaximumWidth = value;
			}
		}

		int IWidthEqualization.PreferedWidth
		{
			get
			{
				return ((IWidthEqualization)this.currentVariableControl).PreferedWidth;
			}
		}


		#endregion

		/// <summary>
		/// handles behavior if checkbox is toggled
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void CheckBoxConfiguredToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			// Programmatic Checked changes during setup are ignored here; only user toggles swap
			// controls.
			if (!this.isSetup)
			{
				bool setConfigured = ((Telerik.WinControls.UI.RadCheckBox)sender).Checked;

				if (this.currentVariableControl != this.originalAbstractVariableControl)
				{
					this.currentVariableControl.Changed -= OriginalAbstractVariableControlChanged;
				}
				// The original control is only taken out of the panel, never disposed here, so
				// Revert can restore it.
				this.panelVariable.Controls.Remove(this.currentVariableControl);
				if (this.currentVariableControl != this.originalAbstractVariableControl)
				{
					this.currentVariableControl.Dispose();
				}

				if (setConfigured)
				{
					// create an overriden variable
					if (this.currentVariableControl != this.originalAbstractVariableControl)
					{
						this.currentVariableControl.Changed -= OriginalAbstractVariableControlChanged;
						this.currentVariableControl.Dispose();
					}

					// The new override is scoped to this group by its Id, starting from the
					// original variable.
					this.currentVariableControl = AMControlsFactory.CreateVariableControl(
						new OverriddenVariable(this.originalAbstractVariableControl.Value)
						{
							Scope = Scope.Collection,
							ScopeElementId = this.collection.Id
						});

					this.currentVariableControl.Changed += OriginalAbstractVariableControlChanged;
					this.currentVariableControl.DoOverride();
					// Records the pending operation for ExactChanges.
					this._variableState = Entities.CollectionOverridenVariableState.Add;
				}
				else
				{
					// restore the default setting of the variable control
					if (this.currentVariableControl != this.originalAbstractVariableControl)
					{
						this.currentVariableControl.Changed -= OriginalAbstractVariableControlChanged;
						this.currentVariableControl.UndoOverride();
						this.currentVariableControl.Dispose();
					}
					// The default is re-read from the group-wide variable rather than taken from
					// the original control, which may hold an override.
					this.currentVariableControl = AMControlsFactory.CreateVariableControl(this.CreateDummyVariable(UI.Data.UIDataController.Controller.Environment.GetGlobalVariable(this.originalAbstractVariableControl.Value.Id, this.originalAbstractVariableControl.Value.ParentId)));
					this.currentVariableControl.Enabled = false;
					this._variableState = Entities.CollectionOverridenVariableState.Delete;
				}
				this.currentVariableControl.Dock = DockStyle.Fill;
				this.panelVariable.Controls.Add(this.currentVariableControl);
				SetCheckBoxTooltip();

				// Goes through OnChanged so the row is marked changed and its visibility is
				// updated.
				this.OnChanged(args);
			}
		}

		/// <summary>
		/// next method is used to bind a control to a collection
		/// if it is definition variable, collection variable or overridden variable
		/// </summary>
		public void DoBinding()
		{
			this.VariableControl.DoBinding();
		}

		/// <summary>
		/// gets value of the edited variable
		/// </summary>
		public IVariable Value
		{
			get
			{
				return this.VariableControl.Value;
			}
		}

		/// <summary>
		/// Method creates operation according to changes made by user
		/// </summary>
		/// <returns></returns>
		public Entities.CollectionOverridenVariableState ExactChanges()
		{
			switch (this._variableState)
			{
				case Entities.CollectionOverridenVariableState.Unchanged:
					return Entities.CollectionOverridenVariableState.Unchanged;
				case Entities.CollectionOverridenVariableState.Add:
					// Adding resets the state to Unchanged, so a second call returns Unchanged and
					// does not add twice.
					this.collection.OverriddenVariables.Add((OverriddenVariable)this.currentVariableControl.Value);
					this._variableState = UI.Entities.CollectionOverridenVariableState.Unchanged;
					return Entities.CollectionOverridenVariableState.Add;
				case Entities.CollectionOverridenVariableState.Delete:
					// Matches by variable Id and ParentId and removes only the first match. If none is
					// found, Delete is still returned.
					var deletedVariable = this.collection.OverriddenVariables.FirstOrDefault((v) =>
					{
						return v.Id == this.currentVariableControl.Value.Id && v.ParentId == this.currentVariableControl.Value.ParentId;
					});
					if (deletedVariable != null)
					{
						this.collection.OverriddenVariables.Remove(deletedVariable);
					}
					this._variableState = Entities.CollectionOverridenVariableState.Unchanged;
					return Entities.CollectionOverridenVariableState.Delete;
			}
			return Entities.CollectionOverridenVariableState.Unchanged;
		}

		#region IDispose
		/// <summary>
		/// Explicit interface implementation; it routes to the designer Dispose, which guards
		/// against running twice.
		/// </summary>
		void IDisposable.Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		~CollectionComponentSettingDecorator()
		{
			Dispose(false);
		}
		#endregion
	}
}
