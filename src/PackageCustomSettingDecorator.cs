using BraviDor.Data;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using System;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// This class decorate variable control and contains its
    /// custom variable settings.
    /// </summary>
    public partial class PackageCustomSettingDecorator : UserControl, ICustomControl, IWidthEqualization
    {
        /// <summary>
        /// This readonly variable stores
        /// an instance of <see cref="VariableControls.AbstractVariableControl"/>.
        /// </summary>
        private readonly VariableControls.AbstractVariableControl abstractVariableControl;

        /// <summary>
        /// This field stores information about scope of variable.
        /// </summary>
        private bool originalGlobality;

        /// <summary>
        /// This field stores information about current scope of variable.
        /// </summary>
        private bool currentGlobality;

        /// <summary>
        /// This field stores information about value
        /// which has variable which has between control initialization.
        /// </summary>
        private IVariable originalValue;

        /// <summary>Initializes a new instance of the <see cref="PackageCustomSettingDecorator "/> class.</summary>
        /// <param name="variableControl">The variable control.</param>
        public PackageCustomSettingDecorator(VariableControls.AbstractVariableControl variableControl)
        {
            this.abstractVariableControl = variableControl;
            this.MarkedForDeletion = false;

            this.InitializeComponent();

            this.InitializeVariable();
        }

        /// <summary>
        /// Gets the abstract base control for objects which has a <see cref="IValue"/> type.
        /// </summary>
        public VariableControls.AbstractVariableControl VariableControl
        {
            get { return this.abstractVariableControl; }
        }

        /// <summary>
        /// Gets the original value.
        /// </summary>
        /// <value>The original value.</value>
        private IVariable OriginalValue
        {
            get
            {
                return this.originalValue;
            }

            set
            {
                this.originalValue = (IVariable)value.Clone();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current <see cref="PackageCustomSettingDecorator"/>
        /// is marked for deletion.
        /// </summary>
        public bool MarkedForDeletion { get; private set; }

        #region Methods

        /// <summary>
        /// Initializes the <see cref="VariableControls.AbstractVariableControl"/> and
        /// fills properly propeties of current class.
        /// </summary>
        private void InitializeVariable()
        {
            this.BeginSetup();

            this.abstractVariableControl.Changed += this.AbstractVariableControlChanged;
            // The check box is set before EndSetup so its ToggleStateChanged handler runs with
            // isSetup true; OnChanged then leaves IsChanged false and raises no Changed event for
            // the initial state.
            this.checkBoxGlobal.Checked = this.originalGlobality = this.currentGlobality = this.abstractVariableControl.Value.VariableScope == VariableScope.Global;
            this.abstractVariableControl.Dock = DockStyle.Fill;
            this.panelVariable.Controls.Add(this.abstractVariableControl);

            // OriginalValue clones through its setter, so later edits made in the variable control
            // do not alter this snapshot used by Revert.
            this.OriginalValue = this.VariableControl.Value;
            this.EndSetup();
        }

        /// <summary>
        /// Deletes variable which is the current <see cref="PackageCustomSettingDecorator.abstractVariableControl"/>.
        /// </summary>
        public void Delete()
        {
            UIVariable entity = new UIVariable(this.abstractVariableControl.Value);
            entity.Delete();
        }

        /// <summary>
        /// Updates UI layout for variable control.
        /// </summary>
        private void UpdateVariableGroupControl()
        {
            if (this.Parent != null)
            {
                // The decorator sits inside a container whose parent is the group control, so the
                // lookup goes two levels up; any other layout makes this a no-op.
                VariableGroupControl<PackageCustomSettingDecorator> parent = this.Parent.Parent as VariableGroupControl<PackageCustomSettingDecorator>;

                if (parent != null)
                {
                    parent.UpdateControls();
                }
            }
        }

        private void FixVariableGroupControl()
        {
            if (this.Parent != null)
            {
                VariableGroupControl<PackageCustomSettingDecorator> parent = this.Parent.Parent as VariableGroupControl<PackageCustomSettingDecorator>;

                if (parent != null)
                {
                    // Groups are rebuilt by each row's VariableDisplayGroup, so the value must
                    // already be updated before this is called.
                    parent.FixGroups((cont) => { return ((PackageCustomSettingDecorator)cont).VariableControl.Value.VariableDisplayGroup; });
                }
            }
        }

        #endregion

        #region abstractVariableControl event handlers

        /// <summary>
        /// This event handler is executed when variable control changes its value.
        /// </summary>
        /// <param name="sender">An object where event comes.</param>
        /// <param name="e">An instance of <see cref="EventArgs"/> class with event data.</param>
        private void AbstractVariableControlChanged(object sender, EventArgs e)
        {
            this.OnChanged(e);
        }

        #endregion

        #region ICustomControl members

        /// <summary>
        /// Occurred when the <see cref="PackageCustomSettingDecorator.abstractVariableControl"/> value is changed.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Raises the <see cref="PackageCustomSettingDecorator.Changed"/> event.
        /// </summary>
        /// <param name="e">An instance of <see cref="EventArgs"/> class with event data.</param>
        private void OnChanged(EventArgs e)
        {
            // Every change outside setup marks the row as changed; during setup IsChanged is
            // forced back to false, so Revert and InitializeVariable never leave the row flagged.
            this.IsChanged = !this.isSetup;

            if (this.IsChanged)
            {
                this.abstractVariableControl.SetModifiedStyle(this.IsChanged);
            }

            // Listeners are notified only for user-driven changes, never while BeginSetup is
            // active.
            if (this.Changed != null && !this.isSetup)
            {
                this.Changed(this, e);
            }
        }

        /// <summary>Gets or sets a value indicating whether the value is changed.</summary>
        /// <value> <c>true</c> if the value is changed; otherwise, <c>false</c>.</value>
        public bool IsChanged { get; set; }

        /// <summary>This field defines whether control in the setup phase.</summary>
        private bool isSetup;

        /// <summary>Begins the setup.</summary>
        public void BeginSetup()
        {
            this.isSetup = true;
        }

        /// <summary>Ends the setup.</summary>
        public void EndSetup()
        {
            this.isSetup = false;
        }

        /// <summary>Saves this instance.</summary>
        public void Save()
        {
            if (this.IsChanged)
            {
                // A row marked for deletion is removed without saving the variable control or its
                // globality change first.
                if (MarkedForDeletion)
                {
                    UIVariable uiAdditionalVariable = new UIVariable(this.abstractVariableControl.Value);
                    uiAdditionalVariable.Delete();
                }
                else
                {
                    this.abstractVariableControl.Save();

                    // Globality is sent to the manager only when the check box differs from the
                    // last saved state, so re-checking and unchecking before a save causes no
                    // call.
                    if (this.currentGlobality != this.originalGlobality)
                    {
                        UIDataController.Controller.Manager.ChangeVariableGlobality(
                            abstractVariableControl.Value.Id,
                            abstractVariableControl.Value.ParentId, currentGlobality);

                        //set variable globality...
                        if (currentGlobality)
                        {
                            // The variable is read back from the environment after
                            // ChangeVariableGlobality so that Scope.Global is added to the stored
                            // copy's OverrideRules; a null list is created, and an existing entry
                            // is not added twice.
                            Variable v = UIDataController.Controller.Environment.GetVariable(abstractVariableControl.Value.Id,
                                abstractVariableControl.Value.ParentId);

                            if (v.OverrideRules == null)
                            {
                                v.OverrideRules = new System.Collections.Generic.List<Scope> { Scope.Global };
                            }
                            else if (!v.OverrideRules.Contains(Scope.Global))
                            {
                                v.OverrideRules.Add(Scope.Global);
                            }

                            UIDataController.Controller.Manager.SaveVariable(v);
                        }

                        this.originalGlobality = this.currentGlobality;
                    }

                    // The snapshot used by Revert is refreshed on every save.
                    this.OriginalValue = this.VariableControl.Value;
                }

                this.IsChanged = false;
                this.abstractVariableControl.SetModifiedStyle(false);
            }
        }
        /// <summary>Restores the original value of this instance.</summary>
        public void Revert()
        {
            if (this.IsChanged)
            {
                // Setup mode keeps the check box and value resets below from raising Changed or
                // marking the row as changed again.
                this.BeginSetup();
                this.abstractVariableControl.Revert();
                // The variable control's own Revert runs first, and then a copy of the stored clone
                // is assigned, so the value shown is always the snapshot taken at initialization or
                // at the last save.
                this.abstractVariableControl.Value = (IVariable)this.OriginalValue.Clone();
                this.abstractVariableControl.IsChanged = false;
                this.checkBoxGlobal.Checked = this.originalGlobality;
                if (this.MarkedForDeletion)
                {
                    this.Visible = true;
                }
                this.MarkedForDeletion = false;
                this.IsChanged = false;
                this.abstractVariableControl.SetModifiedStyle(false);
                // Regrouping runs after the value is restored because the group key comes from the
                // reverted VariableDisplayGroup.
                this.FixVariableGroupControl();
                this.EndSetup();
            }
        }

        #endregion

        #region UI event handlers

        /// <summary>
        /// This event handler is executed when
        /// current control is marked for deletion.
        /// </summary>
        /// <param name="sender">An object where event comes.</param>
        /// <param name="e">An instance of <see cref="EventArgs"/> class with event data.</param>
        private void ButtonDeleteClick(object sender, EventArgs e)
        {
            // Deletion is only a mark; the row is hidden and the variable is removed on Save, and
            // Revert shows the row again.
            this.MarkedForDeletion = true;
            this.Visible = false;
            // The group layout is refreshed after hiding so the hidden row does not leave a gap.
            this.UpdateVariableGroupControl();
            this.OnChanged(new EventArgs());
        }

        #endregion

        #region IWidthEqualization members

        /// <summary>Gets or sets the minimum width.</summary>
        /// <value>The minimum width.</value>
        int IWidthEqualization.MinimumWidth
        {
            get
            {
                return ((IWidthEqualization)this.abstractVariableControl).MinimumWidth;
            }
            set
            {
                ((IWidthEqualization)this.abstractVariableControl).MinimumWidth = value;
            }
        }

        /// <summary>Gets or sets the maximum width.</summary>
        /// <value>The maximum width.</value>
        int IWidthEqualization.MaximumWidth
        {
            get
            {
                return ((IWidthEqualization)this.abstractVariableControl).MaximumWidth;
            }
            set
            {
                ((IWidthEqualization)this.abstractVariableControl).MaximumWidth = value;
            }
        }

        /// <summary>Gets or sets the prefered width.</summary>
        /// <remarks>This property is readonly and
        /// uses for reading preferred width from current instance</remarks>
        /// <value>The preferred width.</value>
        int IWidthEqualization.PreferedWidth
        {
            get
            {
                return ((IWidthEqualization)this.abstractVariableControl).PreferedWidth;
            }
        }

        #endregion

        private void CheckBoxGlobalToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The check box state is kept here and is only written to the environment on Save.
            this.currentGlobality = ((RadCheckBox)sender).Checked;
            this.OnChanged(args);
        }

        /// <summary>
        /// Marks the row as changed without raising Changed, so callers must notify listeners
        /// themselves if needed.
        /// </summary>
        public void SetChangedAppearance()
        {
            this.abstractVariableControl.SetModifiedStyle(true);
            this.IsChanged = true;
        }

        private void ButtonEditClick(object sender, EventArgs e)
        {
            try
            {
                // First throws if no package matches the variable's ParentId; the catch shows that
                // error to the user instead of letting it escape.
                var newedVariable = CustomPackageSettingsDialog.ShowDialog(UIDataController.Controller.Environment.Packages.First(plugin => plugin.Id == this.abstractVariableControl.Value.ParentId), (Variable)this.abstractVariableControl.Value);
                // A null result means the dialog was cancelled, and the row is left untouched.
                if (newedVariable == null)
                    return;
                this.abstractVariableControl.Value = newedVariable;
                // The inner control is flagged so that its own Save persists the edited variable.
                this.abstractVariableControl.IsChanged = true;
                this.FixVariableGroupControl();
                // Raising Changed after regrouping makes the row show as modified and lets the
                // container enable saving.
                this.OnChanged(new EventArgs());
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex);
            }
        }
    }
}
