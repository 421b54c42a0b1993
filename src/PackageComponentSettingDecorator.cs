/*
 * Wraps one variable editor for package-level settings and pairs it with a checkbox that marks the
 * variable as overridden for the package. Two editors are tracked: the original, which reflects
 * what is stored, and the current one, which is displayed and may be a temporary editor created by
 * toggling the checkbox. Unchecked rows show a disabled copy of the value; checked rows show an
 * editor over an OverriddenVariable scoped to this package. Save persists the difference between
 * the two and makes them agree again, Revert puts the display back to the stored state, and width
 * equalization is passed through to the displayed editor.
 */
using System;
using Telerik.WinControls.UI;
using System.ComponentModel;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls
{
    public class PackageComponentSettingDecorator : UserControl, ICustomControl, IWidthEqualization, IPluginSettingsDecorator, IDisposable
    {

        /// <summary>
        /// While set, Changed is not raised and checkbox toggles are ignored, so setting
        /// checkBoxConfigured.Checked from code does not rebuild the editor.
        /// </summary>
        private bool isSetup;
        private SettingShowMode settingShowMode = SettingShowMode.All;

        /// <summary>
        /// Editor for the stored state; this decorator is subscribed to its Changed event from
        /// construction until Dispose, and Save replaces it when the stored state changes.
        /// </summary>
        private AbstractVariableControl originalAbstractVariableControl;
        /// <summary>
        /// Same object as the original while a stored override is edited directly; otherwise a
        /// separate editor that is disposed when Revert or a checkbox toggle replaces it.
        /// </summary>
        private AbstractVariableControl currentVariableControl;
        /// <summary>
        /// Its Id becomes the ScopeElementId of a newly checked override.
        /// </summary>
        private readonly Package package;

        /// <summary>
        /// Set after the first Dispose call so later calls skip all cleanup.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Returns the displayed editor, which can change on a checkbox toggle, a save or a revert.
        /// </summary>
        public AbstractVariableControl VariableControl
        {
            get { return currentVariableControl; }
        }

        public PackageComponentSettingDecorator(AbstractVariableControl variableControl, Package package)
        {
            InitializeComponent();
            originalAbstractVariableControl = variableControl;
            this.package = package;
            InitializeVariable();
        }

        /// <summary>
        /// Runs in setup mode so the Checked assignments below neither trigger the toggle handler
        /// nor report a change.
        /// </summary>
        private void InitializeVariable()
        {
            BeginSetup();
            originalAbstractVariableControl.Changed += OriginalAbstractVariableControlChanged;
            // A stored override is shown through the original editor itself and stays editable;
            // anything else is shown as a disabled editor over a copy, leaving the original
            // untouched.
            if (originalAbstractVariableControl.Value.Entity is OverriddenVariable)
            {
                checkBoxConfigured.Checked = true;
                currentVariableControl = originalAbstractVariableControl;
            }
            else
            {
                checkBoxConfigured.Checked = false;
                currentVariableControl =
                    AMControlsFactory.CreateVariableControl(CreateDummyVariable(originalAbstractVariableControl.Value));
                currentVariableControl.Enabled = false;
            }

            currentVariableControl.Dock = DockStyle.Fill;
            panelVariable.Controls.Add(currentVariableControl);
            EndSetup();
        }

        /// <summary>
        /// Write-only; the new mode is applied at once and again after every change, save and
        /// revert.
        /// </summary>
        public SettingShowMode SettingShowMode
        {
            set
            {
                settingShowMode = value;
                SetVisibility();
            }
        }

        /// <summary>
        /// All shows the row; Configured shows it only when the displayed editor holds an
        /// OverriddenVariable, so under Configured a row hides as soon as it is unchecked. Any
        /// other mode leaves Visible unchanged.
        /// </summary>
        private void SetVisibility()
        {

            switch (settingShowMode)
            {
                case SettingShowMode.All:
                    Visible = true;
                    break;
                case SettingShowMode.Configured:
                    if (currentVariableControl.Value.Entity is OverriddenVariable)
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

        /// <summary>
        /// Copies the listed fields into a new Variable with the same ParentId; Id is not copied,
        /// and the filter list is a new list holding the same VariableFilter objects.
        /// </summary>
        private IVariable CreateDummyVariable(IVariable variable)
        {
            return new Variable(variable.ParentId)
                       {
                           Type = variable.Type,
                           Value = variable.Value,
                           FriendlyName = variable.FriendlyName,
                           Description = variable.Description,
                           VariableDisplayGroup = variable.VariableDisplayGroup,
                           Name = variable.Name,
                           VariableFilters = new System.Collections.Generic.List<VariableFilter>(variable.VariableFilters)
                       };
        }

        private void OriginalAbstractVariableControlChanged(object sender, EventArgs e)
        {
            OnChanged(e);
        }

        #region ICustomControl Members

        public event EventHandler Changed;

        /// <summary>
        /// Visibility is refreshed on every call, including in setup mode.
        /// </summary>
        private void OnChanged(EventArgs e)
        {
            IsChanged = !isSetup;
            if (Changed != null && !isSetup)
                Changed(this, e);
            SetVisibility();
        }

        public bool IsChanged { get; set; }

        public void BeginSetup()
        {
            isSetup = true;
        }

        public void EndSetup()
        {
            isSetup = false;
        }

        /// <summary>
        /// Only acts when a change is pending. If the original is still displayed, it saves its own
        /// edits. Otherwise a stored override is deleted first, and a newly checked override is
        /// flagged as changed and saved; when neither the stored nor the displayed value is an
        /// override nothing is written. For example, unchecking a stored override deletes it and
        /// saves nothing new.
        /// </summary>
        public void Save()
        {
            if (IsChanged)
            {
                if (currentVariableControl == originalAbstractVariableControl)
                {
                    originalAbstractVariableControl.Save();
                }
                else
                {
                    if (originalAbstractVariableControl.Value.Entity is OverriddenVariable)
                    {
                        new UIVariable(originalAbstractVariableControl.Value).Delete();
                        if (currentVariableControl.Value.Entity is OverriddenVariable)
                        {
                            currentVariableControl.IsChanged = true;
                            currentVariableControl.Save();
                        }
                    }
                    else
                    {
                        if (currentVariableControl.Value.Entity is OverriddenVariable)
                        {
                            currentVariableControl.IsChanged = true;
                            currentVariableControl.Save();
                        }
                    }
                }

                // Afterwards the original is brought in line with what was stored: a saved
                // override editor becomes the new original, otherwise the old original is replaced
                // by an editor built from GetGlobalVariable for the same Id and ParentId. The
                // displayed editor is kept in both cases.
                if (currentVariableControl != originalAbstractVariableControl)
                {
                    if (currentVariableControl.Value.Entity is OverriddenVariable)
                    {
                        originalAbstractVariableControl.Changed -= OriginalAbstractVariableControlChanged;
                        originalAbstractVariableControl.Dispose();
                        originalAbstractVariableControl = currentVariableControl;
                        originalAbstractVariableControl.Changed += OriginalAbstractVariableControlChanged;
                    }
                    else
                    {
                        originalAbstractVariableControl.Changed -= OriginalAbstractVariableControlChanged;
                        originalAbstractVariableControl.Dispose();
                        originalAbstractVariableControl =
                            AMControlsFactory.CreateVariableControl(
                                UIDataController.Controller.Environment.GetGlobalVariable(
                                    originalAbstractVariableControl.Value.Id,
                                    originalAbstractVariableControl.Value.ParentId));
                        originalAbstractVariableControl.Changed += OriginalAbstractVariableControlChanged;
                    }
                }
                SetVisibility();
                IsChanged = false;
            }
        }

        /// <summary>
        /// Only acts when a change is pending. With the original displayed, its own edits are
        /// reverted; otherwise the temporary editor is disposed and the display is rebuilt from the
        /// stored state.
        /// </summary>
        public void Revert()
        {
            if (IsChanged)
            {
                if (currentVariableControl == originalAbstractVariableControl)
                {
                    originalAbstractVariableControl.Revert();
                }
                else
                {
                    // The stored value is an override: show the original editor again and re-check
                    // the box inside setup mode.
                    if (originalAbstractVariableControl.Value.Entity is OverriddenVariable)
                    {
                        BeginSetup();
                        currentVariableControl.Changed -= OriginalAbstractVariableControlChanged;
                        panelVariable.Controls.Remove(currentVariableControl);
                        currentVariableControl.Dispose();
                        currentVariableControl = originalAbstractVariableControl;
                        currentVariableControl.Dock = DockStyle.Fill;
                        panelVariable.Controls.Add(currentVariableControl);
                        checkBoxConfigured.Checked = true;
                        EndSetup();
                    }
                    else
                    {
                        // Nothing was stored but the box was checked: drop the new override editor
                        // and go back to a disabled copy of the original, unchecked. If neither is
                        // an override, the display already matches and nothing is rebuilt.
                        if (currentVariableControl.Value.Entity is OverriddenVariable)
                        {
                            BeginSetup();
                            currentVariableControl.Changed -= OriginalAbstractVariableControlChanged;
                            panelVariable.Controls.Remove(currentVariableControl);
                            currentVariableControl.Dispose();
                            currentVariableControl =
                                AMControlsFactory.CreateVariableControl(
                                    CreateDummyVariable(originalAbstractVariableControl.Value));
                            currentVariableControl.Enabled = false;
                            currentVariableControl.Dock = DockStyle.Fill;
                            panelVariable.Controls.Add(currentVariableControl);
                            checkBoxConfigured.Checked = false;
                            EndSetup();
                        }
                    }
                }
                SetVisibility();
                IsChanged = false;
            }
        }

        #endregion

        #region IWidthEqualization Members

        /// <summary>
        /// All three widths go to the displayed editor, which must implement IWidthEqualization;
        /// limits set on one editor are not carried over when a toggle swaps in a new one.
        /// </summary>
        int IWidthEqualization.MinimumWidth
        {
            get { return ((IWidthEqualization) currentVariableControl).MinimumWidth; }
            set { ((IWidthEqualization) currentVariableControl).MinimumWidth = value; }
        }

        int IWidthEqualization.MaximumWidth
        {
            get { return ((IWidthEqualization) currentVariableControl).MaximumWidth; }
            set { ((IWidthEqualization) currentVariableControl).MaximumWidth = value; }
        }

        int IWidthEqualization.PreferedWidth
        {
            get { return ((IWidthEqualization) currentVariableControl).PreferedWidth; }
        }

        #endregion

        /// <summary>
        /// Ignored in setup mode. The displayed editor is removed from the panel, and unsubscribed
        /// and disposed only if it is not the original, which is kept for Save and Revert.
        /// </summary>
        private void CheckBoxConfiguredToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (!isSetup)
            {
                bool configured = ((RadCheckBox)sender).Checked;
                if (currentVariableControl != originalAbstractVariableControl)
                {
                    currentVariableControl.Changed -= OriginalAbstractVariableControlChanged;
                }
                panelVariable.Controls.Remove(currentVariableControl);
                if (currentVariableControl != originalAbstractVariableControl)
                {
                    currentVariableControl.Dispose();
                }
                if (configured)
                {
                    // Checking creates a new OverriddenVariable from the original's value, scoped
                    // to this package, and listens to its edits so they mark this row changed.
                    currentVariableControl =
                        AMControlsFactory.CreateVariableControl(new OverriddenVariable(originalAbstractVariableControl.Value)
                            {Scope = Scope.Package, ScopeElementId = package.Id});
                    currentVariableControl.Changed += OriginalAbstractVariableControlChanged;
                }
                else
                {
                    // Unchecking shows a disabled copy of the variable fetched with
                    // GetGlobalVariable for the original's Id and ParentId, not a copy of the
                    // original itself.
                    currentVariableControl =
                        AMControlsFactory.CreateVariableControl(
                            CreateDummyVariable(UIDataController.Controller.Environment.GetGlobalVariable(originalAbstractVariableControl.Value.Id, originalAbstractVariableControl.Value.ParentId)));
                    currentVariableControl.Enabled = false;
                }
                currentVariableControl.Dock = DockStyle.Fill;
                panelVariable.Controls.Add(currentVariableControl);
                // Reports the toggle as a change, which also updates visibility in Configured
                // mode.
                OnChanged(args);
            }
        }

        /// <summary>
        /// Explicit interface call: runs the full cleanup and skips the finalizer.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer path: only the base cleanup runs, with disposing false.
        /// </summary>
        ~PackageComponentSettingDecorator()
        {
            Dispose(false);
        }

        /// <summary>
        /// The disposed flag makes repeated calls no-ops. When disposing, both the original and the
        /// current control are unsubscribed and disposed; when they are the same object, it is
        /// disposed twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    originalAbstractVariableControl.Changed -= OriginalAbstractVariableControlChanged;
                    originalAbstractVariableControl.Dispose();
                    currentVariableControl.Changed -= OriginalAbstractVariableControlChanged;
                    currentVariableControl.Dispose();
                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            disposed = true;
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// The checkbox sits in a 50-pixel panel docked right and its toggle event is wired here;
        /// the variable panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelVariable = new Telerik.WinControls.UI.RadPanel();
            this.panelAddedBehaviour = new Telerik.WinControls.UI.RadPanel();
            this.checkBoxConfigured = new BraviDor.UI.Controls.AMCheckBox();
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
            this.panelVariable.Size = new System.Drawing.Size(550, 26);
            this.panelVariable.TabIndex = 0;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(((Telerik.WinControls.RadControl)(this.panelVariable)).GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // panelAddedBehaviour
            // 
            this.panelAddedBehaviour.BackColor = System.Drawing.Color.White;
            this.panelAddedBehaviour.Controls.Add(this.checkBoxConfigured);
            this.panelAddedBehaviour.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelAddedBehaviour.Location = new System.Drawing.Point(550, 0);
            this.panelAddedBehaviour.Name = "panelAddedBehaviour";
            this.panelAddedBehaviour.Size = new System.Drawing.Size(50, 26);
            this.panelAddedBehaviour.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(((Telerik.WinControls.RadControl)(this.panelAddedBehaviour)).GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // checkBoxConfigured
            // 
            this.checkBoxConfigured.Location = new System.Drawing.Point(13, 3);
            this.checkBoxConfigured.Name = "checkBoxConfigured";
            this.checkBoxConfigured.Size = new System.Drawing.Size(15, 15);
            this.checkBoxConfigured.TabIndex = 0;
            this.checkBoxConfigured.ToggleStateChanged += new StateChangedEventHandler(CheckBoxConfiguredToggleStateChanged);
            // 
            // PackageComponentSettingDecorator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelVariable);
            this.Controls.Add(this.panelAddedBehaviour);
            this.Name = "PackageComponentSettingDecorator";
            this.Size = new System.Drawing.Size(600, 26);
            ((System.ComponentModel.ISupportInitialize)(this.panelVariable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelAddedBehaviour)).EndInit();
            this.panelAddedBehaviour.ResumeLayout(false);
            this.panelAddedBehaviour.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxConfigured)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private RadPanel panelVariable;
        private RadPanel panelAddedBehaviour;
        private AMCheckBox checkBoxConfigured;
        #endregion
    }
}
