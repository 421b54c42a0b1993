/*
 * This wizard page lets the user edit the variable values of an imported blueprint. When the page
 * loads, it builds one grouped panel of lightweight variable editors from three sources: visible
 * variables that have no link, the first variable of each value link, and the variable of each
 * collection link. Before the editors are created, each variable's name, group or description is
 * swapped for a package or link label; the originals are kept in StoredSettings and written back
 * once the panel is built. Each edit goes through TrackChanges, which binds the control and copies
 * the value to every variable in the same value link. UnchangedVariablesRemain syncs the controls
 * first and then checks whether any visible variable still has its default value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import
{
    public class VariableValuesView : BraviDor.UI.Controls.AMWizards.DtapWizViews.PackageSettingsView
    {
        /// <summary>
        /// Assigned only by the blueprint constructor, which is also the only place that subscribes
        /// OnLoad.
        /// </summary>
        private readonly BraviDor.UI.Data.Blueprints.AMBlueprint _blueprint;
        /// <summary>
        /// Starts empty, so UnchangedVariablesRemain returns false until OnLoad has run.
        /// </summary>
        private List<UiVariable> _visibleVariables = new List<UiVariable>();
        private List<VariableLinkToValue> _variableLinks;
        private IContainer components = null;
        /// <summary>
        /// Gets whether any visible variable still has its default value.
        /// </summary>
        public bool UnchangedVariablesRemain
        {
            get
            {
                foreach (UiVariable visibleVariable in _visibleVariables)
                {
                    // Each control in _controls is cast to IDtapChangeProvider, so a control that
                    // does not implement it throws InvalidCastException here.
                    Control controlForCurrentVariable = _controls.FirstOrDefault(c => ((IDtapChangeProvider)c).Value.Id == visibleVariable.Variable.Id);
                    if (controlForCurrentVariable != null)
                    {
                        // Pushes the control's current state into the variable before the default
                        // check, so pending edits are counted.
                        TrackVariableControlChanges(controlForCurrentVariable);
                    }
                }
                // For example, with three visible variables and one still at its default, this
                // returns true.
                return _visibleVariables.Any(v => v.IsDefault());
            }
        }
        public VariableValuesView()
        {
            InitializeComponent();
            SetUpVisualElements();
        }
        private void SetUpVisualElements()
        {
            panelContent.Text = WizardMessages.BpImportVariableValuesPage_PanelContent;
        }
        public VariableValuesView(AMBlueprint blueprint)
        {
            _blueprint = blueprint;
            // The controls are built only when the page loads, so the blueprint must be fully
            // populated by then.
            Load += OnLoad;
        }
        public void TryResolveFqdnAndIpAddress()
        {
            // Flattens the computers of every collection and keeps the names that fail
            // CanResolveNetworkName. With two collections where one computer fails, the list holds
            // one name.
            List<string> namesWithoutResolution = _blueprint.Collections
                .SelectMany(collection => collection.Computers, (collection, computer) => new { collection, computer })
                .Where(a => !a.computer.CanResolveNetworkName())
                .Select(a => a.computer.Name).ToList();

            // The warning only informs the user; the method returns normally either way.
            if (namesWithoutResolution.Any())
            {
                AMMessageBox.ShowWarningMessage($"Unable to resolve FQDN and/or IP address for computer(s): {String.Join(", ", namesWithoutResolution.ToArray())}.");
            }
        }

        void OnLoad(object sender, EventArgs eventArgs)
        {
            DoubleBuffered = true;
            BeginSetup();
            panelContent.SuspendLayout();
            // Clearing first makes each load rebuild the panel rather than add to it.
            panelContent.Controls.Clear();
            List<UiVariable> exposedVariables = _blueprint.GetAllCollectionOverrides();
            // A variable counts as visible only when a VisibleVariableIds pair matches both its Id
            // and its ParentId, so the same Id under a different parent is excluded.
            _visibleVariables = exposedVariables.Where(p => _blueprint.VisibleVariableIds.FirstOrDefault(t => (t.Item1 == p.Variable.Id) && (t.Item2 == p.Variable.ParentId)) != null)?.ToList();
            _visibleVariables.ForEach(v => v.MergeFilters());
            // Variables in a value link or a collection link are left out here because the link
            // loops below add them.
            List<UiVariable> nonlinkedVariables = _visibleVariables.Where(v => !(_blueprint.IsVariableLinked(v) || _blueprint.CollectionLinks.IsVariableLinkedToCollection(v))).ToList();
            // Relabels the group with the owning package's name before the controls are created
            // from these variables.
            nonlinkedVariables.ForEach(SetFalseVariableDisplayGroupByParentName);

            _variableLinks = _blueprint.VariableLinks.Where(l => l is VariableLinkToValue).Cast<VariableLinkToValue>().ToList();

            List<AbstractVariableControl> variableControls = nonlinkedVariables.Select(v => AMControlsFactory.CreateVariableControlLightWeight(v.Variable)).ToList();

            foreach (VariableLinkToValue variableLink in _variableLinks)
            {
                // Only the first variable of a link gets a control; the other linked variables
                // receive its value through TrackChanges.
                UiVariable linkedVariable = variableLink.LinkedVariables.FirstOrDefault();
                if (linkedVariable != null)
                {
                    // The control then shows the link's name, group and description instead of the
                    // variable's own.
                    SetFalseVariableDisplayGroup(linkedVariable, variableLink);
                    variableControls.Add(AMControlsFactory.CreateVariableControlLightWeight(linkedVariable.Variable));
                }
            }
            foreach (VariableLinkToCollection link in _blueprint.CollectionLinks)
            {
                SetFalseVariableDisplayGroupByParentName(link.LinkedVariable);
                _blueprint.SetValueForCollectionLink(link, false);

                AbstractVariableControl linkedVariableControl = AMControlsFactory.CreateVariableControlLightWeight(link.LinkedVariable.Variable);
                // The control is editable only when the value is not a non-empty string. A value
                // of "abc" disables it, while null, "" or a non-string value leaves it enabled.
                linkedVariableControl.Enabled = string.IsNullOrEmpty(link.LinkedVariable.Value as string);
                variableControls.Add(linkedVariableControl);
            }

            // With no controls, the panel keeps its placeholder text.
            if (variableControls.Count > 0)
            {
                // Stored in the inherited list that UnchangedVariablesRemain searches.
                _controls = variableControls.Cast<Control>().ToList();
                var newli = new VariableGroupControl<AbstractVariableControl>
                {
                    Dock = System.Windows.Forms.DockStyle.Fill,
                    ParentType = GetType()
                };

                foreach (Control control in _controls)
                {
                    AttachEvents(control);
                    newli.AddControl((AbstractVariableControl)control, ((AbstractVariableControl)control).Value);
                }
                panelContent.Controls.Add(newli);
            }
            EndSetup();
            panelContent.ResumeLayout();
            // Writes the original labels saved in StoredSettings back onto the visible variables
            // now that the controls exist.
            RevertDisplayGroups();
        }

        /// <summary>
        /// Resets each given variable to its default value.
        /// </summary>
        private void EraseVisibleVariableValues(IEnumerable<UiVariable> visibleVariables)
        {
            foreach (UiVariable exposedVariable in visibleVariables)
            {
                exposedVariable.DefaultValue();
            }
        }

        protected override void TrackChanges(IDtapChangeProvider changingControl)
        {
            // Binds the control's value into its variable before that value is read below.
            changingControl.DoBinding();

            //See if this control is bound to a link. If so, update the value of also linked variables.
            UiVariable currentVariable = _visibleVariables.FirstOrDefault(v => v.Variable.Id == changingControl.Value.Id);
            // Propagation happens only for visible variables that belong to a value link.
            if (currentVariable != null && _blueprint.IsVariableLinked(currentVariable))
            {
                var link = _blueprint.GetVariableLink(currentVariable);
                foreach (var linkedting in link.LinkedVariables)
                {
                    // Runs over every variable in the link, the edited one included.
                    SetVariableValueForGroupedVariable(linkedting, currentVariable.Value);
                }
            }
        }

        private void SetVariableValueForGroupedVariable(UiVariable uiVariable, object value)
        {
            // For file and folder types, the fields are copied into the target's existing object
            // instead of replacing it. The target's Value must be the same type, or the cast
            // throws.
            if (value is ImportedFile)
            {
                ((ImportedFile)uiVariable.Value).Name = ((ImportedFile)value).Name;
                ((ImportedFile)uiVariable.Value).ExtensionFilter = ((ImportedFile)value).ExtensionFilter;
            }
            else if (value is ImportedFolder)
            {
                ((ImportedFolder)uiVariable.Value).Name = ((ImportedFolder)value).Name;
            }
            else if (value is BraviDor.Data.Types.File)
            {
                ((BraviDor.Data.Types.File)uiVariable.Value).Path = ((BraviDor.Data.Types.File)value).Path;
                ((BraviDor.Data.Types.File)uiVariable.Value).ExtensionFilter = ((BraviDor.Data.Types.File)value).ExtensionFilter;
            }
            else if (value is BraviDor.Data.Types.Folder)
            {
                ((BraviDor.Data.Types.Folder)uiVariable.Value).Path = ((BraviDor.Data.Types.Folder)value).Path;
            }
            else
            {
                // Any other value is assigned directly, so a reference-type value becomes shared
                // between the linked variables.
                uiVariable.Value = value;
            }
        }

        private void SetFalseVariableDisplayGroupByParentName(UiVariable uiVariable)
        {
            // The package is found through the variable's ParentId. With no match, the variable is
            // left as it is and nothing is stored.
            UiPackage package = _blueprint.Packages.FirstOrDefault(p => p.Id == uiVariable.Variable.ParentId);
            if (package == null)
            {
                return;
            }
            // Saves the original group so RevertDisplayGroups can restore it.
            uiVariable.StoredSettings.Group = uiVariable.Variable.VariableDisplayGroup;
            uiVariable.Variable.VariableDisplayGroup = package.Name;
        }

        private void SetFalseVariableDisplayGroup(UiVariable uiVariable, VariableLinkToValue link)
        {
            // Saves all three labels before they are overwritten with the link's values.
            uiVariable.StoredSettings.Name = uiVariable.Variable.FriendlyName;
            uiVariable.StoredSettings.Group = uiVariable.Variable.VariableDisplayGroup;
            uiVariable.StoredSettings.Description = uiVariable.Variable.Description;

            uiVariable.Variable.FriendlyName = link.Name;
            uiVariable.Variable.VariableDisplayGroup = link.Group;
            uiVariable.Variable.Description = link.Description;
        }

        private void RevertDisplayGroups()
        {
            foreach (UiVariable uiVariable in _visibleVariables)
            {
                // Empty stored values are skipped, so a variable whose original group was "" keeps
                // the substituted package name.
                if (!string.IsNullOrEmpty(uiVariable.StoredSettings.Name))
                {
                    uiVariable.Variable.FriendlyName = uiVariable.StoredSettings.Name;
                }
                if (!string.IsNullOrEmpty(uiVariable.StoredSettings.Group))
                {
                    uiVariable.Variable.VariableDisplayGroup = uiVariable.StoredSettings.Group;
                }
                if (!string.IsNullOrEmpty(uiVariable.StoredSettings.Description))
                {
                    uiVariable.Variable.Description = uiVariable.StoredSettings.Description;
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when called with disposing true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Text = "This blueprint does not contain any settings";
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // VariableValuesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "VariableValuesView";
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
